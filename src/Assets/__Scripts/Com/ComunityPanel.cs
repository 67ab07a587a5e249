/*
 * Runs a lobby community panel with three tabs: invites, gifts and party invites. It finds its
 * child controls by name. When a checkbox is selected, the current tab type is set, and
 * VisibleControl shows the shared frame, switches on that tab's panel and buttons, rebuilds its
 * grid and shows an empty notice if the player has nothing for it. Activating the tab hides every
 * child and sends a message-list request. DelMsg, DelInvite, Reset and ResetPosition later edit
 * the built grid, and Update keeps the invite-count label in step with Global.Player.InviteCount
 * through InviteNum.
 */
using UnityEngine;
using System.Collections.Generic;

public class ComunityPanel : MonoBehaviour
{
	/// <summary>
	/// The values double as indexes into EmptyMsgList, so their order must match the order in which
	/// FindControl adds the empty labels.
	/// </summary>
	public enum CommunityItemType
	{
		Invite = 0,
		Gift,
		PartyInvite,
	}

	public GameObject BtnAllGetObj;
	public GameObject BtnSortObj;
	public GameObject CommonMsgBoxObj;
    /// <summary>
    /// The current tab starts on Gift and changes only when OnActivate reads a selected checkbox.
    /// </summary>
    private CommunityItemType type = CommunityItemType.Gift;

	private UILabel InfoLabel = null;
	private UILabel InviteNumLabel = null;
	private UILabel AllGetLabel = null;

	private GameObject InviteGridObj = null;
	private GameObject InviteObj = null;
    private GameObject PartyInviteGridObj = null;
    private GameObject PartyInviteObj = null;
    private GameObject GiftGridObj = null;
	private GameObject GiftObj = null;

	private GameObject TabObj = null;
	private GameObject EventPopupBgObj = null;

	private GameObject StringPanelObj = null;
	private GameObject GiftCountPanelObj = null;
	private GameObject InviteCountPanelObj = null;
	private GameObject BackGroundObj = null;
    private GameObject CommunityEventBoardObj = null;
    /// <summary>
    /// Holds the empty-notice labels, indexed by CommunityItemType value; GetEmpMsg reads them that
    /// way.
    /// </summary>
    private List<GameObject> EmptyMsgList;
    private GameObject EmptyImgObj = null;
    
    private bool bInit = false;
    private int _inviteNum = 0;
    /// <summary>
    /// The last invite count written to the label; Update compares it with
    /// Global.Player.InviteCount to decide when to redraw.
    /// </summary>
    public int InviteNum 
    { 
        get 
        {
            return _inviteNum;
        }
        set
		{
			// An equal value returns at once, so the label is reformatted only on a change; the
			// text uses Global.Player.InviteCount, not the assigned value.
			if(_inviteNum != value)
			{
				if(null != InviteNumLabel)
				{
					QDataUIText uitext = Global.GameData.FindUIText((eUIText)49);
					InviteNumLabel.text = string.Format(uitext.Context, Global.Player.InviteCount);
				}
			}
			else
				return;

			_inviteNum = value;
        }
    }
    /// <summary>
    /// Init runs before the control lookup; OnTabActive and OnActivate repeat both steps behind
    /// guards, so they work whichever runs first.
    /// </summary>
    void Start()
    {
        Init();
		FindControl ();
    }
	
