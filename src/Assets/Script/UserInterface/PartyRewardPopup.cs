/*
 * Builds the win-count reward help popup. Start switches on every direct child so the child
 * searches can find them, binds the title, description and crystal sprite by name, looks up ten
 * row objects named PartyRewardInfo01 to PartyRewardInfo10, and fills each row from the win-count
 * gift table using text formats from the UI text data; it then hides all children again. Other
 * code, such as the close button, shows or hides the popup through AllActive.
 */
using UnityEngine;

public class PartyRewardPopup : MonoBehaviour {
	/// <summary>
	/// Slot step-1 holds the row object for that step, so slots 0 to 9 line up with the row counter
	/// used when filling from the table.
	/// </summary>
	UnityEngine.GameObject[] m_rewardWinCountInfo = new UnityEngine.GameObject[MAX_WIN_COUNT_STEP];
	const int MAX_WIN_COUNT_STEP    = 10;
	
	UILabel m_titleLabel;
	UILabel m_descriptionLabel;

	UISprite m_crystalSprite;

	static System.Collections.Generic.Dictionary<string,int> s_spriteNameMap;

	static System.Collections.Generic.Dictionary<string,int> s_labelNameMap;

	void Awake() {
	}
	
	// Use this for initialization
	void Start () {
		// GetComponentsInChildren without includeInactive skips inactive objects, so the children
		// are switched on before the lookups and switched off at the end.
		AllActive( true );

		UISprite[] spriteList = GetComponentsInChildren<UISprite>();
		foreach( var item in spriteList ) {
			string szName = item.name;
			if( szName != null )
			{
				if (s_spriteNameMap == null)
				{
					var dictionary = new System.Collections.Generic.Dictionary<string, int>(1);
					dictionary.Add("Sprite_Crystal", 0);
					s_spriteNameMap = dictionary;
				}
				int num;
				if (s_spriteNameMap.TryGetValue(szName, out num))
				{
					switch (num)
					{
					case 0:
						m_crystalSprite = item;
						break;
					}
				}
			}
		}
		UILabel[] labelList = GetComponentsInChildren<UILabel>();
		foreach( var item in labelList ) {
			string szName = item.name;
			if( szName != null )
			{
				if (s_labelNameMap == null)
				{
					var dictionary = new System.Collections.Generic.Dictionary<string, int>(2);
					dictionary.Add("Label_Title", 0);
					dictionary.Add("Label_RewardText", 1);
					s_labelNameMap = dictionary;
				}
				int num;
				if (s_labelNameMap.TryGetValue(szName, out num))
				{
					switch (num)
					{
					case 0:
						m_titleLabel = item;
						break;
					case 1:
						m_descriptionLabel = item;
						break;
					}
				}
			}
		}
		
		for( int step = 1; step <= MAX_WIN_COUNT_STEP; ++step )
		{
			string wincountInfo;
			// Only step 10 takes the two-digit name; steps 1 to 9 get a leading zero, e.g. step 3
			// gives PartyRewardInfo03.
			if( step >= MAX_WIN_COUNT_STEP )
			{
				wincountInfo = string.Format("PartyRewardInfo{0}",step);
			}
			else
			{
				wincountInfo = string.Format("PartyRewardInfo0{0}",step);
			}
			
			// Find checks direct children only, so a row nested deeper leaves its slot null and
			// its labels are skipped.
			m_rewardWinCountInfo[step-1] = this.Find(wincountInfo) as UnityEngine.GameObject;
		}
		
		QDataUIText FindString = GaldeVioDataMgr.Get.FindUIText( eUIText.eUIText_PartyRewardHelp );
		if( FindString != null )
		{
			if( m_titleLabel != null )
			{
				m_titleLabel.text = FindString.Context;
			}
		}

		FindString = GaldeVioDataMgr.Get.FindUIText( eUIText.eUIText_PartyRewardHelpDescription );
		if( FindString != null )
		{
			if( m_descriptionLabel != null )
			{
				m_descriptionLabel.text = FindString.Context;
			}		
		}
		
		// A format left empty because its text entry was not found makes the matching label write
		// below be skipped.
		string formatLabelWinCount 	= string.Empty;
		string formatLabelGold		= string.Empty;
		string formatLabelCrystal	= string.Empty;
		
		FindString = GaldeVioDataMgr.Get.FindUIText( eUIText.eUIText_PartyRewardHelp_WinCount );
		if( FindString != null ) {
			formatLabelWinCount = FindString.Context;
		}

		FindString = GaldeVioDataMgr.Get.FindUIText( eUIText.eUIText_PartyRewardHelp_WinCount_Gold );
		if( FindString != null ) {
			formatLabelGold = FindString.Context;
		}

		FindString = GaldeVioDataMgr.Get.FindUIText( eUIText.eUIText_PartyRewardHelp_WinCount_Crystal );
		if( FindString != null ) {
			formatLabelCrystal = FindString.Context;
		}
				
		DataTableType table = GaldeVioDataMgr.Get.GetDataTable( GAME_DATA_TYPE.eWinCountGift );
		
		int count = 0;
		
		int maxTabelCount = MAX_WIN_COUNT_STEP;
		// At most MAX_WIN_COUNT_STEP rows are filled, in the order the table yields its values;
		// further entries are ignored and a shorter table leaves later rows with their prefab
		// text.
		foreach (QDataWinCountGift item in table.Values) {
			if( maxTabelCount <= count ) {
				break;
			}
			if( !string.IsNullOrEmpty(formatLabelWinCount) ) {
				UILabel label = this.FindLabelWinCount(count);
				if( null != label ) {
					label.text = string.Format(formatLabelWinCount, item.WinCount);
				}
			}
			if( !string.IsNullOrEmpty(formatLabelGold) && item.CoreReward>0  ) { 
				UILabel label = this.FindLabelWinCountGold(count);
				if( null != label ) {
					label.text = string.Format(formatLabelGold, Global.Util.AddComaString(item.CoreReward));
				}
				if( null != m_crystalSprite ) {
					m_crystalSprite.alpha = 0;
				}
			}
			// Crystal text goes into the same Label_WinCount_Gold label as gold, so a row with
			// both rewards ends up showing the crystal text. The one crystal sprite's alpha is set
			// by every rewarding row, so the last such row decides whether it shows.
			if( !string.IsNullOrEmpty(formatLabelCrystal) && item.CrystalReward>0) {
				UILabel label = this.FindLabelWinCountGold(count);
				if( null != label ) {
					label.text = string.Format(formatLabelCrystal, item.CrystalReward);
				}
				if( null != m_crystalSprite ) {
					m_crystalSprite.alpha = 1;
				}
			}
			count++;
		}
		
		AllActive( false );
	}
	
