/*
 * Drives one row of the weekly ranking list, showing a user's rank, name, profile image and rank
 * icon. It switches the row between a star-sending layout and wake-up layouts according to the
 * user's wake-up status. Awake binds child widgets by name, and ChangeInfo stores the
 * UserScoreInfo and redraws the row. Update polls two end timers: it redraws when the star
 * cooldown ends and asks the server for fresh status when the wake-up countdown ends. OnEventClick
 * handles click messages such as those ButtonClickEventHelper sends to its parent, opening confirm
 * boxes whose yes answers send option or star requests. Update and the server callbacks change the
 * stored info in place, and Update does nothing until ChangeInfo has stored one.
 */
using UnityEngine;


public class ThisweekRankItemScript : MonoBehaviour
{
    
    // 랭크 아이콘 스프라이트
    public string White_StarNum;
    /// <summary>
    /// Sprite names set in the inspector: Gold_StarNum is the background of the player's own row
    /// and White_StarNum the background of every other row; the rest are star-button sprites chosen
    /// by ShowStarButtonImage.
    /// </summary>
    public string Gold_StarNum;
    public string IsFriend;
    public string StarSend;
    public string RequestStar;
    public string MySending;
    public string Inactivate;
    
    // 프리팹
    public GameObject m_prefabUserProfile;
    
    // 배경 스프라이트
    UISprite _SpriteBackground;
    // 이름
    UILabel _LabelName;
    // 랭킹
    UILabel _LabelRank;
    // 카카오 이미지
    UITexture _KakaoImg;
    // 최고 득점
    UILabel _LabelScore;
    // 전투기 이미지
    UISprite _SpritePlaneImg;
    // 별보내기 버튼 배경
    UISprite _StarButtonBg;
    // 랭크 스프라이트
    UISprite _RankIconSprite;
    
    /// <summary>
    /// Wake-up widgets bound by child name in Awake; any whose child is missing stays null.
    /// </summary>
    UISprite _Ban;
    UISprite _BanBg;
    UISprite _WakeUpTimeBg;
    UISprite _WakeUpWaiting;
    UISprite _WakeUp;
    UILabel  _LabelWakeUpTime;
    UILabel  _LabelWakeUpMessage;
    UILabel  _LabelTicketCount;
    
    // 별보내기 버튼
    GameObject _StarButton;
    
    // 응원하기 버튼
    GameObject _WakeUpButton;
    
    /// <summary>
    /// Last info given to ChangeInfo; Update, the status callback and res_WakeUp edit it in place
    /// and redraw from it.
    /// </summary>
    UserScoreInfo _myInfo;

    /// <summary>
    /// Ends the star-send cooldown; armed by ShowStarButtonImage and polled in Update.
    /// </summary>
    EndTimeUtil _btnEndTimer = new EndTimeUtil();
    /// <summary>
    /// Ends the wake-up countdown; armed by the waken-state methods and polled in Update.
    /// </summary>
    EndTimeUtil _wakeupEndTimer = new EndTimeUtil();

    /// <summary>
    /// Profile image loader, fed by ChangeInfo and ticked each frame in Update once info is set.
    /// </summary>
    KakaoImageUtil _kakaoImage = new KakaoImageUtil();
    
