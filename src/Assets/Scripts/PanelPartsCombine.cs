using UnityEngine;

// 파츠 조합 패널 : 서버가 확인한 조합 결과(남은 코어, 새 파츠)를 반영한다.
public class PanelPartsCombine : MonoBehaviour
{
	public void ResponseCombine( RES_COMBINEPARTS data )
	{
		Global.Player.Core = data.Core;
		Global.Player.Inventory.AddParts( data.NewPartsID, 1 );
		Global.Player.Inventory.SortPartsList();
	}
}
