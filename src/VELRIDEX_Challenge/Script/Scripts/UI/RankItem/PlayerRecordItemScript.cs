/*
 * Shows one record row as a name plus one of three things: a text value, a plane image, or a rank
 * image with a rank label. Each ChangeInfo overload sets two mode flags and the content, then
 * Refresh shows only the widgets for that mode. The flags persist, so Refresh can be called again
 * on its own.
 */
using UnityEngine;

public class PlayerRecordItemScript : MonoBehaviour
{	
	private UILabel			m_name;
	private UILabel			m_value;
	private UILabel			m_rank;
	private UISprite		m_planeImg;
	private UISprite		m_rankImg;
	
	private bool			m_typePlaneImg = true;
	private bool			m_typeRankImg = true;
	
	void Awake()
	{
		// 컴포넌트 캐싱.
		UILabel[] uiLabel = GetComponentsInChildren<UILabel>();
		UISprite[] uiSprite = GetComponentsInChildren<UISprite>();
		
		// UILabel.
		foreach (UILabel uiLabelEntry in uiLabel) {
			switch(uiLabelEntry.name)
			{
			case "Label_Name": m_name = uiLabelEntry; break;
			case "Label_Value": m_value = uiLabelEntry; break;
			case "Label_Rank": m_rank = uiLabelEntry; break;
			}
		}
		
		// UISprite.
		foreach(UISprite spriteEntry in uiSprite)
		{
			switch(spriteEntry.name)
			{
			case "Sprite_PlaneImg": m_planeImg = spriteEntry; break;
			case "Sprite_RankImg": m_rankImg = spriteEntry; break;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	// 이름 / value 정보 변경.
	public void ChangeInfo(string strName, string strValue)
	{
		// Text-value mode: with m_typePlaneImg true, Refresh shows the value label and hides both
		// images and the rank label.
		m_typePlaneImg = true;
		m_typeRankImg = false;
		
		m_name.text = strName;
		m_value.text = strValue;
		
		Refresh();
	}
	
	// 이름 / 기체 이미지 정보 변경.
	public void ChangeInfo(string strName, int flightID)
	{
		// With both flags false, Refresh takes its last branch, which shows only the plane image.
		m_typePlaneImg = false;
		m_typeRankImg = false;
		
		m_name.text = strName;
		PlaneImageUtil.ChangeImage(m_planeImg, flightID);
		
		Refresh();
	}
	
	// 이름 / 랭크 이미지 정보 변경.
	public void ChangeInfo(string strName, int nHighScore, bool bRank)
	{		
		m_typePlaneImg = false;
		m_typeRankImg = true;
		
		m_name.text = strName;
		
		PlaneImageUtil.ChangeImage(m_rankImg, m_rank, nHighScore);
		
		Refresh();
	}
	
	public void Refresh()
	{
		// m_typePlaneImg is tested first, so if both flags were true the value layout would be
		// shown.
		if(m_typePlaneImg)
		{
			m_planeImg.gameObject.active = false;
			m_value.gameObject.active = true;
			
			m_rankImg.gameObject.active = false;
			m_rank.gameObject.active = false;
		}
		else if(m_typeRankImg)
		{
			m_rankImg.gameObject.active = true;
			m_rank.gameObject.active = true;
			
			m_planeImg.gameObject.active = false;
			m_value.gameObject.active = false;
		}
		else
		{
			m_planeImg.gameObject.active = true;
			
			m_value.gameObject.active = false;
			m_rankImg.gameObject.active = false;
			m_rank.gameObject.active = false;
		}
	}
}