    void Awake()
    {
        
        // Widgets are bound by exact child name. GetComponentsInChildren skips inactive objects by
        // default, so a widget under a child that is inactive at Awake stays unbound. When two
        // children share a name, the last one found wins.
        UILabel[] labels = GetComponentsInChildren<UILabel>();
        foreach(UILabel labelInfo in labels)
        {
            switch (labelInfo.name)
            {
                case "Label_Name":          _LabelName = labelInfo;          break;
                case "Label_Rank":          _LabelRank = labelInfo;          break;
                case "Label_Score":         _LabelScore = labelInfo;         break;
                case "Label_WaitingTime":   _LabelWakeUpTime = labelInfo;    break; 
                case "Label_WakeUpMessage": _LabelWakeUpMessage = labelInfo; break;                 
                case "Label_TicketCount":   _LabelTicketCount = labelInfo;   break;                 
                default:break;                    
            }
        }

        UISprite[] sprites = GetComponentsInChildren<UISprite>();
        foreach(UISprite info in sprites)
        {
            switch (info.name)
            {
                case "Sprite_Background":   _SpriteBackground = info;  break;
                case "Sprite_PlaneImg":     _SpritePlaneImg = info;    break;
                case "Button_Star_BG":      _StarButtonBg = info;      break;
                case "Sprite_Rank_S":       _RankIconSprite = info;    break;
                case "Sprite_Ban":          _Ban = info;               break;
                case "Sprite_BanBg":        _BanBg = info;             break;
                case "Sprite_WakeUpTimeBg": _WakeUpTimeBg = info;      break;
                case "Sprite_WakeUpWaiting":_WakeUpWaiting = info;     break;
                case "Sprite_WakeUp":       _WakeUp = info;            break;                
                default:break;                    
            }
        }
	    
        UITexture[] textures = GetComponentsInChildren<UITexture>();
        foreach(UITexture info in textures)
        {
            switch (info.name)
            {
                case "Texture_KakaoImg":    _KakaoImg = info;      break;
                default:break;                    
            }
        }
	    
	    
	    // FindChild looks only under this transform by name or path, so the buttons must be direct
	    // children named exactly like this.
	    Transform starSendTransform = transform.FindChild("Button_StarSend");
	    if(null != starSendTransform)
	    {
	        _StarButton = starSendTransform.gameObject;
	    }
	    
	    Transform wakeupTransform = transform.FindChild("Button_WakeUp");
	    if(null != wakeupTransform)
	    {
	        _WakeUpButton = wakeupTransform.gameObject;
	    }
	    
        
    }
    
    /// <summary>
    /// On iPhone builds the suffix _IOS is appended, so a sprite name such as btn_star becomes
    /// btn_star_IOS and the atlas needs both names.
    /// </summary>
    void ChangeStarButtonImage(string spriteName)
    {
        if(_StarButtonBg)
        {
            _StarButtonBg.spriteName = spriteName;
            if(Application.platform == RuntimePlatform.IPhonePlayer)
                _StarButtonBg.spriteName += "_IOS";
        }
    }
    
	void Update () 
	{
	    if(_myInfo != null)
	    {
            // 예약 전송 체크
            int sendReservationSec = _myInfo.score.NextSendSecond;
            // NextSendSecond above zero means a star cooldown is running. Once its end time passes
            // the value is zeroed, so this fires only once, and the redraw switches the button
            // back to the send state.
            if(sendReservationSec > 0)
            {
                if(_btnEndTimer.IsOverEndTime())
                {
                    _myInfo.score.NextSendSecond = 0;
                    ChangeInfo(_myInfo);
                }
            }
            
            // 응원하기 체크
            if(_myInfo.friend.RemainTime > 0)
            {
                // RemainTime is zeroed before the request so the status check is sent only once
                // per expiry; the reply arrives in res_FriendStatusCheck.
                if(_wakeupEndTimer.IsOverEndTime())
                {
                    _myInfo.friend.RemainTime = 0;
                    
                    REQ_FRIENDSTATUSCHECK req = new REQ_FRIENDSTATUSCHECK();
                    req.userid = Global.Player.UserID;
                    req.accesstoken = Global.Account.AccessToken;
                    QUseNetworkHelper.Get.SendFriendStatusCheck(req, res_FriendStatusCheck);
                }
                else
                {
                    // Hours, minutes and seconds left are passed as the three format arguments of
                    // the status text. When woken by me the countdown goes in the message label;
                    // otherwise it goes in the wait-time label, which ChangeInfo clears on each
                    // redraw.
                    object[] param = {_wakeupEndTimer.LeftHours(), _wakeupEndTimer.LeftMinutes(), _wakeupEndTimer.LeftSeconds()};
                    if(_myInfo.friend.WakeUpStatus == WAKE_UP_STATUS.WakeUpByMe)
                        _LabelWakeUpMessage.text = string.Format(GaldeVioDataMgr.Get.FindUIText(eUIText.UI_Wakeup_SendingStatus).Context, param);    // 응원날리기 대기 시간
                    else
                        _LabelWakeUpTime.text = string.Format(GaldeVioDataMgr.Get.FindUIText(eUIText.UI_Wakeup_SendingStatus).Context, param); // 기다려주기 대기 시간
                }
            }
            
            // 프로필 이미지 갱신
            _kakaoImage.Update();
	    }
	}
	
