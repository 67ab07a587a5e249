/*
 * Runs the lobby's start/ready/supply button. SetBtnState picks the sprite, click sound and label
 * colour for the state. Update mirrors the player's game-ticket count into the label. On click,
 * START goes through a chain: skip if a start request is pending, check tickets and ship locks,
 * build a REQ_START_V31, let the mode-level panel take it (or go straight to ChooseGameStart),
 * then ShowWarpUI either opens the warp panel or shows loading and sends the start. READY and
 * SUPPLY only ask activeGO to switch to the hangar tab.
 */
using UnityEngine;
using System.Collections;

public class EventStartAndReady : MonoBehaviour {
    public enum BtnState
    {
        START,
        READY,
        SUPPLY
    }

    public CommonMessageBox    cmtMessageBox;
    public GameObject activeGO;
    public UILabel timeLabel;
    public AudioClip startSound;
    public AudioClip readySound;
    public AudioClip supplySound;

    public BtnState state = BtnState.START;

    /// <summary>
    /// Last ticket count written to the label; it starts at 0, so a count of 0 at startup leaves
    /// the label's scene text until the count changes.
    /// </summary>
    int curTimeTicket;

    void Start () {
    }

    void Update () {

        // Comparing against the cached count means the label text is rewritten only when the count
        // changes, not on every frame.
        if (Global.Player.GameTicket.TickCount != curTimeTicket)
        {
            curTimeTicket = Global.Player.GameTicket.TickCount;
            timeLabel.text = curTimeTicket.ToString();
        }
    }

    /// <summary>
    /// The parameter hides the field of the same name, so the field is stored through this.state
    /// further down; the sprite lives on the UIButton's defaultSprite object.
    /// </summary>
    public void SetBtnState(BtnState state)
    {
        UIButton            uibutton = gameObject.GetComponent<UIButton>();
        UISprite            sprite = uibutton.defaultSprite.GetComponent<UISprite>();
        UIButtonSound       sound	= gameObject.GetComponent<UIButtonSound>(); 
        AudioClip           clip = null;               

        // READY and SUPPLY share the same blue label colour, while START uses an orange-brown one.
        switch(state)
        {
            case BtnState.START :
                sprite.spriteName = "FIT_BTN_START";
                clip = startSound;
                timeLabel.color = new Color32(171, 74, 1,255);
                break;

            case BtnState.READY :
                sprite.spriteName = "FIT_BTN_READY";
                clip = readySound;
                timeLabel.color = new Color32(16, 34, 180,255);
                break;

            case BtnState.SUPPLY :
                sprite.spriteName = "FIT_BTN_SUPPLY";
                clip = supplySound;
                timeLabel.color = new Color32(16, 34, 180,255);
                break;
        }               

        this.state = state;
        // A state whose AudioClip field is unassigned keeps whatever button sound was set before.
        if(null != clip)
        {
            sound.buttonSound = clip;
        }
    }

    /// <summary>
    /// Global.OnEventReceive fires after each branch even when the handler returned early, such as
    /// StartEvent rejecting a click for lack of tickets.
    /// </summary>
    void OnClick()
    {
        switch(state)
        {
            case BtnState.START :
                StartEvent();
                if (null != Global.OnEventReceive)
                {
                    Global.OnEventReceive();
                }
                break;

            case BtnState.READY :
                ReadyEvent();
                if (null != Global.OnEventReceive)
                {
                    Global.OnEventReceive();
                }
                break;

            case BtnState.SUPPLY :
                DisseminationEvent();
                if (null != Global.OnEventReceive)
                {
                    Global.OnEventReceive();
                }
                break;
        }
    }

    void ReadyEvent()
    {
        // Unity's bool conversion makes this false for an unassigned or destroyed activeGO, so
        // nothing is sent then.
        if(activeGO)
        {
            activeGO.SendMessage("OnTabChangeRequest", TopMenuEvent.TopMenuPanelType.MODE_HANGER);     // Loby.cs
        }
    }
    void DisseminationEvent()
    {
        if(activeGO)
        {
            activeGO.SendMessage("OnTabChangeRequest", TopMenuEvent.TopMenuPanelType.MODE_HANGER);
        }
    }

    void StartEvent()
    {
        // 서버에서 Start 패킷을 보내고 받을때까지 기다리자.
        if ("REQ_START" == WaitNetworkMgr.Ins.GetKey())
        {
            // A start request is still awaiting its reply, so repeated clicks are ignored until
            // the wait key changes.
            return;
        }

        PlayerInfo playerhinfo = Global.Player;

        if(null == playerhinfo)
        {
            return;
        }

        QDataMessage message = null;

        // 출격권리 체크
        if(playerhinfo.GameTicket.TickCount <= 0)
        {
            // With no tickets left, message 14 opens in cancel mode with RecvBuyStar as its
            // answer; the click stops here whether or not the message exists.
            message = GaldeVioDataMgr.Get.FindMessage(14);
            if(null != message)
            {
                cmtMessageBox.SendMsg(message.Context, CommonMessageBox.MessageType.CANCLE_MODE, RecvBuyStar);
            }
            return;
        }

        // 본기 잠금 체크
        if (playerhinfo.mainShipInfo.IsLocked == true)
        {
            // A locked main ship blocks the start with message 42 in OK mode.
            message = GaldeVioDataMgr.Get.FindMessage(42);
            if(null != message)
            {
                cmtMessageBox.SendMsg(message.Context, CommonMessageBox.MessageType.OK_MODE, null);
            }
            return;
        }

        REQ_START_V31 data = new REQ_START_V31();
        data.accesstoken = Global.Account.AccessToken;
        data.userid = Global.Player.UserID;
        data.main = Global.Player.mainShipInfo.Idx;
        // Sub stays 0 when there is no sub ship; a locked sub ship aborts with the same message as
        // a locked main ship.
        data.sub = 0;
        if (null != Global.Player.subShipInfo)
        {
            if (Global.Player.subShipInfo.IsLocked == true)
            {
                message = GaldeVioDataMgr.Get.FindMessage(42);
                if (null != message)
                {
                    cmtMessageBox.SendMsg(message.Context, CommonMessageBox.MessageType.OK_MODE, null);
                }
                return;
            }

            data.sub = Global.Player.subShipInfo.Idx;
        }

        ChooseGameModeLevel(data);
    }

