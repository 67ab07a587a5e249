/*
 * Teaches item pickup. The player is reset and frozen behind a help message, then given movement
 * and shooting while Update calls the tutorial spawner each frame. Pickups are counted only during
 * SpawnTestItem. Reaching m_targetGetItemCount freezes the player and shows a closing message, and
 * confirming it sets END so Update calls MissionEnd.
 */
using UnityEngine;

public class TutorialMission_PowerUpItem : TutorialMissionBase {
	
	public enum eState {
		Init = 0,
		PlayerChangeIdle,
		SpawnTestItem,
		DestroyItem,
		END,
		NUMBER
	}
	
	/// <summary>
	/// With the default of 1 the first pickup in SpawnTestItem completes the step.
	/// </summary>
	public int m_targetGetItemCount = 1;
	private int m_getItemCount = 0;
	
	private eState m_eState;

	
	public TutorialMission_PowerUpItem() : base() {
		
	}
	
	public override void Action() {
		base.Action();
		ChangeState( eState.PlayerChangeIdle );
	}
	
	public override void Update() {
		switch ( m_eState ) {
		case eState.SpawnTestItem:
			Global.SpawnTutorialEnemy.SpawnTutorialAppear3();
			break;
		case eState.END:
			MissionEnd();
			break;
		}
	}
	
	public void ChangeState( eState state ) {
		m_eState = state;
		
		switch ( m_eState ) {
		case eState.PlayerChangeIdle:
			TutorialCmdHelper.Get.PlayerPosReset();
			TutorialCmdHelper.Get.PlayerControl(false);
			TutorialCmdHelper.Get.PlayerBullet(false);
			TutorialCmdHelper.Get.PlayerBoomReset();
			TutorialCmdHelper.Get.PlayerIsBoom(false);
			CommonMessageBox.Instance.SendMsg( eMessage.MSG_TutorialHelp5, CommonMessageBox.MessageType.OK_MODE, OnResultMsgBoxBegin);
			break;
			
		case eState.SpawnTestItem:
			m_getItemCount = 0;
			TutorialCmdHelper.Get.PlayerControl(true);
			TutorialCmdHelper.Get.PlayerBullet(true);
			ShowTooptip (eUIText.TUTORIAL_NOTICE_GETITEM, 5.0f);
			break;

		case eState.DestroyItem:
			TutorialCmdHelper.Get.PlayerPosReset();
			TutorialCmdHelper.Get.PlayerControl(false);
			TutorialCmdHelper.Get.PlayerBullet(false);
			CommonMessageBox.Instance.SendMsg( eMessage.MSG_TutorialHelp15, CommonMessageBox.MessageType.OK_MODE, OnResultMsgBoxComplete);
			break;
		}
	}
	
	public override void OnGetItem ()
	{
		// Pickups reported in any other state are ignored, so items taken before or after the test
		// phase change nothing.
		if ( m_eState == eState.SpawnTestItem ) {
			m_getItemCount++;
			if ( m_getItemCount >= m_targetGetItemCount ) {
				ChangeState( eState.DestroyItem );
			}
		}
	}
	

	private void OnResultMsgBoxBegin(bool isYes) {
		ChangeState( eState.SpawnTestItem );
	}
	
	private void OnResultMsgBoxComplete(bool isYes) {
		ChangeState( eState.END );
	}
}