	void FindControl()
	{
		GameObject obj = Global.Util.GetChild(gameObject, "Label_Info");
		InfoLabel = (UILabel)obj.GetComponent(typeof(UILabel));

		obj = Global.Util.GetChild(gameObject, "Label_InviteNum");
		InviteNumLabel = (UILabel)obj.GetComponent(typeof(UILabel));

		obj = Global.Util.GetChild(gameObject, "Label_AllGet");
		AllGetLabel = (UILabel)obj.GetComponent(typeof(UILabel));

		InviteGridObj = Global.Util.GetChild(gameObject, "InviteGrid");
		InviteObj = Global.Util.GetChild(gameObject, "InvitePanel");

        PartyInviteGridObj = Global.Util.GetChild(gameObject, "PartyInviteGrid");
        PartyInviteObj = Global.Util.GetChild(gameObject, "PartyInvitePanel");

        GiftGridObj = Global.Util.GetChild(gameObject, "GiftGrid");
        GiftObj = Global.Util.GetChild(gameObject, "GiftPanel");

		// Overwrites the inspector-assigned button references with the children found by name.
		BtnAllGetObj = Global.Util.GetChild(gameObject, "BtnAllGet");
		BtnSortObj = Global.Util.GetChild(gameObject, "CheckPartyInvite");
		TabObj = Global.Util.GetChild(gameObject, "TabPanel");
		EventPopupBgObj = Global.Util.GetChild(gameObject, "EventPopupBg"); 
		StringPanelObj = Global.Util.GetChild(gameObject, "StringPanel");
		GiftCountPanelObj = Global.Util.GetChild(gameObject, "GiftCountPanel");
		InviteCountPanelObj = Global.Util.GetChild(gameObject, "InviteCountPanel");
		BackGroundObj	= Global.Util.GetChild(gameObject, "BackGroundPanel");
		// This one is looked up in the lobby, not under this panel.
		CommonMsgBoxObj = Global.Util.GetChild_AtLobby("CommonMessageBox");
        CommunityEventBoardObj = Global.Util.GetChild(gameObject, "CommunityEventPopup");
        EmptyMsgList = new List<GameObject>();

        // Added in enum order: index 0 is Invite, 1 is Gift and 2 is PartyInvite.
        EmptyMsgList.Add(Global.Util.GetChild(gameObject, "Label_InviteEmpty")); 
        EmptyMsgList.Add(Global.Util.GetChild(gameObject, "Label_GiftEmpty")); 
        EmptyMsgList.Add(Global.Util.GetChild(gameObject, "Label_PartyInviteEmpty"));
		EmptyImgObj = Global.Util.GetChild (gameObject, "EmptyImg");
	}

	void OnTabActive()
	{
		if( !bInit )
		{
			Init();
		}
		
		if( null == InviteGridObj)
			FindControl ();
		
		// Hides every direct child until a later OnActivate and OnAwake switch the needed ones
		// back on.
		for(int i = 0 ; i < transform.GetChildCount() ; i++)
            NGUITools.SetActive(transform.GetChild(i).gameObject, false); 

		// Requests the player's message list using the access token, user id and platform player
		// key.
		REQ_LIST_MSG_V31 request = new REQ_LIST_MSG_V31();
		request.accesstoken = Global.Account.AccessToken;
		request.userid = Global.Player.UserID;	
		request.playerkey = Global.PlatformHandler.PlayerKey();
		QUseNetworkHelper.Get.SendListMsg(request);

        if (null != CommunityEventBoardObj)
        {
            // The event board shows unless the saved check date equals today's month and day; the
            // default 0/0 never matches a real date, so with nothing saved it shows.
            int month = DataSerializeMgr.GetInt("todayCheckMonth", 0);
            int day = DataSerializeMgr.GetInt("todayCheckDay", 0);
            if (month != System.DateTime.Now.Month || day != System.DateTime.Now.Day)
            {
                NGUITools.SetActive(CommunityEventBoardObj, true);
            }
            else
            {
                NGUITools.SetActive(CommunityEventBoardObj, false);
            }
        }
	}

	void OnControlAwake()
	{
		OnAwake();		
	}

	/// <summary>
	/// Asks the lobby top menu to switch to the community tab, whichever object was clicked.
	/// </summary>
	void OnEventClick(GameObject sendObj)
	{		
		GameObject obj = Global.Util.GetChild_AtLobby("CommonTopMenuPrefab");
		obj.SendMessage("OnTabChangeRequest", TopMenuEvent.TopMenuPanelType.MODE_COMMUNITY);
	}

	/// <summary>
	/// Runs once per instance, guarded by bInit.
	/// </summary>
	private void Init()
	{
        if (bInit)
            return;

		InviteNum = 0;
		bInit = true;
	}
	
	
	void Update()
	{
		if( null != InviteNumLabel)
		{
			// Redraws only when the shown count differs from the player's count; a missing UI text
			// returns before InviteNum is updated, so the check repeats next frame.
			if(InviteNum != Global.Player.InviteCount)
			{
				QDataUIText uitext = Global.GameData.FindUIText((eUIText)49);
				if(uitext == null)
					return;

				InviteNumLabel.text = string.Format(uitext.Context, Global.Player.InviteCount);
				InviteNum = Global.Player.InviteCount;
			}
		}
	}

