/*
 * Three components drive the rows and buttons of the community/message list.
 * CommunityRecvEventHandler forwards its click to a panel found by name. CommunityCheckEvent only
 * stores a checkbox type. CommunityEventHandler turns a click into a call, by name, of the method
 * matching its state value. Those methods either send an accept or invite request through
 * QUseNetworkHelper, or first open the shared CommonMessageBox. In that case the request is sent
 * only from the box's callback, and only when the player answers yes.
 */
using UnityEngine;

public class CommunityRecvEventHandler : MonoBehaviour
{
    /// <summary>
    /// Looked up once in Start with GameObject.Find, which only finds active objects; if the panel
    /// is not active at that moment this stays null and OnClick does nothing.
    /// </summary>
    private GameObject m_TopMenu; //탑메뉴	
    public MsgData msgData = new MsgData();
    // Use this for initialization
    void Start()
    {
        m_TopMenu = GameObject.Find("CommunityPanelPrefab");
    }
    // Update is called once per frame
    void Update()
    {
    }

    void OnClick()
    {
        if (null != m_TopMenu)
        {
            // The clicked row's own GameObject is passed so the receiving panel can tell which row
            // was clicked.
            m_TopMenu.SendMessage("OnRecvClickEvent", this.gameObject);
        }
    }
}

public class CommunityCheckEvent : MonoBehaviour
{
    /// <summary>
    /// Plain data holder; no shown code in this component acts on the value.
    /// </summary>
    public ComunityPanel.CommunityItemType checkBoxType;

    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }
}


public class CommunityEventHandler : MonoBehaviour
{
    /// <summary>
    /// msgData feeds the accept requests (gift, party and GM messages), friendData feeds invites,
    /// and state picks which handler OnClick calls.
    /// </summary>
    public MsgData msgData;
    public FriendData friendData;
    public CommunityEventState state;

    public GameObject CommunityPrefab;
    public GameObject panelObj;     // 이 항목을 만든 목록
    public GameObject CommonMessageBox;

    // Use this for initialization
    void Start()
    {
        CommunityPrefab = Global.Util.GetChild_AtLobby("ComunityPanelPrefab");
    }
    // Update is called once per frame
    void Update()
    {
        // Polled every frame until the box is found, so a box created after Start is still picked
        // up; once set, the lookup stops.
        if (null == CommonMessageBox)
        {
            CommonMessageBox = Global.Util.GetChild_AtLobby("CommonMessageBox");
        }
    }
    void OnClick()
    {
        // Unity's SendMessage calls a method whose name equals the enum value's text, such as
        // OnInvite or OnGift, on this GameObject's components. A state with no matching method
        // reaches no handler.
        gameObject.SendMessage(state.ToString());
    }

    void OnInvite()
    {
        if (null != CommonMessageBox)
        {
            // If the message entry is missing, data is null and the box still opens, with an empty
            // text.
            QDataMessage data = Global.GameData.FindMessage(27);
            CommonMessageBox.SetActiveRecursively(true);
            CommonMessageBox messageBox = CommonMessageBox.GetComponent<CommonMessageBox>();

            GameObject messageObject = Global.Util.GetChild(CommonMessageBox, "Message");

            UILabel messageLabel = null;
            if (messageObject != null)
            {
                messageLabel = messageObject.GetComponent<UILabel>();
            }

            string message = string.Empty;
            if (messageLabel != null && data != null)
            {
                // The entry's Context is used as a format string, with its placeholder filled by
                // the friend's name as returned by shotName_220 for this label.
                message = string.Format(data.Context, friendData.shotName_220(messageLabel));
            }
            // CANCLE_MODE shows OK and Cancel; the chosen answer comes back as a bool through
            // CommonMessageBox.Receive into OnAcceptInvite.
            messageBox.SendMsg(message, global::CommonMessageBox.MessageType.CANCLE_MODE, OnAcceptInvite);
        }
    }

    void OnAcceptInvite(bool ok)
    {
        // A false answer (Cancel) sends nothing.
        if (ok)
        {
            if (friendData != null)
            {
                // The invite names the friend by m_Key and the sender by the player's UserID and
                // access token.
                REQ_INVITE msg = new REQ_INVITE();
                msg.accesstoken = Global.Account.AccessToken;
                msg.friendid = friendData.m_Key;
                msg.userid = Global.Player.UserID;
                
                

                QUseNetworkHelper.Get.SendInvite(msg);
            }
        }
    }

    void OnGift()
    {
        // Type 8 messages are not accepted here; they open GMMessagePanel with the message data,
        // and the accept request for them is sent from OnDeleteGMMsg.
        if (msgData.MsgType == 8)
        {
            GameObject oMessagePanel    = Global.Util.GetChild_AtLobby("GMMessagePanel");
            if (null != oMessagePanel)
            {
                GMMessagePanel continer     = oMessagePanel.GetComponent<GMMessagePanel>();
                if (null != continer)
                {
                    NGUITools.SetActive(oMessagePanel, true);
                    continer.SetData(msgData);
                }
            }
            return;
        }
        else if (msgData.MsgType == 16)
        {
            // Type 16 messages are handed to the wake-up reward popup, again without an accept
            // request from this method.
            QUseNetworkHelper.Get.WakeUpUserSystemMgr().ShowWakeUpRewardOpenPopup(msgData);
            return;
        }
        // Every other type is accepted at once by message id, with the accept flag left at its
        // default value.
        REQ_ACCEPT_MSG msg = new REQ_ACCEPT_MSG();
        msg.msgid = msgData.MsgID;
        msg.userid = Global.Player.UserID;
        msg.accesstoken = Global.Account.AccessToken;
        QUseNetworkHelper.Get.SendAcceptMsg(msg);
    }

