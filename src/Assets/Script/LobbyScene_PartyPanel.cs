/*
 * Drives the lobby party tab. Init caches panels, buttons, gauges, member slots and one label per
 * PartyLabelType, once. VisibleControl derives PartyState from Global.Group.groupData and shows or
 * hides panels and buttons to match. Label text comes from GetLabelText, which either computes
 * text from group data or looks up a static template through LabelTypeValue. Update keeps the
 * battle countdown fresh, and OnTabActive either redraws at once or hides everything and requests
 * group info from the server.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PartyPanel : MonoBehaviour {
  
  /// <summary>
  /// Member names double as child object names ("Label_" plus the name), and each member's numeric
  /// value indexes LabelList and LabelTypeValue. Renaming or reordering a member therefore breaks a
  /// lookup. MaxPartyLabel only marks the count of 32.
  /// </summary>
  public enum PartyLabelType {
    InfoMessage = 0,
    PartyName,
    InfoPanelPartyBestScore,
    InfoPanelPartyBestScoreName,
    InfoPanelPartyRecordName,
    InfoPanelPartyTimeInfo,
    InfoPanelPartyWinCount,
    InfoPanelPartyWiningCount,
    InfoPanelPartyWinRecordName,

    PointPanelPartyName,
    PointPanelPartyPoint,
    PointPanelRivalName,
    PointPanelRivalPoint,
    PointPanelScoreInfo,

    RedPanelBattleCount,
    RedPanelTime,

    PartyInfoCreateInfo,
    PartyCreate,
    PartyInfoCreateMethod,
    PartyInfo_1_1,
    PartyInfo_1_2,
    PartyInfo_2_1,
    PartyInfo_2_2,
    PartyInfo_3_1,
    PartyInfo_4_1,
    PartyStatus,
    RedPanelBattleResult,   // 결과

    InfoPanelPartykeepWinNameReq,
    InfoPanelPartykeepWinReq,
    RewardGold,
    PointPanelPartyKeepWin,
    PointPanelRivalKeepWin,
    MaxPartyLabel,
  }

  /// <summary>
  /// Holds one slot per PartyLabelType. Init fills it with nulls and InitLabel then assigns each
  /// slot by index.
  /// </summary>
  public List<GameObject> LabelList;
  public List<eUIText> LabelTypeValue;

  public GameObject InitPanel;
  public GameObject MainPanel;
  public GameObject SubPanel;
  GameObject Button_Quit;
  GameObject Button_Disband;
  public GameObject Button_Edit;
  public GameObject SubPanelRED;
  public GameObject SubPanelBlue;
  public GameObject InfoPanel;
  public GameObject PointPanel;
  public GameObject Button_FindBattle;
  public GameObject Button_Invite;

  /// <summary>
  /// VisibleControl recomputes this value. The RedPanelTime branch of GetLabelText also sets it to
  /// Result when the countdown runs out.
  /// </summary>
  public PartyStatus PartyState = PartyStatus.Recruit;

  public GameObject CheckPartyInvite_PartyPanel;

  CustomGauge MyPartyGauge;
  CustomGauge MyGauge;
  public GameObject topMenu;
  List<GameObject> MyGroupMemberPlaneList;
  bool m_bInit;

  public GameObject commonMessageBox;
  public GameObject FindPartyImg;
  public GameObject RedPanel_BattleImg;
  public GameObject RedPanel_BattleResult;
  public GameObject subPanelBlue_InfoString;
  GameObject m_objRewordICO;

  // Use this for initialization
  void Start() {
    Init();
  }

  void Init() {
    if (m_bInit)
      return;

    // The flag is set before the nested Init() call below, so that call returns at once.
    m_bInit = true;
    this.LabelList = new List<GameObject>();
    for (PartyLabelType type = PartyLabelType.InfoMessage; type < PartyLabelType.MaxPartyLabel; type++) {
      this.LabelList.Add(null);
    }

    // Holds one template id per PartyLabelType, 32 entries in enum order. Each zero entry belongs
    // to a type that GetLabelText handles in its own case, so the default branch only ever looks
    // up nonzero ids.
    LabelTypeValue = new List<eUIText>();
    LabelTypeValue.Add(0);//InfoMessage = 0,
    LabelTypeValue.Add(0);//PartyName,
    LabelTypeValue.Add(0);//InfoPanelPartyBestScore,
    LabelTypeValue.Add(eUIText.ID_FIND_PARTY_3);//InfoPanelPartyBestScoreName,
    LabelTypeValue.Add(eUIText.ID_FIND_PARTY_2);//InfoPanelPartyRecordName,
    LabelTypeValue.Add(eUIText.ID_FIND_PARTY_19);//InfoPanelPartyTimeInfo,
    LabelTypeValue.Add(0);//InfoPanelPartyWinCount,
    LabelTypeValue.Add(0);//InfoPanelPartyWiningCount,
    LabelTypeValue.Add(eUIText.ID_FIND_PARTY_53);//InfoPanelPartyWinRecordName,

    LabelTypeValue.Add(0);//PointPanelPartyName,
    LabelTypeValue.Add(0);//PointPanelPartyPoint,
    LabelTypeValue.Add(0);//PointPanelRivalName,
    LabelTypeValue.Add(0);//PointPanelRivalPoint,
    LabelTypeValue.Add(eUIText.ID_FIND_PARTY_20);//PointPanelScoreInfo,

    LabelTypeValue.Add(0);//RedPanelBattleCount,
    LabelTypeValue.Add(0);//RedPanelTime,

    LabelTypeValue.Add(eUIText.ID_FIND_PARTY_17);//PartyInfoCreateInfo,
    LabelTypeValue.Add(eUIText.ID_FIND_PARTY_16);//PartyCreate,
    LabelTypeValue.Add(eUIText.ID_FIND_PARTY_18);//PartyInfoCreateMethod,
    LabelTypeValue.Add(eUIText.ID_FIND_PARTY_13);//PartyInfo_1_1,
    LabelTypeValue.Add(eUIText.ID_FIND_PARTY_12);//PartyInfo_1_2,
    LabelTypeValue.Add(eUIText.ID_FIND_PARTY_14);//PartyInfo_2_1,
    LabelTypeValue.Add(eUIText.ID_FIND_PARTY_15);//PartyInfo_2_2,
    LabelTypeValue.Add(eUIText.ID_FIND_PARTY_9);//PartyInfo_3_1,
    LabelTypeValue.Add(eUIText.ID_FIND_PARTY_8);//PartyInfo_4_1,
    LabelTypeValue.Add(0);//PartyStatus,
    LabelTypeValue.Add(eUIText.ID_FIND_PARTY_11);//RedPanelBattleResult,   // 결과
    LabelTypeValue.Add(0);//InfoPanelPartykeepWinNameReq,
    LabelTypeValue.Add(0);//InfoPanelPartykeepWinReq,
    LabelTypeValue.Add(0);//RewardGold,
    LabelTypeValue.Add(0);//PointPanelPartyKeepWin,
    LabelTypeValue.Add(0);//PointPanelRivalKeepWin,
    
    Init();
    this.InitPanel = Global.Util.GetChild(this.gameObject, "PartyInitPanel");
    this.MainPanel = Global.Util.GetChild(this.gameObject, "PartyMainPanel");
    this.SubPanel = Global.Util.GetChild(this.gameObject, "SubPanel");
    this.Button_Disband = Global.Util.GetChild(this.gameObject, "Button_Disband");
    this.Button_Quit = Global.Util.GetChild(this.gameObject, "Button_Quit");
    this.Button_Edit = Global.Util.GetChild(this.gameObject, "Button_Edit");

    this.SubPanelRED = Global.Util.GetChild(SubPanel, "SubPanelRed");
    this.SubPanelBlue = Global.Util.GetChild(SubPanel, "SubPanelBlue");
    this.InfoPanel = Global.Util.GetChild(SubPanel, "InfoPanel");
    this.PointPanel = Global.Util.GetChild(SubPanel, "PointPanel");
    this.Button_FindBattle = Global.Util.GetChild(SubPanel, "Button_FindBattle");   
    this.Button_Invite = Global.Util.GetChild(SubPanel, "Button_Invite");
    // 초대중
    this.CheckPartyInvite_PartyPanel = Global.Util.GetChild(this.gameObject, "CheckPartyInvite_PartyPanel");

    // The gauges are found by name under the whole panel, not only under SubPanel.
    GameObject go = Global.Util.GetChild(this.gameObject, "Gauge_Mine");
    this.MyGauge = go.GetComponent<CustomGauge>();

    go = Global.Util.GetChild(this.gameObject, "Gauge_MyParty");
    this.MyPartyGauge = go.GetComponent<CustomGauge>();

    this.MyGroupMemberPlaneList = new List<GameObject>();
    // Plane names run from PartyMemberPlane01 up to MAX_GROUP_MEMBER, so list index 0 holds
    // PartyMemberPlane01.
    for (int i = 1; i < Global.MAX_GROUP_MEMBER + 1; i++) {
      string planeName = "PartyMemberPlane0" + i.ToString();
      MyGroupMemberPlaneList.Add(Global.Util.GetChild(this.gameObject, planeName));
    }
    // These objects are looked up by name through GetChild_AtLobby rather than under this panel.
    this.topMenu = Global.Util.GetChild_AtLobby("CommonTopMenuPrefab");
    this.commonMessageBox = Global.Util.GetChild_AtLobby("CommonMessageBox");
    this.FindPartyImg = Global.Util.GetChild_AtLobby("ImgFindOtherParty");
    this.RedPanel_BattleImg = Global.Util.GetChild_AtLobby("SubRedPanel_BattleImg");
    this.RedPanel_BattleResult = Global.Util.GetChild_AtLobby("Label_RedPanelBattleResult");
    this.subPanelBlue_InfoString = Global.Util.GetChild_AtLobby("SubPanelBlueInfoString");
    // InitLabel runs before m_objRewordICO is assigned, so the RewardGold label's icon update
    // relies on SetSpriteRewordICO doing its own lookup.
    InitLabel();
    m_objRewordICO = Global.Util.GetChild_AtLobby("Sprite_Reword_ICO");
  }

  /// <summary>
  /// Resolves each label object as "Label_" plus the enum name, e.g. Label_PartyName, and fills in
  /// its text right away.
  /// </summary>
  void InitLabel() {
    for (PartyLabelType type = PartyLabelType.InfoMessage; type < PartyLabelType.MaxPartyLabel; type++) {
      string childLabelName = "Label_" + type.ToString();
      this.LabelList[(int)type] = Global.Util.GetChild(this.gameObject, childLabelName);
      UpdateLabel(type);
    }
  }

  /// <summary>
  /// When there is no label object, no UILabel, or GetLabelText returns null, the label keeps
  /// whatever text it already had.
  /// </summary>
  void UpdateLabel(PartyLabelType type) {
    GameObject label = GetLabel(type);
    if (null == label) return;
    string text = GetLabelText(type);
    if (text == null)
      return;

    UILabel labelText = label.GetComponent<UILabel>();
    if (null == labelText)
      return;

    labelText.text = text;
  }

  void UpdateLabel() {
    for (PartyLabelType type = PartyLabelType.InfoMessage; type < PartyLabelType.MaxPartyLabel; type++) {
      UpdateLabel(type);
    }
  }

  GameObject GetLabel(PartyLabelType type) {
    return this.LabelList[(int)type];
  }

  /// <summary>
  /// A null return means "leave the label unchanged", usually because there is no group data or no
  /// template. Some cases also have side effects: RedPanelTime can switch PartyState,
  /// InfoPanelPartykeepWinReq can hide RewordPanel, and RewardGold changes the reward icon.
  /// </summary>
  string GetLabelText(PartyLabelType type) {
    string text = null;

    switch (type) {
      case PartyPanel.PartyLabelType.InfoPanelPartyBestScore: {
          if (Global.Group.groupData == null) return null;
          if (Global.Group.groupData.HighScore > 0) {
            QDataUIText textData = Global.GameData.FindUIText(eUIText.ID_FIND_PARTY_60);
            if (textData == null) return null;
            text = string.Format(textData.Context, Global.Group.groupData.HighScore.ToString("#,##0"));
          } else {
            QDataUIText textData = Global.GameData.FindUIText(eUIText.ID_FIND_PARTY_26);
            if (textData == null) return null;
            text = textData.Context;
          }
        }
        break;
      case PartyPanel.PartyLabelType.InfoPanelPartyWinCount: {
          if (Global.Group.groupData == null) return null;
          if (Global.Group.groupData.WinScore > 0) {
            QDataUIText textData = Global.GameData.FindUIText(eUIText.ID_FIND_PARTY_58);
            if (textData == null) return null;
            // Here WinScore goes into {0} as a number, whereas the popup passes it as a string;
            // the formatted text is the same.
            text = string.Format(textData.Context, Global.Group.groupData.WinScore);
          } else {
            QDataUIText textData = Global.GameData.FindUIText(eUIText.ID_FIND_PARTY_41);
            if (textData == null) return null;
            text = textData.Context;
          }
        }
        break;
      case PartyPanel.PartyLabelType.InfoPanelPartyWiningCount: {
          if (Global.Group.groupData == null) return null;
          if (Global.Group.groupData.WeekKeepWin > 0) {
            QDataUIText textData = Global.GameData.FindUIText(eUIText.ID_FIND_PARTY_59);
            if (textData == null) return null;
            text = string.Format(textData.Context, Global.Group.groupData.WeekKeepWin);
          } else {
            QDataUIText textData = Global.GameData.FindUIText(eUIText.ID_FIND_PARTY_41);
            if (textData == null) return null;
            text = textData.Context;
          }
        }
        break;
      case PartyPanel.PartyLabelType.InfoPanelPartykeepWinNameReq: {
          if (Global.Group.groupData == null) return null;
          QDataUIText textData = Global.GameData.FindUIText(eUIText.ID_FIND_PARTY_52);
          if (textData == null) return null;
          text = textData.Context;
        }
        break;
      case PartyPanel.PartyLabelType.InfoPanelPartykeepWinReq: {
          if (Global.Group.groupData == null) return null;
          QDataUIText textData = Global.GameData.FindUIText(eUIText.ID_FIND_PARTY_54);

          if (textData == null) return null;

          // Finds the first entry, in the table's enumeration order, whose WinCount is above
          // HighKeepWin. With entries 3, 5 and 10 and HighKeepWin 5, wincount becomes 10.
          DataTableType wincountGifttable = GaldeVioDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eWinCountGift);

          int wincount = -1;

          foreach (QDataWinCountGift value in wincountGifttable.Values) {
            if (value.WinCount > Global.Group.groupData.HighKeepWin) {
              wincount = value.WinCount;
              break;
            }
          }

          // No entry is above the best streak, so the already-maxed text is shown and the whole
          // reward panel is turned off.
          if (wincount == -1) {
            QDataUIText AlreadyMaxTextData = Global.GameData.FindUIText(eUIText.ID_FIND_PARTY_55);
            if (AlreadyMaxTextData == null) return null;
            text = AlreadyMaxTextData.Context;

            GameObject rewordPanel = Global.Util.GetChild_AtLobby("RewordPanel");
            if (rewordPanel != null) rewordPanel.SetActiveRecursively(false);
          }
          else
            text = string.Format(textData.Context, wincount);
        }
        break;
      case PartyPanel.PartyLabelType.RewardGold: {
          if (Global.Group.groupData == null) return null;
          DataTableType wincountGifttable = GaldeVioDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eWinCountGift);
          int point = 0;
          // Uses the same first-entry-above-HighKeepWin search. CrystalReward is checked after
          // CoreReward, so when it is nonzero it sets the displayed amount. When no entry
          // qualifies, point stays 0 and the icon is left as it was.
          foreach (QDataWinCountGift value in wincountGifttable.Values) {
            if (value.WinCount > Global.Group.groupData.HighKeepWin) {
              bool isCore = false;
              if (value.CoreReward != 0) {
                point = value.CoreReward;
                isCore = true;
              }
              if (value.CrystalReward != 0)
                point = value.CrystalReward;
              SetSpriteRewordICO(isCore);
              break;
            }
          }
          // The amount is followed by NGUI colour markup and a closing parenthesis.
          text = string.Format("{0}[FFFFFF])",point.ToString());
        }
        break;
      case PartyPanel.PartyLabelType.PointPanelPartyKeepWin: {
          if (Global.Group.groupData == null) return null;
          QDataUIText textData = Global.GameData.FindUIText(eUIText.ID_FIND_PARTY_50);
          if (textData == null) return null;
          text = string.Format(textData.Context, Global.Group.groupData.WeekKeepWin);
          // The formatted streak text is wrapped in parentheses.
          text = string.Format("({0})", text);
        }
        break;
      case PartyPanel.PartyLabelType.PointPanelRivalKeepWin: {
          if (Global.Group.groupData == null) return null;
          QDataUIText textData = Global.GameData.FindUIText(eUIText.ID_FIND_PARTY_50);
          if (textData == null) return null;
          text = string.Format(textData.Context, Global.Group.groupData.EnemyKeepWin);
          text = string.Format("({0})", text);
        }
        break;
      case PartyPanel.PartyLabelType.InfoMessage: {
          if (Global.Group.groupData == null) return null;
          text = Global.Group.groupData.Comment;
        }
        break;
      case PartyPanel.PartyLabelType.PartyName: {
          if (Global.Group.groupData == null) return null;
          text = Global.Group.groupData.Name;
        }
        break;
      case PartyPanel.PartyLabelType.PointPanelPartyName: {
          if (Global.Group.groupData == null) return null;
          text = Global.Group.groupData.Name;
        }
        break;
      case PartyPanel.PartyLabelType.PointPanelPartyPoint: {
          if (Global.Group.groupData == null) return null;
          // point
          text = Global.Util.AddComaString(Global.Group.groupData.Score);
        }
        break;
      case PartyPanel.PartyLabelType.PointPanelRivalName: {
          if (Global.Group.groupData == null) return null;
          text = Global.Group.groupData.EnemyName;
        }
        break;
      case PartyPanel.PartyLabelType.PointPanelRivalPoint: {
          if (Global.Group.groupData == null) return null;

          // point
          text = Global.Util.AddComaString(Global.Group.groupData.EnemyScore);
        }
        break;
      case PartyPanel.PartyLabelType.RedPanelBattleCount: {
          if (Global.Group.groupData == null) return null;

          QDataUIText textData = Global.GameData.FindUIText(eUIText.ID_FIND_PARTY_27);
          text = string.Format(textData.Context, Global.Group.groupData.PlayCount.ToString());
        }
        break;
      case PartyPanel.PartyLabelType.RedPanelTime: {
          // With no group, or when the party is not in Play, the timer shows zero.
          if (Global.Group.groupData == null || PartyState != PartyStatus.Play)
            return "00:00:00";

          TimeSpan leftTime = Global.Group.groupData.EndTime - DateTime.Now;

          // An EndDate of 0 counts as already ended. Expiry moves the party to Result, refreshes
          // the status label and swaps the battle image for the result label.
          if (Global.Group.groupData.EndDate == 0 || Global.Group.groupData.EndTime < DateTime.Now) {
            text = "00:00:00";
            PartyState = PartyStatus.Result;
            UpdateLabel(PartyLabelType.PartyStatus);
            if (RedPanel_BattleImg != null) NGUITools.SetActive(RedPanel_BattleImg, PartyState == PartyStatus.Play);
            if (RedPanel_BattleResult != null) NGUITools.SetActive(RedPanel_BattleResult, PartyState == PartyStatus.Result);
          } else
            text = leftTime.Hours.ToString("00") + ":" + leftTime.Minutes.ToString("00") + ":" + leftTime.Seconds.ToString("00");

        }
        break;
      case PartyPanel.PartyLabelType.PartyStatus: {
          QDataUIText textData = null;
          // Each PartyState maps to one template. A state with no match, or a missing template,
          // returns null and leaves the label unchanged.
          switch (PartyState) {
            case PartyStatus.Recruit:
              textData = Global.GameData.FindUIText(eUIText.ID_FIND_PARTY_29);
              break;
            case PartyStatus.Ready:
              textData = Global.GameData.FindUIText(eUIText.ID_FIND_PARTY_30);
              break;
            case PartyStatus.Invite:
              textData = Global.GameData.FindUIText(eUIText.ID_FIND_PARTY_31);
              break;
            case PartyStatus.Play:
              textData = Global.GameData.FindUIText(eUIText.ID_FIND_PARTY_32);
              break;
            case PartyStatus.Result:
              textData = Global.GameData.FindUIText(eUIText.ID_FIND_PARTY_35);
              break;
          }
          if (textData != null)
            text = textData.Context;
        }
        break;
      default: {
          // Handles the static labels, whose templates come from LabelTypeValue by enum index.
          QDataUIText textData = Global.GameData.FindUIText(LabelTypeValue[(int)type]);
          if (textData == null) return null;
          text = textData.Context; // 정적텍스트 표시
        }
        break;
    }
    return text;
  }

  /// <summary>
  /// 다른 UI에서 가로드해서 사용할 수 있도록
  /// </summary>
  public void UpdatePartyState() {
    VisibleControl();
    UpdateLabel();
  }

  /// <summary>
  /// Refreshes only the party comment label.
  /// </summary>
  public void UpdateComment() {
    UpdateLabel(PartyLabelType.InfoMessage);
  }

  void VisibleControl() {

    // Ensures the cached references exist even if this runs before Start.
    Init();

    // Shows the event popup once; the persisted OnPushPartyTab flag keeps it from opening again
    // later.
    if (DataSerializeMgr.GetBool("OnPushPartyTab", false) == false)
    {
      GameObject eventPopup = Global.Util.GetChild_AtLobby("PartyEventPopupPanel");
      if (null != eventPopup)
        NGUITools.SetActive(eventPopup, true);

      DataSerializeMgr.SetBool("OnPushPartyTab", true);
    }

    bool visibleInit = false;
    bool visibleMain = false;

    bool isRedPanel = false;
    bool isBluePanel = false;
    bool isRedPanelBattleImg = false;

    if (Global.Group.groupData == null) {
      visibleInit = true;
      NGUITools.SetActive(this.InitPanel, visibleInit);
      NGUITools.SetActive(this.MainPanel, visibleMain);
    } else {
      visibleMain = true;

      bool isInviting = false;
      PartyState = PartyStatus.Recruit;

      // A nonempty EnemyName means a battle is matched: the panel shows the red battle view and
      // the state is Play, or Result once EndDate is 0 or EndTime has passed.
      if (Global.Group.groupData.EnemyName.Length > 0) {
        isRedPanel = true;
        isRedPanelBattleImg = true;
        PartyState = PartyStatus.Play;
        if (Global.Group.groupData.EndDate == 0 || Global.Group.groupData.EndTime < DateTime.Now) {
          PartyState = PartyStatus.Result;
        }

      } else if (Global.Group.groupData.Applied == true) {
        isBluePanel = true;
        isInviting = true;
        this.PartyState = PartyStatus.Invite;
      } else {
        isBluePanel = true;
        if (Global.Group.groupData.IsMax() == true) {
          this.PartyState = PartyStatus.Ready;
        }
      }
      // update status
      UpdateLabel(PartyLabelType.PartyStatus);

      NGUITools.SetActive(this.InitPanel, visibleInit);
      NGUITools.SetActive(this.MainPanel, visibleMain);
      NGUITools.SetActive(this.SubPanelRED, isRedPanel);
      // The blue panel is shown whenever the red one is hidden.
      NGUITools.SetActive(this.SubPanelBlue, !isRedPanel);
      NGUITools.SetActive(this.InfoPanel, isBluePanel);
      NGUITools.SetActive(this.PointPanel, isRedPanelBattleImg);

      // invite
      NGUITools.SetActive(this.Button_Edit, Global.Group.groupData.IsCaptain());

      if (this.CheckPartyInvite_PartyPanel != null)
      {
        // DontRequireReceiver lets this message go out even when no component on the target
        // handles OnAwake.
        this.CheckPartyInvite_PartyPanel.SendMessage("OnAwake", SendMessageOptions.DontRequireReceiver);
      }

      // 파티생성 상태
      if (visibleMain) {
        // A captain gets the top button and a member gets the quit button. Once an enemy is
        // matched, both are hidden.
        bool visibleTopButtonDisband = false;
        bool visibleTopButtonQuit = false;
        bool visibleQuitButton = false;
        if (Global.Group.groupData != null) {
          visibleTopButtonDisband = Global.Group.groupData.IsCaptain();
          visibleTopButtonQuit = visibleTopButtonDisband;
          visibleQuitButton = !visibleTopButtonDisband;
          if (!string.IsNullOrEmpty(Global.Group.groupData.EnemyName)) {
            visibleTopButtonQuit = false;
            visibleQuitButton = false;
          }
        }
        // 대장
        NGUITools.SetActive(this.Button_Disband, visibleTopButtonQuit);
        // 수비대원
        NGUITools.SetActive(this.Button_Quit, visibleQuitButton);

      }
      // 그룹만들기 그룹만들기 하단 정보창
      if (isRedPanel == false) {
        // The invite button appears only to the captain of a party that is not full. The
        // find-battle button needs a full party that has not applied yet.
        bool isShowBlueInvite = false;
        if (!Global.Group.groupData.IsMax()) {
          if (Global.Group.groupData.IsCaptain()) {
            isShowBlueInvite = true;
          }
        }
        NGUITools.SetActive(this.Button_Invite, isShowBlueInvite);
        bool isViewReqBtn = CheckTime();
        NGUITools.SetActive(this.Button_FindBattle, (Global.Group.groupData.IsMax() && !Global.Group.groupData.Applied));
        NGUITools.SetActive(this.subPanelBlue_InfoString, false);
        NGUITools.SetActive(this.FindPartyImg, false);
        NGUITools.SetActive(this.FindPartyImg, isInviting); // 더블
      } else {
        if (RedPanel_BattleImg != null) NGUITools.SetActive(RedPanel_BattleImg, this.PartyState == PartyStatus.Play);
        if (RedPanel_BattleResult != null) NGUITools.SetActive(RedPanel_BattleResult, this.PartyState == PartyStatus.Result);
      }
      // 파티 포인트
      if (isRedPanelBattleImg == true) {
        float sum = Global.Group.groupData.Score + Global.Group.groupData.EnemyScore;
        float ratio = 0.5f;
        float ratioMine = 0.1f; // 최소 표시.
        if (sum > 0) {
          ratio = (float)Global.Group.groupData.Score / (float)sum;
          ratioMine = (float)Global.Group.groupData.Score / (float)sum;
        }
        MyPartyGauge.SetValue(ratio);
        MyGauge.SetValue(ratioMine);
      }

      // Plane 0 always shows the local player, and the other planes take the remaining members in
      // order. For example, if MAX_GROUP_MEMBER were 4 and myIndex 2, planes 0 to 3 would show
      // members 2, 0, 1 and 3.
      int myIndex = Global.Group.groupData.GetMyIndex();
      SetPartyMemberPlaneIndex(0, myIndex);

      int index = 1;
      for (int i = 0; i < Global.MAX_GROUP_MEMBER; i++) {
        if (i == myIndex)
          continue;
        SetPartyMemberPlaneIndex(index, i);
        index++;
      }
    }
  }
  private bool CheckTime() {
    // Returns true from 08:00 up to 21:54 local time; 21:55 and later, and anything before 08:00,
    // return false.
    bool show = (DateTime.Now.Hour >= 8 && DateTime.Now.Hour < 22) ? true : false;

    if (show) {
      if (DateTime.Now.Hour == 21 && DateTime.Now.Minute >= 55)
        show = false;
    }

    return show;

  }

  /// <summary>
  /// Hands a member index to the PartyMemberSlot on the given plane, and skips planes that have no
  /// slot component.
  /// </summary>
  void SetPartyMemberPlaneIndex(int index, int memberIndex) {
    PartyMemberSlot slot = MyGroupMemberPlaneList[index].GetComponent<PartyMemberSlot>();
    if (null == slot) return;
    slot.SetIndex(memberIndex);
  }

  void Update() {
    if (Global.Group.groupData == null)
      return;

    // Refreshes the countdown every frame while the end time is ahead or the state is Play. On
    // expiry, that refresh itself moves the state to Result.
    if (Global.Group.groupData.EndTime > DateTime.Now || PartyState == PartyStatus.Play)
      UpdateLabel(PartyLabelType.RedPanelTime);
  }

  /// <summary>
  /// Without group data or a group id, the tab is redrawn at once. Otherwise every direct child is
  /// hidden and a group info request is sent with the account token and user id.
  /// </summary>
  void OnTabActive() {
    if (Global.Group.groupData == null ||
        string.IsNullOrEmpty(Global.Player.GroupID)) {
      VisibleControl();
    } else {
      for (int i = 0; i < this.transform.GetChildCount(); i++) {
        NGUITools.SetActive(transform.GetChild(i).gameObject, false);
      }
      // Get infomation
      REQ_GROUP_INFO req = new REQ_GROUP_INFO();
      req.accesstoken = Global.Account.AccessToken;
      req.userid = Global.Player.UserID;
      QUseNetworkHelper.Get.SendGroupInfo_tapActive(req);
    }
  }

  /// <summary>
  /// Asks the top menu to switch to the formation tab.
  /// </summary>
  void OnEventClick(GameObject sendObj) {
    if (null != topMenu)
      topMenu.SendMessage("OnTabChangeRequest", TopMenuEvent.TopMenuPanelType.MODE_FORMATION);
  }

  /// <summary>
  /// Looks up the icon again when it is not cached yet, as happens during the first InitLabel pass.
  /// Core rewards use the gold sprite and other rewards the crystal sprite.
  /// </summary>
  void SetSpriteRewordICO(bool isCore) {

    if (m_objRewordICO == null)
      m_objRewordICO = Global.Util.GetChild_AtLobby("Sprite_Reword_ICO");

    UISprite sprite = m_objRewordICO.GetComponent<UISprite>();
    if (sprite == null) return;

    if (isCore) {
      sprite.spriteName = "COM_ICO_GOLD";
      return;
    }
    sprite.spriteName = "COM_ICO_SOOJUNG";
  }

}