	void CreateScrollList(CommunityItemType type)
	{
        // The empty check runs first and may hide the all-get and sort buttons before the grid is
        // built.
        ShowEmptyMsg(type);
        switch (type)
        {
		case CommunityItemType.Invite:
			CreateInviteList ();
				break;
		case CommunityItemType.Gift:
			CreateGiftList ();
				break;
        case CommunityItemType.PartyInvite:
                CreatePartyInviteList();
                break;
        }
    }

	private void CreateInviteList()
	{
		InviteGrid page = InviteGridObj.GetComponent<InviteGrid>();
		page.CreateInviteList(false);
	}

	private void CreateGiftList()
	{
		GiftGrid page = GiftGridObj.GetComponent<GiftGrid>();
		page.CreateGiftList();
	}

    private void CreatePartyInviteList()
    {
        PartyInviteGrid page = PartyInviteGridObj.GetComponent<PartyInviteGrid>();
        page.CreatePartyInviteList();
    }

    void HideEmptyInfo()
    {
        // Null entries, meaning children that were not found, are skipped.
        for (int i = 0; i < EmptyMsgList.Count; ++i)
        {
            GameObject obj = EmptyMsgList[i];
            if (obj == null)
                continue;

			NGUITools.SetActive(obj, false);
        }

		if(EmptyImgObj == null)
			return;

		NGUITools.SetActive(EmptyImgObj, false);
    }

	void ShowEmptyImg()
	{
		if(EmptyImgObj == null)
			return;

		NGUITools.SetActive(EmptyImgObj, true);
	}

    GameObject GetEmpMsg(CommunityItemType type)
    {
        // Type values past the end of the list get no notice; with three labels, values 0 to 2 map
        // to Invite, Gift and PartyInvite.
        if ((int)type >= EmptyMsgList.Count)
            return null;

        GameObject obj = EmptyMsgList[(int)type];
        return obj;
    }

    void ShowEmptyMsg(CommunityItemType type)
    {
        // Every notice and the image are hidden first, so a tab with items ends up showing none of
        // them.
        HideEmptyInfo();
        GameObject emptyObj = GetEmpMsg(type);
        if (emptyObj == null)
            return;

        // Starts as empty; only a positive count for the matching type clears it.
        bool bEmpty = true;

        switch (type)
        {
		case CommunityItemType.Gift:
			if(Global.Player.GetGiftCount() > 0)
			{
				bEmpty = false;
			}
            break;
		case CommunityItemType.Invite:
			if (Global.Player.FriendInfo.InviteFriendDataList.Count > 0)
			{
				bEmpty = false;
			}
		break;
        case CommunityItemType.PartyInvite:
            if (Global.Player.GetPartyInviteCount() > 0)
            {
                bEmpty = false;
            }
        break;
        }

        // A list with items leaves the buttons as VisibleControl set them.
        if (!bEmpty)
            return;

		ShowEmptyImg ();
		NGUITools.SetActive(emptyObj, true);
        // With nothing to act on, both the all-get button and the sort button are hidden.
        NGUITools.SetActive(BtnAllGetObj, false);
        NGUITools.SetActive(BtnSortObj, false);
    }
    public void ResetPosition()
    {
		// Invite gets no scroll reset here; Gift and PartyInvite switch their scroll view on
		// before resetting its position.
		switch(type)
		{
		case CommunityItemType.Gift:
		{
				ScrollViewMng svm = GiftGridObj.GetComponent<ScrollViewMng>();
				if(svm != null)
				{
					NGUITools.SetActive(svm.gameObject, true);
					svm.ResetPosition();
				}
			}
            break;
        case CommunityItemType.PartyInvite:
            {
                ScrollViewMng svm = PartyInviteGridObj.GetComponent<ScrollViewMng>();
                if (null != svm)
                {
                    NGUITools.SetActive(svm.gameObject, true);
                    svm.ResetPosition();
                }
            } 
            break;
        case CommunityItemType.Invite:
            break;
        }
    }

    //특정 우정 요청 메시지 1개에 UIButton Kill 관련
    public void DelInvite(string FriendID)
    {
        // Finds the item for FriendID and switches off its button instead of removing it; if no
        // item is found, nothing happens.
        InviteGrid page = InviteGridObj.GetComponent<InviteGrid>();
        GameObject inviteObj = page.GetInviteItem(FriendID);
        if (null != inviteObj)
        {
            InviteItem item = inviteObj.GetComponent<InviteItem>();
            item.OffButton();
        }
    }