	void res_FriendStatusCheck(RES_FRIENDSTATUSCHECK data)
	{
        // Only the entry whose ID matches this row's user is used; with no match, RemainTime stays
        // at zero and the row is not redrawn.
        foreach (ActiveStatusData info in data.FriendStatusList)
        {
            if(info.Id != _myInfo.GetUserID())
                continue;
            
            // The status arrives as a member name string, and Enum.Parse throws if it names no
            // WAKE_UP_STATUS member. The countdown restarts from now with the server's seconds.
            _myInfo.friend.WakeUpStatus = (WAKE_UP_STATUS)System.Enum.Parse(typeof(WAKE_UP_STATUS), info.WakeUpStatus);
            _myInfo.friend.RemainTime = info.WakeUpSecond;
            _myInfo.friend.mRemainTimeStart = System.DateTime.Now;
            _myInfo.friend.RewardItem = info.RewardItem;
            ChangeInfo(_myInfo);
            break;
        }
	}
	
    /// <summary>
    /// Redraws the row from the stored info without replacing it.
    /// </summary>
    public void Refresh()
    {
        ChangeInfo(_myInfo);
    }
    
    /// <summary>
    /// Sets the parts common to all states, then picks one layout by wake-up status; a status not
    /// listed below leaves widget visibility as the previous draw left it.
    /// </summary>
    public void ChangeInfo(UserScoreInfo info)
    {
        _myInfo = info;
        
        _LabelRank.text = RankTextUtil.ConvertRankText(info.friend.weekRank);                  // 랭킹
        _LabelName.text = info.friend.m_Name;                                               // 이름
        _kakaoImage.ChangeInfo(_KakaoImg, info);


        _SpriteBackground.spriteName = info.IsPlayer() ? Gold_StarNum : White_StarNum;     // 아이템 슬롯 이미지
        
        ChangeRankIconInfo(info);                                                           // 랭크 아이콘 이미지
        _LabelWakeUpTime.text = string.Empty;       // 응원하기 대기 시간
        
        switch(info.friend.WakeUpStatus)
        {
            // Normal state: wake-up widgets and texts are hidden and the star button and aircraft
            // are shown. The score shows RecentScore, while the aircraft comes from the week high
            // score.
            case WAKE_UP_STATUS.Activity:
                _LabelWakeUpMessage.text = string.Empty;            // 응원날리기 문구
                _LabelTicketCount.text = string.Empty;              // 기다려주기 문구
                NGUITools.SetActive(_WakeUpButton, false);
                NGUITools.SetActive(_SpritePlaneImg.gameObject, true);
                NGUITools.SetActive(_StarButton, true);
                NGUITools.SetActive(_WakeUpWaiting.gameObject, false);
                NGUITools.SetActive(_BanBg.gameObject, false);
                NGUITools.SetActive(_Ban.gameObject, false);
                NGUITools.SetActive(_WakeUpTimeBg.gameObject, false);

                _LabelScore.text = ScoreTextUtil.ScoreToText(info.score.RecentScore);
                PlaneImageUtil.ChangeImage(_SpritePlaneImg, info.score.WeekHighScoreFlightID);
                ShowStarButtonImage(info);
                break;
            // All three sleep levels share one layout: the wake-up button is shown and clickable,
            // and the score, aircraft and star button are hidden.
            case WAKE_UP_STATUS.SleepLv3:
            case WAKE_UP_STATUS.SleepLv2:
            case WAKE_UP_STATUS.SleepLv1:
                _LabelScore.text = string.Empty;
                _WakeUpButton.gameObject.GetComponent<BoxCollider>().enabled = true;
                NGUITools.SetActive(_WakeUpButton, true);
                NGUITools.SetActive(_SpritePlaneImg.gameObject, false);
                NGUITools.SetActive(_StarButton, false);
                NGUITools.SetActive(_WakeUpWaiting.gameObject, false);
                NGUITools.SetActive(_BanBg.gameObject, false);
                NGUITools.SetActive(_Ban.gameObject, false);
                NGUITools.SetActive(_WakeUpTimeBg.gameObject, false);
                ShowSleepButtonImage(info);
                break;
            case WAKE_UP_STATUS.WakeUpByMe:
                _LabelScore.text = string.Empty;
                // Wake-up already sent by me: the collider is turned off so the button can't be
                // pressed again, and its active state is left as it was.
                _WakeUpButton.gameObject.GetComponent<BoxCollider>().enabled = false;
                NGUITools.SetActive(_SpritePlaneImg.gameObject, false);
                NGUITools.SetActive(_StarButton, false);
                NGUITools.SetActive(_WakeUpWaiting.gameObject, true);
                NGUITools.SetActive(_BanBg.gameObject, false);
                NGUITools.SetActive(_Ban.gameObject, false);
                NGUITools.SetActive(_WakeUpTimeBg.gameObject, false);
                ShowWakenByMeState(info);
                break;    
            case WAKE_UP_STATUS.WakeUpByOther:
                _LabelScore.text = string.Empty;
                // Woken by someone else: the ban overlay and wait-time background show, and the
                // button can't be pressed.
                _WakeUpButton.gameObject.GetComponent<BoxCollider>().enabled = false;
                NGUITools.SetActive(_SpritePlaneImg.gameObject, false);
                NGUITools.SetActive(_StarButton, false);
                NGUITools.SetActive(_WakeUpWaiting.gameObject, false);
                NGUITools.SetActive(_BanBg.gameObject, true);
                NGUITools.SetActive(_Ban.gameObject, true);
                NGUITools.SetActive(_WakeUpTimeBg.gameObject, true);
                ShowWakenByOtherState(info);
                break;
        }
    }
    
