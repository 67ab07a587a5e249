/*
 * One day slot in the attendance grid. Setting Day picks the card type (crystal for day 7, gold
 * otherwise), finds the day label, description label and icon children, and shows both labels with
 * the day number and the closed icon. Open then swaps in the open icon and hides both labels. Day
 * must be set before Open, because Open uses the children that init looks up.
 */
using UnityEngine;
using System.Collections.Generic;	// Dictonary를 위하여
using System.Xml;					// XML 파서를 위하여

public class MiniCard : MonoBehaviour
{
	private CardAnimation.CARD_TYPE		m_eCardType;		// 보상 종류
	private UISprite					m_cIcon;			// 아이콘
	private UILabel						m_cDayLabel;		// 날짜
	private UILabel						m_cDescLabel;		// 보상 종류 text
	private string						m_strOpenIcon;		// 받음
	private string						m_strCloseIcon;		// 아직 안 받음
	private int							m_nDay = 0;			// 몇째날

	public int Day
	{
		get
		{
			return m_nDay;
		}
		set
		{
			m_nDay			= value;
			m_eCardType	= (m_nDay == 7) ? CardAnimation.CARD_TYPE.CRYSTAL : CardAnimation.CARD_TYPE.GOLD;
			
			this.init();
		}
	}
		
	// Use this for initialization
	private void init ()
	{
		switch (m_eCardType)
		{
			case CardAnimation.CARD_TYPE.GOLD:
				m_strOpenIcon	= "EVENT_ICO_GOLDCARD";
				// Each type uses the same sprite name for open and closed, so opening visibly
				// changes only the labels.
				m_strCloseIcon	= "EVENT_ICO_GOLDCARD";
				break;
			case CardAnimation.CARD_TYPE.CRYSTAL:
				m_strOpenIcon	= "EVENT_ICO_CRYSTALCARD";
				m_strCloseIcon	= "EVENT_ICO_CRYSTALCARD";
				break;
		}
		
		this.m_cDayLabel	= this.gameObject.transform.FindChild("Label_Day").GetComponent<UILabel>();
		this.m_cDescLabel	= this.gameObject.transform.FindChild("Label").GetComponent<UILabel>();
		this.m_cIcon		= this.gameObject.transform.FindChild("Sprite_MiniCard").GetComponent<UISprite>();
		
		NGUITools.SetActive(this.m_cDayLabel.gameObject, true);
		NGUITools.SetActive(this.m_cDescLabel.gameObject, true);
		
		this.m_cDayLabel.text	= this.m_nDay.ToString();
		this.m_cIcon.spriteName	= this.m_strCloseIcon;
	}
	
	public void Open()
	{
		this.m_cIcon.spriteName = this.m_strOpenIcon;
		
		NGUITools.SetActive(this.m_cDayLabel.gameObject, false);
		NGUITools.SetActive(this.m_cDescLabel.gameObject, false);
	}
}