	//특정 MSG 1개에 UI Destroy
	public void DelMsg(string MsgID)
	{
		// "ALL" clears matching gift items whatever tab is current; any other ID acts only on the
		// Gift or PartyInvite tab.
		if (MsgID == "ALL")
		{
			ScrollViewMng svm = GiftGridObj.GetComponent<ScrollViewMng>();
			if (svm != null)
			{
				List<GameObject> delList = new List<GameObject>();
				for (int i = 0; i < svm.transform.GetChildCount(); ++i)
				{
					Transform tr = svm.transform.GetChild(i);

					GiftItem gift = tr.GetComponent<GiftItem>();
					if (gift == null)
						continue;

					// Only items whose data is of type Gift, SendHeart, RequestHeart or Event are
					// removed; items with no data or another type stay.
					if (gift.MsgData == null || (
						gift.MsgData.MsgType != (int)eMessageType.Gift &&
						gift.MsgData.MsgType != (int)eMessageType.SendHeart &&
						gift.MsgData.MsgType != (int)eMessageType.RequestHeart &&
						gift.MsgData.MsgType != (int)eMessageType.Event
						))
						continue;

					delList.Add(tr.gameObject);
				}

				// Matches are gathered first and destroyed after the scan, so the child loop never
				// runs alongside removals.
				foreach (GameObject delObj in delList)
				{
					NGUITools.Destroy(delObj);
				}
				NGUITools.SetActive(svm.gameObject, true);
				svm.ResetPosition();
			}
		}
		else
		{
			if (type == CommunityItemType.Gift)
			{
				ScrollViewMng svm = GiftGridObj.GetComponent<ScrollViewMng>();
				if (svm != null)
				{
					// The scan goes on after a match, so every item with that ID is removed and
					// the view is reset after each one.
					for (int i = 0; i < svm.transform.GetChildCount(); ++i)
					{
						Transform tr = svm.transform.GetChild(i);

						GiftItem gift = tr.GetComponent<GiftItem>();
						if (null != gift)
						{
							if (gift.MsgData.MsgID == MsgID)
							{
								NGUITools.Destroy(tr.gameObject);
								NGUITools.SetActive(svm.gameObject, true);
								svm.ResetPosition();
							}
						}
					}
				}
			}
            else if (type == CommunityItemType.PartyInvite)
            {
                ScrollViewMng svm = PartyInviteGridObj.GetComponent<ScrollViewMng>();
                if (svm != null)
                {
                    for (int i = 0; i < svm.transform.GetChildCount(); ++i)
                    {
                        Transform tr = svm.transform.GetChild(i);

                        PartyInviteItem invite = tr.GetComponent<PartyInviteItem>();
                        if (null != invite)
                        {
                            if (invite.msgInfo.MsgID == MsgID)
                            {
                                NGUITools.Destroy(tr.gameObject);
                                NGUITools.SetActive(svm.gameObject, true);
                                svm.ResetPosition();
                            }
                        }
                    }
                }
            }
		}
	}

	/// <summary>
	/// Rebuilds the current tab's grid and then resets its scroll position.
	/// </summary>
	public void Reset()
	{
		Reset(type);
		ResetPosition ();

	}

	public void Reset(CommunityItemType type)
	{
		// A request for any other tab is ignored, so only the current grid is rebuilt; for
		// example, Reset(Invite) while on Gift does nothing.
		if (type != this.type)
			return;
		CreateScrollList(type);
	}

    /// <summary>
    /// Returns the tab's info text from the UI text table, or null if the type has no case or the
    /// text is missing.
    /// </summary>
    public string GetInfoString(CommunityItemType type)
    {
        QDataUIText uitext = null;
        switch (type)
        {
		case CommunityItemType.Invite:
            uitext = Global.GameData.FindUIText((eUIText)47);
            break;
        case CommunityItemType.Gift:
            uitext = Global.GameData.FindUIText((eUIText)46);
            break;
        case CommunityItemType.PartyInvite:
            uitext = Global.GameData.FindUIText((eUIText)48);
            break;
        }
        if (uitext != null)
            return uitext.Context;
        return null;
    }

