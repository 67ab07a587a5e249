/*
 * Opening step: Action resets the timer and disables the bomb, and once more than 0.5 seconds of
 * Update time have passed the mission ends.
 */
using UnityEngine;

public class TutorialMission_Start : TutorialMissionBase {

	private float m_fCurrTime;
	private float m_fDestroyTime = 0.5f;

	public TutorialMission_Start() : base() {
	
	}

	public override void Action() {
		m_fCurrTime = 0f;
		base.Action();

		TutorialCmdHelper.Get.PlayerIsBoom( false );
	}

	public override void Update() {
		m_fCurrTime += Time.deltaTime;
		if ( m_fCurrTime > m_fDestroyTime ) {
			m_fCurrTime = 0f;
			MissionEnd();
		}
	}

}