    private void ShowWakenByOtherState(UserScoreInfo info)
    {
        string rewardItemPath;
        
        // Only two reward types have icons; any other type returns early, so the message is not
        // set and no countdown starts.
        switch(info.friend.RewardItem.ItemType)
        {
        case "GoldCubeTicket" :rewardItemPath = "WAKEUP_ICO_GOLDCUBETICKET"; break;
        case "AllCubeTicket"  :rewardItemPath = "WAKEUP_ICO_ALLCUBETICKET"; break;
        default:
            return;
        }
        
        
        _WakeUp.spriteName = rewardItemPath;
        _LabelTicketCount.text = string.Empty;
        _LabelWakeUpMessage.text = GaldeVioDataMgr.Get.FindUIText(eUIText.UI_Wakeup_Waiting).Context;
        
        if(info.friend.RemainTime > 0)
        {
            // The countdown runs from when the status was received, not from this redraw, so
            // redraws don't extend it.
            _wakeupEndTimer.SetLeftSecond(info.friend.mRemainTimeStart, info.friend.RemainTime);    
        }        
    }
    
    private void ShowWakenByMeState(UserScoreInfo info)
    {
        // A null reward item is logged and the rest is skipped, leaving the icon and countdown
        // unset.
        if(info.friend.RewardItem == null)
        {
            Debug.Log("\tShowWakenByMeState:: RewardItem is null");
            return;
        }
        
        string rewardItemPath;
        
        switch(info.friend.RewardItem.ItemType)
        {
        case "GoldCubeTicket" :rewardItemPath = "WAKEUP_ICO_GOLDCUBETICKET"; break;
        case "AllCubeTicket"  :rewardItemPath = "WAKEUP_ICO_ALLCUBETICKET"; break;
        default:
            return;
        }
        
        
        _WakeUp.spriteName = rewardItemPath;
        _LabelTicketCount.text = string.Empty;
        
        if(info.friend.RemainTime > 0)
        {
            _wakeupEndTimer.SetLeftSecond(info.friend.mRemainTimeStart, info.friend.RemainTime);    
        }        
    }
    
    
    
