/*
 * Runs the boss step of the tutorial. The player is reset and frozen behind a help message, and
 * confirming it spawns the boss and enables movement and shooting. After a fixed time the player
 * is frozen again and the mission ends. Update only advances the timer while in SpawnBoss.
 */
using UnityEngine;

public class TutorialMission_BossEnemy : TutorialMissionBase {

	public enum eState {
		Init = 0,
		PlayerChangeIdle,
		SpawnBoss,
		Destroy,
		NUMBER
	}

	/// <summary>
	/// Seconds spent in SpawnBoss before the mission ends; the comparison is strict, so the elapsed
	/// time must exceed 10.
	/// </summary>
	private float m_fDestroyTime = 10f;
	private float m_fCurrTime = 0f;
	private eState m_eState;

	public TutorialMission_BossEnemy() : base() {
	
	}

	public override void Action() {
		base.Action();
		ChangeState( eState.PlayerChangeIdle );
	}

	public override void Update() {
		switch ( m_eState ) {
			case eState.SpawnBoss:
				m_fCurrTime += Time.deltaTime;
				if ( m_fDestroyTime < m_fCurrTime ) {
					m_fCurrTime = 0f;
					ChangeState( eState.Destroy );
				}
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
				CommonMessageBox.Instance.SendMsg( eMessage.MSG_TutorialHelp8, CommonMessageBox.MessageType.OK_MODE, OnResultMsgBoxBegin);
				break;

			case eState.SpawnBoss:
				TutorialCmdHelper.Get.BossSpawn();
				TutorialCmdHelper.Get.PlayerControl(true);
				TutorialCmdHelper.Get.PlayerBullet(true);
				break;

			case eState.Destroy:
				TutorialCmdHelper.Get.PlayerPosReset();
				TutorialCmdHelper.Get.PlayerControl(false);
				TutorialCmdHelper.Get.PlayerBullet(false);
				// Ends the mission straight from the transition, with no closing message.
				MissionEnd();
				break;
		}
	}
	
	private void OnResultMsgBoxBegin(bool isYes) {
		ChangeState( eState.SpawnBoss );
	}
	

}
