/*
 * Weekly rank reward popup. Start briefly activates all children so GetComponentsInChildren, which
 * skips inactive objects by default, can find the labels and the icon by name. It then hides the
 * children again and calls ChangeInfo. ChangeInfo looks up the rank for the player's last recent
 * score and shows either the reward amount with a gold or crystal icon or a not-ready text,
 * depending on IsGradeReward.
 */
using UnityEngine;
using System.Collections.Generic; // • Dictionary 사용을 위해
using System.Xml; // XML 파서 사용을 위해

public class WeekRankRewardPopup : MonoBehaviour
{
	private UILabel Keep;
	private UILabel Grade;
	private UILabel Item;
	private UILabel ItemFail;
	private UISprite ItemIco;
	
	public GameObject DlgRoot = null;
	
	void Start ()
	{
		AllActive(true);		
	
		UILabel[] labels = GetComponentsInChildren<UILabel>();
		foreach(UILabel label in labels)
		{
			switch(label.name)
			{
				case "RewardItem": 
					Keep = label;
					break;
				case "RewardItemInfo":
					Grade = label;
					break;
				case "Title":
					Item = label;
					break;
				case "RewardItemFail":
					ItemFail = label;
					break;
			}
		}
		
		UISprite[] sprites = GetComponentsInChildren<UISprite>();
		foreach(UISprite sprite in sprites)
		{
			switch(sprite.name)
			{
				case "ItemIco":
				ItemIco = sprite;
				break;
			}
		}
		
		AllActive(false);
		ChangeInfo();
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
	
	public void ChangeInfo()
	{
		QDataPlayerRank rank = GetDataPlayerRank((int)Global.Player.LastRecentScore);
		// If no rank matches, every label keeps its previous text.
		if(rank == null)
			return;
		
		SetLabel(Item, eUIText.LEVELUP_REWARD_NAME); // 건물
		SetLabel(Grade, eUIText.LEVELUP_REWARD_GIFT);// 보상 수령하기
		
		if(!Global.Player.IsGradeReward)
		{
			ItemIco.gameObject.active = false;
			Keep.gameObject.active = false;
			
			SetLabel(ItemFail, eUIText.LEVELUP_REWARD_NOT_READY);
		}
		else
		{
			eUIText str = eUIText.LEVELUP_REWARD_GOLD;
			string sprName = "SHOP_POP_ICO_GOLD4";
			int count = rank.Keep_Core;
			
			// Gold is the default, and only a crystal KeepReward_Type switches the text, amount
			// and icon. This popup checks KeepReward_Type, whereas the level-up popup checks
			// InstantReward_Type.
			if(rank.KeepReward_Type == (int)GIFTBOX_REWARDTYPE.Crystal)
			{
				str = eUIText.LEVELUP_REWARD_CRYSTAL;
				count = rank.Keep_Crystal;
				sprName = "NON_EFFECT_CRYSTAL";
			}
			
			ItemIco.spriteName = sprName;
			SetLabel(Keep, str, count);
			ItemFail.gameObject.active = false;
		}
	}
	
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
	
	public QDataPlayerRank GetDataPlayerRank(int LastRecentScore)
	{
		DataTableType rank = GaldeVioDataMgr.Get.GetDataTable(GAME_DATA_TYPE.ePlayerRank);
					
		// Rows are checked in table order. A row is returned when MinScore <= score < MaxScore, or
		// whenever score > MinScore. For example, a score of 150 with a first row of 0 to 100
		// returns that first row. An empty table, or one where every MinScore is above the score,
		// returns null.
		foreach(QDataPlayerRank data in rank.Values)
		{
			if(LastRecentScore >= data.MinScore)
			{
				if(LastRecentScore < data.MaxScore)
					return data;
			}

			if(LastRecentScore > data.MinScore)
				return data;
		}
		
		return null;		
	}
	
	/// <summary>
	/// Reached by SendMessage from WeekRankRewardEventHandler, which can call private methods.
	/// </summary>
	private void OnGradeReward()
	{
		AllActive(false);
	}
}
