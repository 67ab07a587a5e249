/*
 * Fills one party-ranking row from a UserScoreInfo. Awake finds the child labels and texture by
 * object name. ChangeInfo writes rank, name, party name, party score and win count, and hands the
 * texture to a KakaoImageUtil that is ticked each frame. Clicking Sprite_KakaoBG adds the info
 * popup prefab under the CommonPanel-tagged object and sends it the stored info.
 */
using UnityEngine;

public class PartyRankItemScript : MonoBehaviour
{
	private UILabel		m_uiRank;
	private UITexture	m_kakaoImg;
	private UILabel		m_fightName;
	private UILabel		m_partyName;
	private UILabel		m_score;
	private UILabel		m_partyVictoryInfo;
	private UserScoreInfo m_sInfo;
	private KakaoImageUtil m_kakaoImgUtil = new KakaoImageUtil();
	public GameObject	m_rankInfoPrefeb;

	void Awake()
	{
		// 컴포넌트 캐싱
		UILabel[] uiLabel = GetComponentsInChildren<UILabel>();
		UITexture[] tex = GetComponentsInChildren<UITexture>();
		
		// UILabel 5개
		foreach (UILabel uiLabelEntry in uiLabel) {
			// Only these five names are kept. ChangeInfo writes to all five, so each must exist
			// among the children.
			switch(uiLabelEntry.name)
			{
			case "Label_Name": m_fightName = uiLabelEntry; break;
			case "Label_PartyName": m_partyName = uiLabelEntry; break;
			case "Label_Rank": m_uiRank = uiLabelEntry; break;
			case "Label_Score": m_score = uiLabelEntry; break;
			case "Label_PartyVictoryInfo": m_partyVictoryInfo = uiLabelEntry; break;
			}
		}
		
		//UITexture 1개
		foreach(UITexture texEntry in tex)
		{
			switch(texEntry.name)
			{
			case "Texture_KakaoImg" : m_kakaoImg = texEntry; break;
			}
		}
	}
	
	void Update()
	{
		// 카카오 이미지 업데이트.
		m_kakaoImgUtil.Update();
	}
	
	public void ChangeInfo(UserScoreInfo info)
	{
		m_sInfo = info;
		m_kakaoImgUtil.ChangeInfo(m_kakaoImg, m_sInfo);
		
		m_uiRank.text = RankTextUtil.ConvertRankText(info.friend.partyRank);
		m_fightName.text = m_sInfo.friend.m_Name;
		m_partyName.text = m_sInfo.score.GroupName;
		m_score.text = ScoreTextUtil.ScoreToText(info.score.GroupWeekHighScore);
		m_partyVictoryInfo.text = ScoreTextUtil.WinCountToText(m_sInfo.score.WeekKeepWin);
	}
	
	private void OnEventClick(GameObject eventOwner)
	{
		switch(eventOwner.name)
		{
		case "Sprite_KakaoBG":
			{
				ShowUserInfo();
			}
			break;
		}
	}
	
	private void ShowUserInfo()
	{
		if(null != m_rankInfoPrefeb)
		{
			GameObject objRoot = GameObject.FindWithTag("CommonPanel");
			if(null != objRoot)
			{
				GameObject objRankInfo = NGUITools.AddChild(objRoot, m_rankInfoPrefeb);
				// SendMessage calls ChangeUserScoreInfo on the new popup with this row's stored
				// info.
				objRankInfo.SendMessage("ChangeUserScoreInfo", m_sInfo);
			}
		}
	}
}