    private void ShowSleepButtonImage(UserScoreInfo info)
    {
        string rewardItemPath;
        
        switch(info.friend.RewardItem.ItemType)
        {
        case "GoldCubeTicket" :rewardItemPath = "WAKEUP_ICO_GOLDCUBETICKET"; break;
        case "AllCubeTicket"  :rewardItemPath = "WAKEUP_ICO_ALLCUBETICKET"; break;
        default:
            return;
        }
        
        
        _WakeUp.spriteName = rewardItemPath;
        // The ticket label shows the reward's ItemCount through the wake-up start text.
        _LabelTicketCount.text = string.Format(GaldeVioDataMgr.Get.FindUIText(eUIText.UI_Wakeup_WakeupStart).Context, info.friend.RewardItem.ItemCount);     // 응원 날리기
        _LabelWakeUpMessage.text = GaldeVioDataMgr.Get.FindUIText(eUIText.UI_Wakeup_Standby).Context;
    }
    
    private void OnTouchedBtnWakeUp()
    {
        // Opens the send-message popup for this row's user; the result comes back in res_WakeUp.
        QUseNetworkHelper.Get.WakeUpUserSystemMgr().ShowSendMessagePopup(_myInfo, res_WakeUp);
    }

    public void res_WakeUp(RES_WAKEUP data)
    {
        // Success marks the user as woken by me and forwards the server's message to the friend;
        // failure marks them as woken by someone else. Either way, the server's NextWakeUpSec
        // restarts the countdown from now and the row is redrawn.
        if(data.WakeUpResult == true)
        {
            CommonMessageBox.Instance.SendMsg(eMessage.MSG_WAKEUP_SEND_OK, CommonMessageBox.MessageType.OK_MODE);
            _myInfo.friend.WakeUpStatus = WAKE_UP_STATUS.WakeUpByMe;
            KakaoManager.Instance.SendMessage(data.FriendID, data.KakaoMsg);
        }
        else
        {
            CommonMessageBox.Instance.SendMsg(eMessage.MSG_WAKEUP_SEND_NO, CommonMessageBox.MessageType.OK_MODE);
            _myInfo.friend.WakeUpStatus = WAKE_UP_STATUS.WakeUpByOther;
        }
        _myInfo.friend.RemainTime = data.NextWakeUpSec;
        _myInfo.friend.mRemainTimeStart = System.DateTime.Now;
        ChangeInfo(_myInfo);
    }    
    
    /// <summary>
    /// Own row: the sprite shows whether star messages are accepted, and the button's enable state
    /// is not changed. Other unblocked row with a cooldown, e.g. NextSendSecond 3600 received at
    /// time T: the RequestStar sprite shows and the button stays disabled until the timer reports
    /// its end about an hour after T; Update then zeroes the cooldown and redraws to StarSend.
    /// Blocked row: the IsFriend sprite shows and the button is disabled. SetEnable is the message
    /// ButtonClickEventHelper receives to stop or resume forwarding clicks.
    /// </summary>
    void ShowStarButtonImage(UserScoreInfo info)
    {
        if(info.IsPlayer() == true)
        {
            if(Global.Player.AcceptableMsg == true)
            {
                ChangeStarButtonImage(MySending);
            }
            else
            {
                ChangeStarButtonImage(Inactivate);
            }
            return;
        }
        
        if(info.friend.IsBlocked == false)
        {
            if (info.score.NextSendSecond > 0)
            {
                _btnEndTimer.SetLeftSecond(info.score.m_recvTime, info.score.NextSendSecond);
                ChangeStarButtonImage(RequestStar);
                if(_StarButton)
                {
                    _StarButton.SendMessage("SetEnable", false);
                }
            }
            else
            {
                ChangeStarButtonImage(StarSend);
                if(_StarButton)
                {
                    _StarButton.SendMessage("SetEnable", true);
                }
            }
            return;
        }
        
        ChangeStarButtonImage(IsFriend);
        if(_StarButton)
        {
            _StarButton.SendMessage("SetEnable", false);
        }
        
    }
    