	private void VisibleControl()
	{
		bool bAllMsg = false;
		bool bCheckPartyInvite = false;
		bool bMsgPanel = false;
		bool bGiftPanel = false;
        bool bPartyInvite = false;
        // Gift shows the all-get button and the gift panel, Invite shows the invite panel, and
        // PartyInvite shows the sort checkbox and the party panel; every other flag stays false.
        switch (type)
        {
        case CommunityItemType.Gift:
        {
				bAllMsg = true;
				bGiftPanel = true;

			} break;
        case CommunityItemType.Invite:
            {
				bMsgPanel = true;
			} break;
        case CommunityItemType.PartyInvite:
            {
                bCheckPartyInvite = true;
                bPartyInvite = true;
            } break;
        }
        
        // The shared frame and both count badges show for every tab, and the badges refresh
        // through UpdateString.
        if (null != TabObj)
            NGUITools.SetActive(TabObj, true);
        if (null != EventPopupBgObj)
            NGUITools.SetActive(EventPopupBgObj, true);
        if (null != StringPanelObj)
           	NGUITools.SetActive(StringPanelObj, true);
        if (null != BackGroundObj)
            NGUITools.SetActive(BackGroundObj, true);

        if (null != GiftCountPanelObj)
        {
            NGUITools.SetActive(GiftCountPanelObj, true);
            GiftCountPanelObj.BroadcastMessage("UpdateString",SendMessageOptions.DontRequireReceiver);
        }
        if (null != InviteCountPanelObj)
        {
            NGUITools.SetActive(InviteCountPanelObj, true);
            InviteCountPanelObj.BroadcastMessage("UpdateString", SendMessageOptions.DontRequireReceiver);
        }
        
        if (null != BtnAllGetObj)
            NGUITools.SetActive(BtnAllGetObj, bAllMsg);
        if (null != BtnSortObj)
        {
            NGUITools.SetActive(BtnSortObj, bCheckPartyInvite);
            if (BtnSortObj)
            {
                // Sends OnAwake to the checkbox's components; a missing receiver is not an error.
                BtnSortObj.SendMessage("OnAwake", SendMessageOptions.DontRequireReceiver);
            }
        }
        if (null != InviteObj)
            NGUITools.SetActive(InviteObj, bMsgPanel);
        if (null != GiftObj)
            NGUITools.SetActive(GiftObj, bGiftPanel);
		if (null != PartyInviteObj)
            NGUITools.SetActive(PartyInviteObj, bPartyInvite);

        // Built after the buttons are set, so the empty check in ShowEmptyMsg can hide them again.
        CreateScrollList(type);

        if (null != InfoLabel)
        {
            string InfoString = GetInfoString(type);
            // If there is no info text, the method returns here and leaves the invite-count and
            // all-get labels as they were.
            if (InfoString == null)
                return;

            InfoLabel.text = InfoString;
        }
        
		if (null != InviteNumLabel)
		{
			QDataUIText uitext = Global.GameData.FindUIText((eUIText)49);
			InviteNumLabel.text = string.Format (uitext.Context, Global.Player.InviteCount);
		}
		
		if (null != AllGetLabel)
		{
			QDataUIText uitext = Global.GameData.FindUIText((eUIText)171);
			AllGetLabel.text = uitext.Context;
		}
    }

	public void OnAwake()
	{
		// Controls are looked up here while InviteGridObj is still null.
		if( null == InviteGridObj)
			FindControl ();

		VisibleControl();
	}

	void OnActivate(bool isSelect)
	{
		if( !bInit )
		{
			Init();
		}
		
		if( null == InviteGridObj)
			FindControl ();
		
		// Only a selection with a current checkbox changes the tab; its CommunityCheckEvent
		// supplies the type, and any value outside the three cases keeps the old one.
		if(isSelect)
		{
			if(UICheckbox.current != null)
			{
				CommunityCheckEvent tempEvent = UICheckbox.current.GetComponent<CommunityCheckEvent>();
				
				switch(tempEvent.checkBoxType)
				{
				case CommunityItemType.Gift:
				case CommunityItemType.Invite:
				case CommunityItemType.PartyInvite:
					this.type = tempEvent.checkBoxType;
					break;
				}
				
				OnAwake();
			}
		}
	}
}
