using UnityEngine;

public class TutorialMission_BossEnemy : TutorialMissionBase {

	public enum eState {
		Init = 0,
		PlayerChangeIdle,
		SpawnBoss,
		Destroy,
		NUMBER
	}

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
				TutorialCmdHelper.TutorialInstance.PlayerPosReset();
				TutorialCmdHelper.TutorialInstance.PlayerControl(false);
				TutorialCmdHelper.TutorialInstance.PlayerBullet(false);

				TutorialCmdHelper.TutorialInstance.PlayerBoomReset();
				TutorialCmdHelper.TutorialInstance.PlayerIsBoom(false);
				CommonMessageBox.SingletonInstance.SendMsg( eMessage.MSG_TutorialHelp8, CommonMessageBox.MessageType.OK, OnResultMsgBoxBegin);
				break;

			case eState.SpawnBoss:
				TutorialCmdHelper.TutorialInstance.BossSpawn();
				TutorialCmdHelper.TutorialInstance.PlayerControl(true);
				TutorialCmdHelper.TutorialInstance.PlayerBullet(true);
				break;

			case eState.Destroy:
				TutorialCmdHelper.TutorialInstance.PlayerPosReset();
				TutorialCmdHelper.TutorialInstance.PlayerControl(false);
				TutorialCmdHelper.TutorialInstance.PlayerBullet(false);
				MissionEnd();
				break;
		}
	}
	
	private void OnResultMsgBoxBegin(bool isYes) {
		ChangeState( eState.SpawnBoss );
	}
	

}