    void ShowUserInfo()
    {
        if(null != m_prefabUserProfile)
        {
            // The profile popup is added under the object tagged CommonPanel and given the info by
            // message; a missing prefab or panel shows nothing.
            GameObject popup = GameObject.FindWithTag("CommonPanel");
            if(null != popup)
            {
                GameObject profile = NGUITools.AddChild(popup, m_prefabUserProfile);
                profile.SendMessage("ChangeUserScoreInfo", _myInfo);
            }
        }
    }
    
    private void OnEventClick( GameObject eventOwner )
    {
        // Dispatch is by the clicked object's name, so renaming these children stops their clicks
        // from being handled.
        switch (eventOwner.name)
        {
        case "Sprite_KakaoBG":
            ShowUserInfo();
            break;
            
        case "Button_StarSend":
            // On the player's own row the confirm box offers to flip message acceptance: deny when
            // currently accepting, accept otherwise.
            if(Global.Player.UserID == _myInfo.score.Id)
            {
                eMessage msg = Global.Player.AcceptableMsg ? eMessage.MSG_StarSendReceptionDeny : eMessage.MSG_StarSendReception;
                CommonMessageBox.Instance.SendMsg(msg, CommonMessageBox.MessageType.CANCLE_MODE, OnResultAcceptableMsg);
            }
            else
            {
                // Other rows confirm a star send using message entry 8 with the friend's name as
                // the format argument; a missing entry shows no box.
                QDataMessage uiMsg = GaldeVioDataMgr.Get.FindMessage(8);
                if(null != uiMsg)
                {
                    string message = string.Format(uiMsg.Context, _myInfo.friend.m_Name);
                    CommonMessageBox.Instance.SendMsg(message, CommonMessageBox.MessageType.CANCLE_MODE, OnResultSendStar);
                }
            }
            break;
        }
    }
    
    public void OnResultAcceptableMsg(bool bYes)
    {
        if(bYes)
        {
            // Sends acceptmsg inverted and acceptgroup unchanged; the local AcceptableMsg flag is
            // not changed here.
            REQ_OPTION sendData = new REQ_OPTION();
            sendData.userid = Global.Player.UserID;
            sendData.accesstoken = Global.Account.AccessToken;
            sendData.acceptmsg = !Global.Player.AcceptableMsg;
            sendData.acceptgroup = Global.Player.AcceptableGroup;

            QUseNetworkHelper.Get.SendOption(sendData);
        }
    }
    
    public void OnResultSendStar(bool bYes)
    {
        if(bYes)
        {
            // Sends the star to the friend's key with proud set to false; the row is not redrawn
            // here.
            REQ_SEND_STAR sendData = new REQ_SEND_STAR();
            sendData.userid = Global.Player.UserID;
            sendData.accesstoken = Global.Account.AccessToken;
            sendData.friendid = _myInfo.friend.m_Key;
            sendData.proud = false;
    
            QUseNetworkHelper.Get.SendSendStar(sendData);
        }
    }
    
    
    public UserScoreInfo GetInfo()
    {
        return _myInfo;
    }
    
    private void ChangeRankIconInfo(UserScoreInfo info)
    {
        // The sprite name comes straight from the friend record.
        _RankIconSprite.spriteName = info.friend.RankScoreIconRes;
    }
    
} // end of class ThisweekRankItemScript
