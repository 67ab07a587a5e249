/*
 * Represents one selectable hell-stage level entry. Start sets its captions and caches the
 * UISlicedSprite on Sprite, which SetIconSprite needs to change the icon. SetSelect keeps one
 * selected entry per parent: selecting this entry deselects its sibling entries. Each real state
 * change tweens the scale to 1.1 when selected or 1 when not, over 0.1 seconds.
 */
using UnityEngine;

public class HellStageLevelInfo : MonoBehaviour {

	public GameObject Sprite;
	public UILabel labLevelTitle;
	public UILabel labLevelRate;
	public UILabel labLevelPrice;
	public UILabel labLevelRateTitle;
	public UILabel labLevelPriceTitle;
	public UILabel mStageLevelText;

	private UISlicedSprite m_spIconSprite;
	private int iHellStageLevel;
	private bool bIsSelect;

	public int	m_iHellStageLevel {
		get { return iHellStageLevel; }
		set { iHellStageLevel = value; }
	}

	public bool IsSelect {
		get { return bIsSelect; }
		set { bIsSelect = value; }
	}

	// Use this for initialization
	void Start () 
	{
		Init();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	private void Init()
	{
		labLevelTitle.text = GaldeVioDataMgr.Get.FindUIText(347).Context;
		labLevelPriceTitle.text = GaldeVioDataMgr.Get.FindUIText(474).Context;
		labLevelRateTitle.text = GaldeVioDataMgr.Get.FindUIText(475).Context;

		if ( Sprite != null )
		{
			m_spIconSprite = Sprite.GetComponent<UISlicedSprite>();
		}
	}

	public void SetIconSprite( string SpriteName )
	{
		if ( m_spIconSprite != null )
		{
			m_spIconSprite.spriteName = SpriteName;
		}
	}

	/// <summary>
	/// Recursion ends because siblings get false, which never walks the list. Passing the current
	/// state skips the tween but still reassigns IsSelect.
	/// </summary>
	public void SetSelect( bool Set )
	{
		// 선택상태 변경
		if (IsSelect != Set)
		{
			// 만약 부모가 있다면 부모로부터 인덱스를 검색한다.
			GameObject parent = transform.parent.gameObject;
			// 같은 부모의 ButtonListItem 를 변경한다.
			if (parent != null)
			{
				if (Set == true)
				{
					//같은 목록의 항목들을 검색
					HellStageLevelInfo[] buttons = parent.GetComponentsInChildren<HellStageLevelInfo>(true);

					//목록에 해당하는 항목들을 Set;
					int buttonsNum = buttons.Length;
					for (int i = 0; i < buttonsNum; ++i)
					{
						HellStageLevelInfo button = buttons[i];
						if (button != this)
						{
							// GetComponentsInChildren(true) also returns inactive and deeper
							// descendants, so this check keeps only entries that are direct
							// children of the same parent.
							if (button.transform.parent.gameObject == parent)
							{
								button.SetSelect(false);
							}
						}
					}
				}
			}

			//객체를 조정한다.
			float basicScale = Set == false ? 1 : 1.1f;
			// The two-argument constructor leaves z at 0.
			Vector3 basicVector = new Vector3(basicScale, basicScale);
			TweenScale.Begin (gameObject, 0.1f, basicVector);
		}

		//상태를 변경
		IsSelect = Set;
	}
}
