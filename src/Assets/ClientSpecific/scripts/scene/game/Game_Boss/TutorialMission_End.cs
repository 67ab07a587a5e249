/*
 * Finishes at once: Action sets the end flag, so the first Update after it calls MissionEnd.
 */
using UnityEngine;

public class TutorialMission_End : TutorialMissionBase {

	private bool m_isEnd;

	public TutorialMission_End() : base() {
	
	}

	public override void Action() {
		base.Action();

		m_isEnd = true;
	}

	
	public void OnResultMsgBox( bool bYes ) {
		m_isEnd = true;
	}

	public override void Update() {
		if ( m_isEnd ) {
			MissionEnd();
		}
	}

}
