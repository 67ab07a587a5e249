/*
 * Shows the reward result of an event in a popup. Awake finds the child labels and the reward
 * sprite by object name and keeps them in fields. ChangeInfo then fills the title, description,
 * button text and reward icon from an EventPopupInfo, so it must run after Awake. OnConfirmation
 * removes the popup.
 */
using UnityEngine;

public class CommonEventInfoResultPopup : MonoBehaviour
{
	//----------------------------------------------------------------

	UILabel _TitleLabel;
	UILabel _RewardItemLabel;
	UILabel _EventInfoLabel;
	UILabel _ConfirmationButtonLabel;

	UISprite _RewardItemImg;

	//----------------------------------------------------------------
	
	void Awake()
	{
		//라벨 컨트롤 할당.
		UILabel[] aLabelCtrl = gameObject.GetComponentsInChildren<UILabel>();
		
		//라벨 컨트롤. 메세지 설셋
		foreach(UILabel pLabel in aLabelCtrl)
		{
			// Children whose names match no case are ignored; if two share a name, the last one
			// found wins.
			switch (pLabel.name)
			{
			case "TitleLabel"				: _TitleLabel = pLabel; break;
			case "RewardItemLabel"			: _RewardItemLabel = pLabel; break;
			case "EventInfoLabel"			: _EventInfoLabel = pLabel; break;
			case "ConfirmationButtonLabel"	: _ConfirmationButtonLabel = pLabel; break;
			}
		}
		
		//-------------------------------------------------------------------------------------
		
		UISprite[] aSeleteSprites = gameObject.GetComponentsInChildren<UISprite>();
		
		foreach(UISprite pSprite in aSeleteSprites)
		{
			switch (pSprite.name)
			{
			case "RewardItemImg"		: _RewardItemImg = pSprite; break;
			}
		}
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void ChangeInfo(EventPopupInfo event_popup_info)
	{
		_TitleLabel.text = event_popup_info.EventTitle;
		_EventInfoLabel.text = event_popup_info.EventContent1;

		QDataUIText pDataUiText = Global.GameData.FindUIText(eUIText.Event_ConfirmationButtonLabel);
		// If no UI text is found, the button label keeps its current text.
		if (null != pDataUiText)
		{
			_ConfirmationButtonLabel.text = pDataUiText.Context;
		}

		//---------------------------------------------------------------------------------------------------------------
		// 보상 정보 셋팅.

		if (event_popup_info.RewardType == 3) //플래닛 잠금해제.
		{
			// For reward type 3, the reward-type row is looked up by RewardValue, and its Script
			// text is formatted with RewardCount.
			QDataEventRewardTYpe pEventRewardType = GaldeVioDataMgr.Get.FindEventRewardTYpe(event_popup_info.RewardValue);
			SetResource(pEventRewardType.AtlasName, pEventRewardType.ResourceName, string.Format(pEventRewardType.Script, event_popup_info.RewardCount));
		}
		else
		{
			// For other types, the row is looked up by RewardType itself, and its Context text is
			// formatted with RewardValue.
			QDataEventRewardTYpe pEventRewardType = GaldeVioDataMgr.Get.FindEventRewardTYpe(event_popup_info.RewardType);
			SetResource(pEventRewardType.AtlasName, pEventRewardType.ResourceName, string.Format(pEventRewardType.Context, event_popup_info.RewardValue));
		}
	}

	private void SetResource(string atlas_name, string res_name, string reward_item_text)
	{
		UIAtlas pAtlas = (UIAtlas)Resources.Load(atlas_name, typeof(UIAtlas));
		// If the atlas fails to load, the sprite keeps its old atlas, but the sprite name is still
		// changed.
		if (null != pAtlas) _RewardItemImg.atlas = pAtlas;
		_RewardItemImg.spriteName = res_name;

		_RewardItemLabel.text = reward_item_text;
	}
	
	void OnConfirmation()
	{
		// Destroys the whole popup object, so it is not reused after confirmation.
		NGUITools.Destroy(gameObject);
	}
}
