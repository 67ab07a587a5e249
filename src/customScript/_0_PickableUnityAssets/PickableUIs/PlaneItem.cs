/// <summary>
/// Plain data holder for one hangar list entry: index, item ID, centre and selection flags, and a
/// hangar plane type, each exposed through a pass-through property with no validation.
/// </summary>
public class PlaneItem {

	int m_index;		// 아이템의 ID int
	int m_itemID;		// DB로부터 얻어올 아이템 ID
	bool m_isCenter;	// 중앙에 위치 하고있는 아이템인지
	bool m_isSelected;
	HangarUIManager.UI_PLANETYPE m_planeType;

	public PlaneItem () {}

	public int _Index
	{
		get{ return m_index; }
		set{ m_index = value; }
	}

	public int _ItemID
	{
		get{ return m_itemID; }
		set{ m_itemID = value; }
	}
	
	public bool _IsCenter
	{
		get{ return m_isCenter; }
		set{ m_isCenter = value; }
	}

	public bool _IsSelected
	{
		get { return m_isSelected; }
		set { m_isSelected = value; }
	}

	public HangarUIManager.UI_PLANETYPE _PlaneType
	{
		get{ return m_planeType; }
		set{ m_planeType = value; }
	}
}
