/*
 * Teaches the bombing support item. A bomb missile item is spawned at z 350 before the help
 * message, and confirming the message lets the player move with shooting held off. While in
 * SpawnTestItem, Update keeps calling the enemy spawner until it returns false, and enemy destroys
 * are counted. The fifth destroy ends the phase with a closing message, and confirming it sets
 * END, after which Update calls MissionEnd.
 */
using UnityEngine;

public class TutorialMission_SupportBombingItem: TutorialMissionBase {
	
	public enum eState {
		Init = 0,
		PlayerChangeIdle,
		SpawnTestItem,
		DestroyItem,
		END,
		NUMBER
	}
	
	private int m_getItemCount = 0;
	public int m_targetItemCount = 0;
	private eState m_eState;
	
	public int m_targetEnemyDestroy = 5;
	private int m_countEnemyDestroy = 0;

	/// <summary>
	/// Starts true so the spawner runs; once SpawnTutorialAppear5 returns false it is not called
	/// again in this mission.
	/// </summary>
	private bool m_isTestEnemy = true;

	public TutorialMission_SupportBombingItem() : base() {
		
	}
	
	public override void Action() {
		base.Action();
		
		ChangeState( eState.PlayerChangeIdle );
	}
	
	public override void Update() {
		switch ( m_eState ) {
		case eState.SpawnTestItem:
			// Reapplied every frame, so shooting stays off for the whole phase even though control
			// is enabled.
			TutorialCmdHelper.Get.PlayerBullet(false);
			if ( m_isTestEnemy ) {
				m_isTestEnemy = Global.SpawnTutorialEnemy.SpawnTutorialAppear5();
			}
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
			Global.SpawnTutorialEnemy.SpawnTutorialItem( new Vector3( 0, 0, 350f ), INGAME_ITEM_ID.BOMB_MISSILE);
			TutorialCmdHelper.Get.PlayerPosReset();
			TutorialCmdHelper.Get.PlayerControl(false);
			TutorialCmdHelper.Get.PlayerBullet(false);
			TutorialCmdHelper.Get.PlayerBoomReset();
			TutorialCmdHelper.Get.PlayerIsBoom(false);
			CommonMessageBox.Instance.SendMsg( eMessage.MSG_TutorialHelp20, CommonMessageBox.MessageType.OK_MODE, OnResultMsgBoxBegin);
			break;			
			
		case eState.SpawnTestItem:
			m_getItemCount = 0;
			ShowTooptip( eUIText.TUTORIAL_NOTICE_GET_BOMB, 5f);
			TutorialCmdHelper.Get.PlayerControl(true);
			break;

		case eState.DestroyItem:
			TutorialCmdHelper.Get.PlayerPosReset();
			TutorialCmdHelper.Get.PlayerControl(false);
			TutorialCmdHelper.Get.PlayerBullet(false);
			CommonMessageBox.Instance.SendMsg( eMessage.MSG_TutorialHelp21, CommonMessageBox.MessageType.OK_MODE, OnResultMsgBoxComplete);
			break;
		}
	}

	public override void OnEnemyDestroy ()
	{
		// Only destroys during SpawnTestItem count toward m_targetEnemyDestroy.
		if ( m_eState == eState.SpawnTestItem ) {
			m_countEnemyDestroy++;
			if ( m_countEnemyDestroy >= m_targetEnemyDestroy ) {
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
