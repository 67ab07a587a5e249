/*
 * Game-over dialog, hidden at Start; showing it sends players without an access token to
 * LoadingScene, and otherwise opens the panel.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

/// <summary>
/// 게임 오버 다이얼로그.
/// </summary>
public class GameOverDialog : MonoBehaviour
{
	public UIPanel m_Panel;
	
	void Start ()
	{
		m_Panel.gameObject.SetActiveRecursively(false);
		m_Panel.enabled = false;
	}

	void Update ()
	{
		
	}
	
	/// <summary>
	/// 다이얼로그를 표시한다.
	/// </summary>
	private void OnShowDialog ()
	{
		if (string.IsNullOrEmpty(Global.Account.AccessToken))
		{
			//메인으로 돌린다.
			Application.LoadLevel("LoadingScene");
			return;
		}
		
		
		m_Panel.gameObject.SetActiveRecursively(true);
		m_Panel.enabled = true;

		// Records the current main ship's plane type as given up, which ShowContinueDialog checks.
		Global.Player.GameInfo.GiveUpUsePlane.Add(Global.Player.GameInfo.CurrentMainShip.FindPlaneAbilityData.PlaneType);
	}
}
