/*
 * Fills one row of the last-week ranking list. Awake finds child labels, sprites and the profile
 * texture by object name; ChangeInfo then writes rank, name, score, rank badge, plane image and
 * profile image from a UserScoreInfo and picks a different background sprite for the local player.
 * Update ticks the image helper, and a click on the mapped background sprite opens a user-info
 * popup carrying the UserScoreInfo that ChangeInfo stored.
 */
using UnityEngine;

public class LastWeekUserItemScript : MonoBehaviour {
	public string m_szColorNormal;
	public string m_szColorPlayer;
	public UnityEngine.GameObject m_objUserInfoPrefab;
	
	UISprite m_pcBackground;
	UISprite m_pcPlaneImage;
	UILabel m_lbUserName;
	UILabel m_lbIndex;
	UILabel m_lbScore;
	UITexture m_pcKakaoImage;
	UISprite m_sprRankIcon;
	
	KakaoImageUtil m_pcKakaoImg = new KakaoImageUtil();
	UserScoreInfo m_pcScoreInfo;
	
	static System.Collections.Generic.Dictionary<string,int> s_labelNameMap;

	static System.Collections.Generic.Dictionary<string,int> s_spriteNameMap;

	static System.Collections.Generic.Dictionary<string,int> s_textureNameMap;

	static System.Collections.Generic.Dictionary<string,int> s_clickNameMap;

	/// <summary>
	/// Binding is by exact child name, and ChangeInfo reads the bound fields without null checks,
	/// so it relies on the prefab having Label_Name, Label_Rank, Label_Score, Sprite_PlaneImg,
	/// Sprite_Background and Sprite_Rank_S.
	/// </summary>
	void Awake() {
		UILabel[] pcLabelList = GetComponentsInChildren<UILabel>();
		foreach( var pcItem in pcLabelList ) {
			string szName = pcItem.name;
			if( szName != null )
			{
				if (s_labelNameMap == null)
				{
					var dictionary = new System.Collections.Generic.Dictionary<string, int>(3);
					dictionary.Add("Label_Name", 0);
					dictionary.Add("Label_Rank", 1);
					dictionary.Add("Label_Score", 2);
					s_labelNameMap = dictionary;
				}
				int num;
				if (s_labelNameMap.TryGetValue(szName, out num))
				{
					switch (num)
					{
					case 0:
						m_lbUserName = pcItem;
						break;
					case 1:
						m_lbIndex = pcItem;
						break;
					case 2:
						m_lbScore = pcItem;
						break;
					}
				}
			}
		}
		
		UISprite[] pcSpriteList = GetComponentsInChildren<UISprite>();
		foreach( var pcSprite in pcSpriteList ) {
			string szName = pcSprite.name;
			if( szName != null )
			{
				if (s_spriteNameMap == null)
				{
					var dictionary = new System.Collections.Generic.Dictionary<string, int>(3);
					dictionary.Add("Sprite_PlaneImg", 0);
					dictionary.Add("Sprite_Background", 1);
					dictionary.Add("Sprite_Rank_S", 2);
					s_spriteNameMap = dictionary;
				}
				int num;
				if (s_spriteNameMap.TryGetValue(szName, out num))
				{
					switch (num)
					{
					case 0:
						m_pcPlaneImage = pcSprite;
						break;
					case 1:
						m_pcBackground = pcSprite;
						break;
					case 2:
						m_sprRankIcon = pcSprite;
						break;
					}
				}
			}
		}
		
		UITexture[] pcTextureList = GetComponentsInChildren<UITexture>();
		foreach( var pcTexture in pcTextureList ) {
			string szName = pcTexture.name;
			if( szName != null )
			{
				if (s_textureNameMap == null)
				{
					var dictionary = new System.Collections.Generic.Dictionary<string, int>(1);
					dictionary.Add("Texture_KakaoImg", 0);
					s_textureNameMap = dictionary;
				}
				int num;
				if (s_textureNameMap.TryGetValue(szName, out num))
				{
					switch (num)
					{
					case 0:
						m_pcKakaoImage = pcTexture;
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// The image helper gets a tick every frame; ChangeInfo below hands it the texture to work on.
	/// </summary>
	void Update () {
		m_pcKakaoImg.Update();
	}
	
	public void ChangeInfo(UserScoreInfo info)
	{
		// Kept so ShowUserInfo can later pass the same entry to the popup.
		m_pcScoreInfo = info;
		
		// The rank text comes from the friend's stored last-week rank, not from the row's position
		// in the list.
		m_lbIndex.text = RankTextUtil.ConvertRankText(info.friend.lastweekRank);
		m_lbUserName.text = info.friend.m_Name;
		m_lbScore.text = ScoreTextUtil.ScoreToText(info.score.LastRecentScore);
		ChangeRankIconInfo(info);
		PlaneImageUtil.ChangeImage(m_pcPlaneImage, info.score.LastWeekHighScoreFlightID);
		m_pcKakaoImg.ChangeInfo(m_pcKakaoImage,m_pcScoreInfo);
		
		// m_szColorPlayer and m_szColorNormal hold sprite names set in the inspector, not colour
		// values.
		if( true == m_pcScoreInfo.IsPlayer() ) {
			m_pcBackground.spriteName = m_szColorPlayer;
		}
		else {
			m_pcBackground.spriteName = m_szColorNormal;
		}
	}
	
	/// <summary>
	/// Creates the popup under the CommonPanel-tagged object and hands it the stored entry by
	/// SendMessage; before any ChangeInfo call the value sent is null, and nothing happens without
	/// a prefab or panel.
	/// </summary>
	void ShowUserInfo()
	{
		if( null != m_objUserInfoPrefab ) {			
			UnityEngine.GameObject pcPanel = (UnityEngine.GameObject)UnityEngine.GameObject.FindWithTag("CommonPanel");
			if( null != pcPanel ) {
				UnityEngine.GameObject pcUserInfo = NGUITools.AddChild( pcPanel, m_objUserInfoPrefab);
				pcUserInfo.SendMessage("ChangeUserScoreInfo", m_pcScoreInfo);
			}
		}
	}
	void OnEventClick(UnityEngine.GameObject eventOwner) {
		string szObjectName = eventOwner.name;
		if( szObjectName != null )
		{

			// Built once and shared by all rows; clicks from other objects fall through untouched.
			if (s_clickNameMap == null)
			{
				var dictionary = new System.Collections.Generic.Dictionary<string, int>(1);
				dictionary.Add("Sprite_KakaoBG", 0);
				s_clickNameMap = dictionary;
			}
			int num;
			if (s_clickNameMap.TryGetValue(szObjectName, out num))
			{
				switch (num)
				{
				case 0:
					ShowUserInfo();
					break;
				}
			}
		}	
	}
	
	//================================================
	// 랭크 뱃지에 대한 처리
	//================================================
	void ChangeRankIconInfo ( UserScoreInfo info )
	{
		m_sprRankIcon.spriteName = info.friend.LastRankScoreIconRes;		
	}
}
