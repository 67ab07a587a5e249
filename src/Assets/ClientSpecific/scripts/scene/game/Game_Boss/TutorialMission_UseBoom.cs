/*
 * Teaches the bomb. After the opening message the player moves and shoots while a charge message
 * is shown, and confirming it resets and enables the bomb. Update then polls
 * IsPlayerBoomFullCharge until it is true, a message prompts its use, and OnUseBoom starts a short
 * delay. When the delay passes the boss is destroyed and a closing message appears. Confirming it
 * sets END, which calls MissionEnd directly from ChangeState.
 */
using UnityEngine;

public class TutorialMission_UseBoom : TutorialMissionBase {
	
	public enum eState {
		Init = 0,
		PlayerChangeIdle,
		WaitChangeFullCharge,
		ReadyToBoom,
		WaitUseBoom,
		WaitDieBoss,
		WaitForDelay,
		WaitDestroy,
		END,
		NUMBER
	}

	private eState m_eState;
	private float m_currTime = 0;
	/// <summary>
	/// Seconds between OnUseBoom and the boss being destroyed; the comparison is strict, so the
	/// delay must exceed 2.
	/// </summary>
	private float m_delayTime = 2f;

	public TutorialMission_UseBoom() : base() {
		
	}
	
	public override void Action() {
		base.Action();
		ChangeState( eState.PlayerChangeIdle );
	}

	public override void Update() {
		// Only WaitForDelay and ReadyToBoom do work per frame; every other state waits for a
		// message box or a callback.
		if ( m_eState == eState.WaitForDelay  ) {
			m_currTime += Time.deltaTime;
			if ( m_currTime > m_delayTime ) {
				m_currTime = 0;
				ChangeState( eState.WaitDestroy );
			}
		} else if ( m_eState == eState.ReadyToBoom ) {
			// 풀 차지인지 아닌지 검사하고 있습니다
			if ( TutorialCmdHelper.Get.IsPlayerBoomFullCharge() ) {
				ChangeState( eState.WaitUseBoom );
			}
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
			CommonMessageBox.Instance.SendMsg( eMessage.MSG_TutorialHelp22, CommonMessageBox.MessageType.OK_MODE, OnResultMsgBoxBegin);
			break;			

		case eState.WaitChangeFullCharge:
			TutorialCmdHelper.Get.PlayerControl(true);
			TutorialCmdHelper.Get.PlayerBullet(true);
			CommonMessageBox.Instance.SendMsg( eMessage.MSG_TutorialHelp23, CommonMessageBox.MessageType.OK_MODE, OnBoomChargePopup);
			break;

		case eState.ReadyToBoom:
			// 폭발 준비
			TutorialCmdHelper.Get.PlayerBoomReset();
			TutorialCmdHelper.Get.PlayerIsBoom(true);
			ShowTooptip( eUIText.TUTORIAL_NOTICE_BOOM_ICON, 5f);
			break;

		case eState.WaitUseBoom:
			CommonMessageBox.Instance.SendMsg( eMessage.MSG_TutorialHelp24, CommonMessageBox.MessageType.OK_MODE, OnUseBoomPopup);
			break;

		case eState.WaitDieBoss:
			ShowTooptip( eUIText.TUTORIAL_NOTICE_BOOM_TOUCH, 5f);
			break;

		case eState.WaitDestroy:
			TutorialCmdHelper.Get.PlayerPosReset();
			TutorialCmdHelper.Get.PlayerControl(false);
			TutorialCmdHelper.Get.PlayerBullet(false);
			TutorialCmdHelper.Get.BossDestroy();
			CommonMessageBox.Instance.SendMsg( eMessage.MSG_TutorialHelp13, CommonMessageBox.MessageType.OK_MODE, OnResultMsgBoxComplete);
			break;

		case eState.END:
			MissionEnd();
			break;
		}
	}

	/// <summary>
	/// Reacts in every state, so using the bomb at any point starts the two-second delay toward the
	/// boss being destroyed.
	/// </summary>
	public override void OnUseBoom ()
	{
		// 폭발을 한방 쏨
		ChangeState( eState.WaitForDelay );
	}

	private void OnResultMsgBoxBegin(bool isYes) {
		ChangeState( eState.WaitChangeFullCharge );
	}
	
	private void OnBoomChargePopup(bool isYes) {
		ChangeState( eState.ReadyToBoom );
	}
	
	private void OnResultMsgBoxComplete(bool isYes) {
		ChangeState( eState.END );
	}

	private void OnUseBoomPopup(bool isYes) {
		ChangeState( eState.WaitDieBoss );
	}
}
