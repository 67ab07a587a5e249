/*
 * Teaches the invincibility shield. After a help message a shield item is spawned at a random
 * distance ahead and the player can move. Picking it up during SpawnTestItem moves to
 * WaitForDelay, which launches missiles and enables shooting. The step then waits for OnDelayTime
 * before freezing the player and showing a closing message. Confirming that message sets END,
 * after which Update calls MissionEnd.
 */
using UnityEngine;

public class TutorialMission_ShieldItem : TutorialMissionBase {
	
	public enum eState {
		Init = 0,
		PlayerChangeIdle,
		SpawnTestItem,
		WaitForDelay,
		DestroyItem,
		END,
		NUMBER
	}
	
	private int m_getItemCount = 0;
	/// <summary>
	/// With the default of 0 the first pickup already meets the target, since 1 &gt;= 0.
	/// </summary>
	public int m_targetItemCount = 0;
	private eState m_eState;
	
	
	public TutorialMission_ShieldItem() : base() {
		
	}
	
	public override void Action() {
		base.Action();
		
		ChangeState( eState.PlayerChangeIdle );
	}
	
	public override void Update() {
		switch ( m_eState ) {
		case eState.WaitForDelay:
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
			CommonMessageBox.Instance.SendMsg( eMessage.MSG_TutorialHelp18, CommonMessageBox.MessageType.OK_MODE, OnResultMsgBoxBegin);
			break;			

		case eState.SpawnTestItem:
			ShowTooptip( eUIText.TUTORIAL_NOTICE_GETITEM_SHIELD, 5f);
			TutorialCmdHelper.Get.PlayerControl(true);
			// Random.Range with float arguments picks a z between 400 and 700, so the item's
			// distance varies from run to run.
			Global.SpawnTutorialEnemy.SpawnTutorialItem( new Vector3( 0, 0, Random.Range( 400f, 700f )), INGAME_ITEM_ID.TEN_SECOND_INVINCIBLE_SHIELD );
			break;

		case eState.WaitForDelay:
			m_getItemCount = 0;
			ShowTooptip( eUIText.TUTORIAL_NOTICE_GET_SHIELD, 5f);
			Global.SpawnTutorialEnemy.SpawnShorkMissile(5, 5, false);
			TutorialCmdHelper.Get.PlayerBullet(true);
			break;

		case eState.DestroyItem:
			TutorialCmdHelper.Get.PlayerPosReset();
			TutorialCmdHelper.Get.PlayerControl(false);
			TutorialCmdHelper.Get.PlayerBullet(false);
			CommonMessageBox.Instance.SendMsg( eMessage.MSG_TutorialHelp19, CommonMessageBox.MessageType.OK_MODE, OnResultMsgBoxComplete);
			break;
		}
	}
	
	public override void OnGetItem() {
		if ( m_eState == eState.SpawnTestItem ) {
			m_getItemCount++;
			if ( m_getItemCount >= m_targetItemCount ) {
				ChangeState( eState.WaitForDelay );
			}
		}
	}

	public override void OnDelayTime() {
		// The delay signal is acted on only in WaitForDelay; calls in other states are dropped.
		if ( m_eState == eState.WaitForDelay ) {
			ChangeState( eState.DestroyItem );
		}
	}
	
	private void OnResultMsgBoxBegin(bool isYes) {
		ChangeState( eState.SpawnTestItem );
	}
	
	private void OnResultMsgBoxComplete(bool isYes) {
		ChangeState( eState.END );
	}
}