    //파티 초대하기.
    void OnPartyInviteAccept()
    {
        // 만약 메인 게임화면에서 Party InviteO가 되었을 경우 (메시지 팝업 예외처리)        
        if (null != CommonMessageBox)
        {            
            // With group data present and the box available, a message is shown and the method
            // returns without sending an accept.
            if (Global.Group.groupData != null)//파티정보가 있을 경우. 메시지 대기.
            {
                CommonMessageBox.SetActiveRecursively(true);
                CommonMessageBox messageBox = CommonMessageBox.GetComponent<CommonMessageBox>();
                QDataMessage data = Global.GameData.FindMessage(75);
                messageBox.SendMsg(data.Context, global::CommonMessageBox.MessageType.OK_MESSAGE_MODE, OnAcceptInvite);
                return;
            }
        }
        REQ_ACCEPT_MSG msg = new REQ_ACCEPT_MSG();
        msg.msgid = msgData.MsgID;
        msg.userid = Global.Player.UserID;
        msg.accesstoken = Global.Account.AccessToken;
        // The same request as OnPartyInviteCancle, differing only in this flag.
        msg.accept = true;
        QUseNetworkHelper.Get.SendAcceptMsg(msg);
    }

    //파티초대 거절시
    void OnPartyInviteCancle()
    {
        REQ_ACCEPT_MSG msg = new REQ_ACCEPT_MSG();
        msg.msgid = msgData.MsgID;
        msg.userid = Global.Player.UserID;
        msg.accesstoken = Global.Account.AccessToken;
        msg.accept = false;
        QUseNetworkHelper.Get.SendAcceptMsg(msg);
    }

    void OnAllGiftGet()
    {
        // With no gifts left, no confirmation is asked; the global disable callback runs if one is
        // registered.
        if (Global.Player.GetGiftCount() == 0)
        {
            // 선물박스를 다 받으면... 지우는 일은 아이템을 다 쓰면 지우는 것과 같은 일
            if (Global.OnDisableMessageBoxForGifta != null)
                Global.OnDisableMessageBoxForGifta();
            return;
        }            

        CommonMessageBox.SetActiveRecursively(true);
        CommonMessageBox messageBox = CommonMessageBox.GetComponent<CommonMessageBox>();
        QDataMessage data = Global.GameData.FindMessage(89);
        messageBox.SendMsg(data.Context, global::CommonMessageBox.MessageType.CANCLE_MODE, OnAcceptAllGet);

    }

    void OnAcceptAllGet(bool bYes)
    {
        if (bYes == false)
        {
            return;
        }
        REQ_ACCEPT_MSG msg = new REQ_ACCEPT_MSG();
        // The literal id "ALL" stands in place of a single message id.
        msg.msgid = "ALL";
        msg.userid = Global.Player.UserID;
        msg.accesstoken = Global.Account.AccessToken;
        QUseNetworkHelper.Get.SendAcceptMsg(msg);
        // 선물박스를 다 받으면... 지우는 일은 아이템을 다 쓰면 지우는 것과 같은 일
        if (Global.OnDisableMessageBoxForGifta != null)
            Global.OnDisableMessageBoxForGifta();
    }

    void OnAllDeleteParteInvite()
    {

    }

    /// <summary>
    /// Sends the accept for the GM message, then closes the panel through OnAcceptGMMsg.
    /// </summary>
    public void OnDeleteGMMsg()
    {
        REQ_ACCEPT_MSG msg = new REQ_ACCEPT_MSG();
        msg.msgid = msgData.MsgID;
        msg.userid = Global.Player.UserID;
        msg.accesstoken = Global.Account.AccessToken;
        QUseNetworkHelper.Get.SendAcceptMsg(msg);
        OnAcceptGMMsg();
    }

    /// <summary>
    /// Only hides the GM panel; no request is sent.
    /// </summary>
    public void OnAcceptGMMsg()
    {
        GameObject oMessagePanel = Global.Util.GetChild_AtLobby("GMMessagePanel");
        if (null != oMessagePanel)
        {
            NGUITools.SetActive(oMessagePanel, false);
        }
    }

    public void OnAcceptCommunityEvent()
    {
        bool isCheck = false;
        // isCheck stays false unless both the checkbox object and its UICheckbox component exist.
        GameObject CommuninityCheck = Global.Util.GetChild_AtLobby("Checkbox_CommunityPopup_Today");

        UICheckbox todayPopCheck;
        if (CommuninityCheck != null)
        {
            todayPopCheck = CommuninityCheck.GetComponent<UICheckbox>();
            if (todayPopCheck != null)
            {
                isCheck = todayPopCheck.isChecked;
            }
        }
        
        GameObject InputGov = Global.Util.GetChild_AtLobby("CommunityEventPopup");
        if (null != InputGov)
        {
            NGUITools.SetActive(InputGov, false);
        }

        // Only when the checkbox was ticked are today's month and day stored under these keys; the
        // popup is closed either way.
        if (isCheck)
        {
            DataSerializeMgr.SetInt("todayCheckMonth" , System.DateTime.Now.Month);
            DataSerializeMgr.SetInt("todayCheckDay", System.DateTime.Now.Day);
        }
    }
}
