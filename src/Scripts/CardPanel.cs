/*
 * Holds the visuals of the reward card. Reset turns the panel and its title, description and icon
 * to 180 degrees about Y and hides the front contents. CardAnimation later rotates the panel
 * through 90 to 180 degrees and calls ActiveOpenCard(true) at the midpoint. SetCard picks the
 * background sprites and description colour by card type. SetOpenData fills the title, description
 * and icon from the gift box table.
 */
using UnityEngine;
using System.Collections.Generic; // Dictonary를 위하여
using System.Xml; // XML 파서를 위하여

public class CardPanel : MonoBehaviour
{
	public UISprite openBackground;
	public UISprite openIcon;
	public UISprite backBackground;
	public UILabel title;
	public UILabel description;
	public float changeColorInterval = 0.4f;
	
	// Use this for initialization
	void Start ()
	{
		this.Reset();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	// 기본 상태로 돌린다.
	public void Reset()
	{
		// Undoes the rotation applied by CardAnimation's flip, so a reused card starts again from
		// the same angle.
		this.gameObject.transform.localRotation			= Quaternion.Euler(new Vector3(0, 180, 0));
		title.gameObject.transform.localRotation		= Quaternion.Euler(new Vector3(0, 180, 0));
		description.gameObject.transform.localRotation	= Quaternion.Euler(new Vector3(0, 180, 0));
		openIcon.gameObject.transform.localRotation		= Quaternion.Euler(new Vector3(0, 180, 0));
		
		ActiveOpenCard(false);
	}
	
	public void ActiveOpenCard(bool isVisible)
	{
		openIcon.enabled		= isVisible;
		title.enabled			= isVisible;
		description.enabled		= isVisible;
		// openBackground is not toggled here, so it stays visible while the other parts are
		// hidden.
		backBackground.enabled = isVisible;
	}
	
	public void SetCard(CardAnimation.CARD_TYPE type)
	{
		switch (type)
		{
			case CardAnimation.CARD_TYPE.GOLD:
				openBackground.spriteName = "ATTENDEVENT_BLUECARD_BACK";
				backBackground.spriteName = "ATTENDEVENT_BLUECARD_FRONT";
				description.color = new Color32(40, 185, 240, 255);
				break;
			
			case CardAnimation.CARD_TYPE.CRYSTAL:
				openBackground.spriteName = "ATTENDEVENT_YOLLOWCARD_BACK";
				backBackground.spriteName = "ATTENDEVENT_YOLLOWCARD_FRONT";
				description.color = new Color32(130, 35, 10, 255);
				break;
			
			case CardAnimation.CARD_TYPE.FRIEND:
				openBackground.spriteName = "ATTENDEVENT_CRYSTALCARD_BACK";
				backBackground.spriteName = "ATTENDEVENT_CRYSTALCARD_FRONT";
				description.color = new Color32(255, 255, 255, 255);
				break;
			
			case CardAnimation.CARD_TYPE.JOIN:
				openBackground.spriteName = "ATTENDEVENT_JOINCARD_BACK";
				backBackground.spriteName = "ATTENDEVENT_JOINCARD_FRONT";
				description.color = new Color32(255, 255, 255, 255);
				break;
		}
	}
	
	public void SetOpenData(int giftBoxIndex)
	{
		QDataGiftBox data = GaldeVioDataMgr.Get.FindGiftBox(giftBoxIndex);
		// An unknown gift index leaves the previous title, text and icon in place.
		if (null == data)
		{
			return;
		}
		
		this.title.text				= data.GiftName;
		this.description.text	= data.Script;

		this.openIcon.spriteName	= data.Icon_Resource;
	}
}