	/// <summary>
	/// Toggles only direct children, leaving this object itself active.
	/// </summary>
	public void AllActive(bool isActive) {
		for (int i = 0; i < transform.childCount; ++i) {
			Transform child = transform.GetChild (i);
			NGUITools.SetActive(child.gameObject, isActive);
		}
	}
	
	GameObject Find(string name) {
		for (int i = 0; i < transform.childCount; ++i) {
			Transform child = transform.GetChild (i);
			if (string.Compare(name, child.name) == 0) {
				return child.gameObject;
			}
		}
		return null;
	}
	
	UILabel FindLabelWinCount( int count )
	{
		if( null == m_rewardWinCountInfo[count] ) {
			return null;
		}
		Transform objFindChild = m_rewardWinCountInfo[count].transform.FindChild("Label_WinCount");
		if( null == objFindChild ) {
			return null;
		}
		UILabel findChild = objFindChild.GetComponent<UILabel>();
		if( null == findChild ) {
			return null;
		}
		return findChild;
	}
	
	UILabel FindLabelWinCountGold( int count )
	{
		if( null == m_rewardWinCountInfo[count] ) {
			return null;
		}
		Transform objFindChild = m_rewardWinCountInfo[count].transform.FindChild("Label_WinCount_Gold");
		if( null == objFindChild ) {
			return null;
		}
		UILabel findChild = objFindChild.GetComponent<UILabel>();
		if( null == findChild ) {
			return null;
		}
		return findChild;
	}	
}
