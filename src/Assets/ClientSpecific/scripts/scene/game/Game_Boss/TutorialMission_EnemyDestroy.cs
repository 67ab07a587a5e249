/*
 * Teaches basic attack. After a help message the player may move and shoot while Update calls the
 * tutorial enemy spawner on every frame. Each reported enemy destroy is counted. On reaching
 * m_destroyTarget a closing message appears, and confirming it sets END, after which Update calls
 * MissionEnd.
 */
using UnityEngine;

public class TutorialMission_EnemyDestroy : TutorialMissionBase {
	
	public enum eState {
		Init = 0,
		PlayerChangeIdle,
		SpawnTestEnemy,
		DestroyEnemy,
		END,
		NUMBER
	}

	/// <summary>
	/// Public, so it can be set from outside; with the default of 5 the fifth counted destroy ends
	/// the fight.
	/// </summary>
	public int m_destroyTarget = 5;
	private int m_destroyCount = 0;
	
	private eState m_eState;
	
	public TutorialMission_EnemyDestroy() : base() {
		
	}
	
	public override void Action() {
		base.Action();
		ChangeState( eState.PlayerChangeIdle );
	}
	
	public override void Update() {
		switch ( m_eState ) {
		case eState.SpawnTestEnemy:
			Global.SpawnTutorialEnemy.SpawnTutorialAppear2();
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
			CommonMessageBox.Instance.SendMsg( eMessage.MSG_TutorialHelp4, CommonMessageBox.MessageType.OK_MODE, OnResultMsgBoxBegin);
			break;
			
		case eState.SpawnTestEnemy:
			// Zeroed on entry, clearing any destroys counted before this phase.
			m_destroyCount = 0;
			TutorialCmdHelper.Get.PlayerControl(true);
			TutorialCmdHelper.Get.PlayerBullet(true);
			ShowTooptip (eUIText.TUTORIAL_NOTICE_BASICATTACK, 5.0f);
			break;

		case eState.DestroyEnemy:
			TutorialCmdHelper.Get.PlayerPosReset();
			TutorialCmdHelper.Get.PlayerControl(false);
			TutorialCmdHelper.Get.PlayerBullet(false);
			CommonMessageBox.Instance.SendMsg( eMessage.MSG_TutorialHelp11, CommonMessageBox.MessageType.OK_MODE, OnResultMsgBoxComplete);
			break;
		}
	}

	public override void OnEnemyDestroy ()
	{
		// Counted in every state, not only SpawnTestEnemy.
		m_destroyCount++;
		if ( m_destroyCount >= m_destroyTarget ) {
			ChangeState( eState.DestroyEnemy );
		}
	}

	private void OnResultMsgBoxBegin(bool isYes) {
		ChangeState( eState.SpawnTestEnemy );
	}
	
	private void OnResultMsgBoxComplete(bool isYes) {
		ChangeState( eState.END );
	}
}
