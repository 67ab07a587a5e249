/*
 * Runs the coin-collection step of the tutorial as a small state machine driven by ChangeState.
 * Action looks up the coin group and freezes the player behind a help message. Confirming the
 * message gives control back and shows a move hint. Update then watches the coin group until it is
 * gone or empty. A second message follows, and confirming it sets END, after which Update calls
 * MissionEnd on each call.
 */
using UnityEngine;

public class TutorialMission_BasicControl : TutorialMissionBase {

	public enum eState {
		Init = 0,
		PlayerChangeIdle,
		BonusGameWait,
		BonusGameDestroy,
		END,
		NUMBER
	}

	private eState m_eState;

	/// <summary>
	/// Looked up by name once in Action; GameObject.Find gives null when no such object exists.
	/// </summary>
	private GameObject gameCoinObject;

	public TutorialMission_BasicControl() : base() {
	
	}

	public override void Action() {
		base.Action();
		gameCoinObject = GameObject.Find ("GameCoinGroup");
		// 시작과 함께 보너스게임 ( 코인 )
		ChangeState (eState.PlayerChangeIdle);
	}

	public override void Update() {
		switch ( m_eState ) {
			case eState.BonusGameWait:
				// Unity's bool check is false for both a null reference and a destroyed object, so
				// either case also ends the wait.
				if ( gameCoinObject ) {
					if ( gameCoinObject.transform.GetChildCount() == 0 ) {
						ChangeState( eState.BonusGameDestroy );
					}
				} else {
					ChangeState( eState.BonusGameDestroy );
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
				TutorialCmdHelper.Get.PlayerPosReset();
				TutorialCmdHelper.Get.PlayerBullet(false);
				TutorialCmdHelper.Get.PlayerControl(false);
				TutorialCmdHelper.Get.PlayerBoomReset();
				TutorialCmdHelper.Get.PlayerIsBoom(false);
				CommonMessageBox.Instance.SendMsg( eMessage.MSG_TutorialHelp2, CommonMessageBox.MessageType.OK_MODE, OnResultMsgBoxBegin);
				break;

			case eState.BonusGameWait:
				TutorialCmdHelper.Get.PlayerControl(true);
				ShowTooptip (eUIText.TUTORIAL_NOTICE_BASIC_MOVE, 5.0f);
				break;
			case eState.BonusGameDestroy:
				TutorialCmdHelper.Get.PlayerPosReset();
				TutorialCmdHelper.Get.PlayerControl(false);
				HideTooltip();
				CommonMessageBox.Instance.SendMsg( eMessage.MSG_TutorialHelp3, CommonMessageBox.MessageType.OK_MODE, OnResultMsgBoxComplete);
				break;
		}
	}

	private void OnResultMsgBoxBegin(bool isYes) {
		ChangeState( eState.BonusGameWait );
	}
	
	private void OnResultMsgBoxComplete(bool isYes) {
		ChangeState( eState.END );
	}

}