    void ChooseGameModeLevel(REQ_START_V31 data)
    {
        // If the mode-level panel and its component are found, the request is handed over and
        // nothing more happens here; if either is missing, the start goes on at once with the
        // current setup mode.
        GameObject gameObj = Global.Util.GetChild_AtLobby("SelectModeLevelPanel");
        if (null != gameObj)
        {
            SelectModeLevel modeLevel = gameObj.GetComponent<SelectModeLevel>();
            if (null != modeLevel)
            {
                modeLevel.ShowSelectModeLevelPanel(data);
            }
            else
            {
                Debug.Log("Not Found SelectModeLevelPanel.GetComponent<SelectModeLevel>");

                ChooseGameStart(data);
            }
        }
        else
        {
            Debug.Log("Not Found SelectModeLevelPanel ");

            ChooseGameStart(data);
        }
    }

    public void SetRequestStartProtocol(REQ_START_V31 data)
    {
    }

    // 비행모드 선택을 선택하고 스타트하면!!
    public void ChooseGameStart(REQ_START_V31 data)
    {
        // 모델레벨 타입을 넣어줌
        data.mode = SetupDataInfo.Get.i_ModeLevel;

        // 헬모드 해당 레벨을 넣어줌
        if (data.mode == (int)MODE_LEVEL_TYPE.HELL)
        {
            // Only hell mode carries a level; for other modes modelevel keeps the default value of
            // the new request.
            data.modelevel = Global.Player.HellModeCurrentLevel;
        }

        // Only these four mode values reach ShowWarpUI; any other i_ModeLevel leaves the request
        // unsent.
        switch((MODE_LEVEL_TYPE)SetupDataInfo.Get.i_ModeLevel)
        {
            case MODE_LEVEL_TYPE.EASY:
            case MODE_LEVEL_TYPE.NORMAL:
            case MODE_LEVEL_TYPE.HARD:
            case MODE_LEVEL_TYPE.HELL:
            ShowWarpUI(data);
            break;
        }
    }

   
   /// <summary>
   /// Answer from the no-ticket message box: a true answer opens the STAR section of the bottom
   /// menu, found by tag; a false answer does nothing.
   /// </summary>
   void RecvBuyStar(bool isBuyStar)
   {
       if (isBuyStar)
       {
           GameObject target = GameObject.FindWithTag("UI_CommonBottomMenu");
           if (target != null)
           {
              CommonBottomMenu menu = target.GetComponent<CommonBottomMenu>();
              if (menu != null) 
              {
                  menu.OnClickEvent(CommonBottomMenu.EventType.STAR);
              }
           } 
       }
   }

    // 구버전 LOADING UI
    IEnumerator LoadScene(string scenename)
    {
        int i = 0;
        AsyncOperation async = Application.LoadLevelAsync(scenename);
        while (!async.isDone)
        {
            i++;
            i %= 5;
            yield return new WaitForSeconds(0.1f);
        }
        Debug.Log("Loading complete");
    }
	
    void ShowWarpUI(REQ_START_V31 data)
    {
        // 워프기가 구매되지 않았다면
        if (Global.Player.GameTicket.TickCount >= 2)
        {
            // 금고에 돈이 있다면....
            if (Global.Player.m_BestWarpInfo.goldSafeInt.GetSafty() > 0)
            {
                GameObject gameObj = Global.Util.GetChild_AtLobby("LobbyWarpModePanel");
                if (null != gameObj)
                {
                    WarpModePanel   warpModePanel = gameObj.GetComponent<WarpModePanel>();
                    if (null != warpModePanel)
                    {
                        warpModePanel.SetWarpModePanelData();
                    }

                    // The panel data is filled before activation, and then every
                    // LobbyWarpModeEventHandler under it gets the same request object to send
                    // later.
                    NGUITools.SetActive(gameObj, true);

                    LobbyWarpModeEventHandler[] evnentsHandler = gameObj.GetComponentsInChildren<LobbyWarpModeEventHandler>();

                    foreach(LobbyWarpModeEventHandler evnetHandler in evnentsHandler)
                    {
                        evnetHandler.SetREQ_START(data);
                    }
                }
                else
                {
                    ShowLoadingUI();
                    QUseNetworkHelper.Get.SendStart(data);
                }
            }
            else
            {
                ShowLoadingUI();
                QUseNetworkHelper.Get.SendStart(data);
            }   
        }
        else
        {
            ShowLoadingUI();
            QUseNetworkHelper.Get.SendStart(data);
        }        
    }

    /// <summary>
    /// Does nothing if the loading view or its component is missing; the popup opens with an empty
    /// message.
    /// </summary>
    void ShowLoadingUI()
    {
        GameObject gameObj = Global.Util.GetChild_AtLobby("UILoadingView");
        if (null != gameObj)
        {
            UILoadingView loadingView = gameObj.GetComponent<UILoadingView>();
            if (null != loadingView)
            {
                loadingView.LoadingPop(string.Empty);
            }
        }
    }
}
