/*
 * Displays the reward result for a mission confirm response. show counts how many of Core, Crystal
 * and Star rose compared with Global.Player and picks a layer. So data must be set, and the player
 * totals not yet updated, when it runs.
 */
using UnityEngine;

public class MissionSystemPopup : MonoBehaviour
{
	public GameObject m_LobbyLayer;
	public GameObject m_MissionLayer;
	public UILabel m_OKButton;
	
	private RES_MISSIONCONFIRM m_Data;
	
	public RES_MISSIONCONFIRM data 
	{
		get
		{
			return m_Data;
		}
		
		set
		{
			m_Data = value;
		}
	}
	
	private int IsType()
	{
		int nTypeCount = 0;
		
		int Balance = data.Core - Global.Player.Core;
		if (0 < Balance)
			nTypeCount++;
		
		Balance = data.Crystal - Global.Player.Crystal;
		if (0 < Balance)
			nTypeCount++;
		
		Balance = data.Star - Global.Player.GameTicket.TickCount;
		if (0 < Balance)
			nTypeCount++;
		
		return nTypeCount;
	}
	
	public void show()
	{
		// Two or more increased currencies use the mission layer, and exactly one uses the lobby
		// layer. With none, the object this popup hangs under is destroyed together with it.
		if(IsType() > 1)
		{
			ShowType2();
		} 
		else if( IsType() == 1)
		{
			ShowType1();
		}
		else 
		{
			Destroy(transform.parent.gameObject);
		}
	}

	void ShowType1()
	{
		NGUITools.SetActive( m_LobbyLayer, true );
		NGUITools.SetActive( m_MissionLayer, false);
		
		MissionSystemRewardType1 lobbyInfo = m_LobbyLayer.GetComponent<MissionSystemRewardType1>();
		
		if(null == lobbyInfo)
			return;
		
		lobbyInfo.Init(data);
	}
	
	void ShowType2()
	{
		NGUITools.SetActive(m_LobbyLayer, false);
		NGUITools.SetActive(m_MissionLayer, true);
			
		MissionSystemRewardType2 missionInfo = m_MissionLayer.GetComponent<MissionSystemRewardType2>();
		
		if(null == missionInfo)
			return;
		
		missionInfo.Init(data);
	}
	
    // Event Listener
    void OnReward()
    {
		Destroy(gameObject);
    }	
}
