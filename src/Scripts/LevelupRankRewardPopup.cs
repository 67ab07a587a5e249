/*
 * Fills and closes the popup shown when the player's rank changes. ChangeInfo binds child labels
 * and sprites by object name, sets their texts from the UI text table with the rank name or reward
 * amount inserted, and picks a gold or crystal reward icon from the rank data. OnConfirmation is
 * reached through LevelupRankRewardPopupEventHandler. It clears the player's grade-change flag,
 * hides the children and destroys the popup.
 */
using UnityEngine;
using System.Collections.Generic; // • Dictionary 사용을 위해
using System.Xml; // XML 파서 사용을 위해

public class LevelupRankRewardPopup : MonoBehaviour
{
	private UILabel Keep;
	private UILabel HallGrade;
	private UILabel Item;
	private UILabel RewardItem;
	private UILabel RankName;
	private UISprite RankIco;
	private UISprite RewardIco;
		
	void Start () {
	
	}
	
	public void ChangeInfo(QDataPlayerRank rank ) 
	{
		// The bindings go by object name: Keep holds the label named RewardItem, and RewardItem
		// holds the one named RewardTitle. A child that is not found leaves its field unchanged.
		UILabel[] labels = GetComponentsInChildren<UILabel>();
		
		
		foreach(UILabel label in labels)
		{
			switch(label.name)
			{
				case "RewardItem": 
					Keep = label;
					break;
				case "RewardItemCondition":
					HallGrade = label;
					break;
				case "RewardItemInfo":
					Item = label;
					break;
				case "RewardTitle":
					RewardItem = label;
					break;
				case "Title":
					RankName = label;
					break;
			}
		}
		
		
		UISprite[] sprites = GetComponentsInChildren<UISprite>();
		foreach(UISprite sprite in sprites)
		{
			switch(sprite.name)
			{
				case "RankIco":
				RankIco = sprite;
				break;
				
				case "RewardIco":
				RewardIco = sprite;
				break;
			}
		}
		
		SetLabel(RankName, eUIText.LEVELUP_REWARD_TITLE, rank.RankName);
		SetLabel(RewardItem, eUIText.LEVELUP_REWARD_TEXT);
		SetLabel(HallGrade, eUIText.LEVELUP_REWARD_CULT);
		SetLabel(Item, eUIText.LEVELUP_REWARD_GIFT);
		
		// Gold is the default. Only a crystal InstantReward_Type switches the amount, text and
		// icon; for example, a crystal type with Keep_Crystal 50 puts 50 into the crystal text.
		int count = rank.Keep_Core;
		eUIText str = eUIText.LEVELUP_REWARD_GOLD;
		string sprName = "SHOP_POP_ICO_GOLD2";
		
		if(rank.InstantReward_Type == (int)GIFTBOX_REWARDTYPE.Crystal)
		{
			count = rank.Keep_Crystal;
			str = eUIText.LEVELUP_REWARD_CRYSTAL;
			sprName = "NON_EFFECT_CRYSTAL";
		}
		
		SetLabel(Keep, str, count);
		RewardIco.spriteName = sprName;
		RankIco.spriteName = rank.Icon_Resource;
	}
				
	void Update () {
	
	}

	public void AllActive(bool isActive)
	{
		for(int i = 0; i < transform.childCount; i++)
		{
			Transform trans = transform.GetChild(i);
		
			NGUITools.SetActive(trans.gameObject, isActive);
		}
	}

	public void OnConfirmation()
	{
		Global.Player.IsGradeChange = false;
		
		AllActive(false);
		
		NGUITools.Destroy(gameObject);
	}
	
	/// <summary>
	/// A count of zero or more is inserted as the first format argument, while the default of -1
	/// shows the text unchanged. If the text entry is missing, the label is left as it is.
	/// </summary>
	public void SetLabel(UILabel label, eUIText uitext, int count = -1)
	{
		QDataUIText data = GaldeVioDataMgr.Get.FindUIText(uitext);
		if(data == null)
			return;
			
		if(count >= 0)
		{
			string countText = string.Format(data.Context, count);
			label.text = countText;
		}
		else
		{
			label.text = data.Context;
		}
	}
	
	/// <summary>
	/// The rank name is always inserted as the first format argument; a missing text entry leaves
	/// the label untouched.
	/// </summary>
	public void SetLabel(UILabel label, eUIText uitext, string rankName)
	{
		QDataUIText data = GaldeVioDataMgr.Get.FindUIText(uitext);
		if(data == null)
			return;
			
		string countText = string.Format(data.Context, rankName);
		label.text = countText;
	}

	
}
