/*
 * Walks the player through a risk shot as a chain of states. After the opening message the player
 * is placed at m_positionLeft, then moved each Update toward m_positionRight by MovePos, which
 * calls OnMoveComplete on arrival. At the right side the tutorial waits for OnBeginRiskShot,
 * pauses for m_waitDelayTime, moves back left and shows a message. Confirming it hands over
 * control, and a second OnBeginRiskShot starts a timer of m_waitRiskShotTime. A completion message
 * then leads to END, which resets the player and ends the mission.
 */
using UnityEngine;

public class TutorialMission_RiskShot : TutorialMissionBase {

	public enum eState {
		Init = 0,
		PlayerChangeIdle,
		MovingToLeftSide,			// 왼쪽으로 이동중.
		MovingToRightSide, 			// 오른쪽 이동중
		ArrivedToRightSide,			// 오른쪽 도착
		WaitForDelay,				// 대기중
		MovingBackToLeftSide,		// 왼쪽으로 다시 이동중
		ArrivedToLeftSide,			// 왼쪽도착.
		WaitForRiskShot,			// DragMode2전환후 리스크샷으로 발사가능함
		WaitForRiskShotFinish,		// 리스크샷 끝나는 시간까지 대기중
		RiskShotComplete,
		END,
		NUMBER
	}
	
	private float m_waitDelayTime = 5.0f;
	private float m_waitRiskShotTime = 3.0f;
	private float m_moveSpeed = 100f;

	/// <summary>
	/// Shared by the WaitForDelay and WaitForRiskShotFinish timers; each resets it to zero when it
	/// fires.
	/// </summary>
	private float m_currTime = 0;

	public Vector3 m_positionLeft = new Vector3( -200f, 0f, 0f );
	public Vector3 m_positionRight = new Vector3( -80f, 0f, 0f );

	private eState m_eState;

	public TutorialMission_RiskShot() : base() {
	
	}
	
	public override void Action() {
		base.Action();
		
		ChangeState( eState.PlayerChangeIdle );
	}

	public override void Update() {
		switch ( m_eState ) {

			// The jump to the left happens in ChangeState, so this state lasts one Update before
			// the rightward move begins.
			case eState.MovingToLeftSide:
				ChangeState( eState.MovingToRightSide );
				break;

			case eState.MovingToRightSide:
				MovePos( m_positionRight ); 
				break;

			case eState.WaitForDelay:
				m_currTime += Time.deltaTime;
				if ( m_waitDelayTime < m_currTime ) {
					m_currTime = 0f;
					ChangeState( eState.MovingBackToLeftSide );
				}
				break;
			
			case eState.MovingBackToLeftSide:
				MovePos( m_positionLeft ); 
				break;

			case eState.WaitForRiskShotFinish:
				m_currTime += Time.deltaTime;
				if ( m_waitRiskShotTime < m_currTime ) {
					m_currTime = 0;
					ChangeState( eState.RiskShotComplete );
				}
				break;
		}
	}

	/// <summary>
	/// Steps toward the target at m_moveSpeed units per second. Example: from x -200 to -80 the
	/// distance is 120, and with deltaTime 0.02 each step is 2 units. Once a step would overshoot
	/// the remaining distance, the player is placed exactly on the target and OnMoveComplete fires.
	/// </summary>
	private void MovePos( Vector3 posTarget ) {
		Vector3 posCurr = TutorialCmdHelper.Get.GetPlayerObject().transform.position;
		Vector3 toPos = posTarget - posCurr;
		float disToPos = toPos.magnitude;
		toPos.Normalize();
		Vector3 toVel = toPos * m_moveSpeed * Time.deltaTime;
		if ( toVel.magnitude > disToPos ) {
			TutorialCmdHelper.Get.PlayerMovePos(posTarget);
			OnMoveComplete();
		} else {
			TutorialCmdHelper.Get.PlayerMovePos(posCurr + toVel);
		}
	}

	/// <summary>
	/// Only the two moving states lead anywhere; a call in any other state changes nothing.
	/// </summary>
	private void OnMoveComplete() {
		switch ( m_eState ) {
			case eState.MovingToRightSide:
				ChangeState( eState.ArrivedToRightSide );
				break;
			case eState.MovingBackToLeftSide:
				ChangeState ( eState.ArrivedToLeftSide );
				break;
		}
	}

	// 다중 드래그로 변경할때 호출됩니다
	public override void OnBeginRiskShot()
	{
		// Only ArrivedToRightSide and WaitForRiskShot react, so a risk shot begun while moving or
		// waiting is ignored.
		switch ( m_eState ) {
			case eState.ArrivedToRightSide:
				ChangeState( eState.WaitForDelay );
				break;
			case eState.WaitForRiskShot:
				ChangeState( eState.WaitForRiskShotFinish );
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
				CommonMessageBox.Instance.SendMsg( eMessage.MSG_TutorialHelp9, CommonMessageBox.MessageType.OK_MODE, OnResultMsgBoxBegin);
				break;
				
			case eState.MovingToLeftSide:
				TutorialCmdHelper.Get.PlayerBullet(true);
				TutorialCmdHelper.Get.PlayerMovePos( m_positionLeft );
				break;
				
			case eState.MovingToRightSide:
				break;

			// Starts the finish timer from zero.
			case eState.WaitForRiskShotFinish:
				m_currTime = 0f;
				break;

			case eState.ArrivedToLeftSide:
				CommonMessageBox.Instance.SendMsg( eMessage.MSG_TutorialHelp12, CommonMessageBox.MessageType.OK_MODE, OnResultMsgBoxRiskShotTestMent);
				break;

			case eState.WaitForRiskShot:		
			
				TutorialCmdHelper.Get.PlayerControl(true);
				ShowTooptip (eUIText.TUTORIAL_NOTICE_DRAGMODE_OPEN, 5.0f);
				break;
			case eState.RiskShotComplete:
				CommonMessageBox.Instance.SendMsg( eMessage.MSG_TutorialHelp10, CommonMessageBox.MessageType.OK_MODE, OnResultMsgBoxRiskShotComplete);
				break;
			case eState.END:
				TutorialCmdHelper.Get.PlayerPosReset();
				TutorialCmdHelper.Get.PlayerControl(false);
				TutorialCmdHelper.Get.PlayerBullet(false);
				MissionEnd();
				break;
		}
	}
	
	private void OnResultMsgBoxBegin(bool isYes) {
		ChangeState( eState.MovingToLeftSide );
	}
	
	private void OnResultMsgBoxRiskShotDemo(bool isYes) {
		ChangeState( eState.ArrivedToLeftSide );
	}
	
	private void OnResultMsgBoxRiskShotTestMent(bool isYes) {
		ChangeState( eState.WaitForRiskShot );
	}
	
	private void OnResultMsgBoxRiskShotComplete(bool isYes) {
		ChangeState( eState.END );
	}
}
