using UnityEngine;

// 파츠 장착 패널 : 서버가 확인한 파츠 장착 결과를 기체에 반영한다.
public class PanelPartsManage : MonoBehaviour
{
	// 패널 호출 여부 : 격납고에서 파츠 장착을 부르면 패널을 보여준다.
	private bool m_bOnCall = false;
	public bool IsOnCall {
		get { return m_bOnCall; }
		set {
			m_bOnCall = value;
			NGUITools.SetActive( gameObject, value );
		}
	}

	public void ResponseInstallParts( RES_EQUIPPARTS data )
	{
		MainShipInfo mainShip = Global.Player.Inventory.FindMainShipByDataId( data.FlightID );
		if( null == mainShip ) {
			return;
		}

		mainShip.SetInstalledParts( data.Index, new PartsAbilityInfo( data.PartsID ) );
	}
}
