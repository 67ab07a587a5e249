using UnityEngine;

/// <summary>
/// 계속하기 다이얼로그 표시.
/// </summary>
public class ShowContinueDialog : MonoBehaviour
{
	public ContinueGameDialog m_Dialog = null;
	
	/// <summary>
	/// Runs every frame and hides this object once every unlocked ship has been given up.
	/// </summary>
	void Update ()
	{
		//사용한 비행기 중에 잠겨있지 않은 비행기가 있는지 확인.
		foreach (MainShipInfo value in Global.Player.Inventory.MainShipList)
		{
			if (value.IsLocked)
				continue;
			
			if (Global.Player.GameInfo.GiveUpUsePlane.Contains(value.FindPlaneAbilityData.PlaneType))
				continue;
			
			//잠겨있지 않은 비행기가 있으면 창을 열지 않음.
			return;
		}
		
		//잠겨있지 않은 비행기가 없으면 창을 닫음.
		gameObject.SetActiveRecursively(false);
	}
	
	void OnClick()
	{
		//이 게임오브젝트의 부모 오브젝트(GameOverDialog)를 비활성화 시킴. (몹쓸 뎁스 ...)
		m_Dialog.ShowDialog();
		// The parent is hidden after ShowDialog has been called.
		transform.parent.gameObject.SetActiveRecursively(false);
	}
}
