using UnityEngine;

public class StreamModeAddBossKill : MonoBehaviour {

	private bool mIsRewarded;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Counts a boss-rush kill at most once per component, even if OnHitDestroy arrives again.
	/// Outside boss rush nothing is counted and mIsRewarded stays false.
	/// </summary>
	void OnHitDestroy()
	{
		if(mIsRewarded)
			return;
		
		if (this.gameObject == null)
		{
			return;
		}

		if (Global.Player.GameInfo.BossRushMode)
		{
			mIsRewarded= true;
			Global.Player.GameInfo.BossKillCountInBossRush += 1;
		}
	}
}
