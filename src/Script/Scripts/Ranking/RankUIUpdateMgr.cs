/*
 * A lazily created singleton that pushes a user's changed info to the ranking UI. For the local
 * player it first updates the player's stored entry, then refreshes the rank panel found by the
 * RankPanel tag, if one exists.
 */
using UnityEngine;

public class RankUiUpdateMgr
{
	static RankUiUpdateMgr instance;
	
	public static RankUiUpdateMgr Instance {
        get {
            if (instance == null) {
                instance = new RankUiUpdateMgr();
				instance.Init();
            }
            return instance;
        }
    }
	
	void Init()
	{
		
	}
	
	public void UpdateThisweekInfo(string friendID)
	{
		if(Global.Player.UserID == friendID)
		{
			RankScoreMgr.Instance.UpdatePlayerInfo();
		}
		RankPanel rankPanel = null;
		GameObject objRankPanel = GameObject.FindWithTag("RankPanel");
		if(null != objRankPanel)
		{
			rankPanel = objRankPanel.GetComponent<RankPanel>();
			if(null != rankPanel)
			{
				rankPanel.UpdateThisweekInfo(friendID);
			}
		}
	}
}
