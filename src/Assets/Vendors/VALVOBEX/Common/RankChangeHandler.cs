/*
 * Rank-change popup. The constructor copies the player's identity, score, rank and photo, and
 * Start sorts the weekly ranking and records the player's current weekly rank. IsRankChange
 * compares the ranks stored by UpdateMyOldRankInfo and UpdateMyNewRankInfo, so both must run
 * first; on an improvement it loads the user found at the new rank. RankChangeWindowPop then fills
 * and animates the panel. From there the boast button can send a boast request for that user, and
 * closing re-enables the result panel buttons.
 */
using System.Collections;
using UnityEngine;

public class RankChangeHandler : MonoBehaviour
{
    #region 컴포넌트 멤버 변수들
    /** 내 랭크 변경 GameObject */
    public GameObject rankChangeMe;
    /** 타유저 랭크 변경 GameObject */
    public GameObject rankChangeYou;
    /** 랭크 변경 타이틀 UI */
    public UILabel title;
    /** 유저 이름 */
    public UILabel value1;
    /** 유저 점수 */
    public UILabel value2;
    /** 유저 과거 랭크 */
    public UILabel value3;

    /** 타유저 이름 */
    public UILabel value5;
    /** 타유저 점수 */
    public UILabel value6;
    /** 타유저 과거 랭크 */
    public UILabel value7;

    /** 내 유저 이미지 */
    public UITexture rankChangeMePhoto;
    /** 타유저 이미지 */
    public UITexture rankChangeYouPhoto;
    /** 친구 자랑하기 버튼의 배경 */
    public UISprite boastButtonSprite;
    /** 친구 자랑하기 버튼의 텍스트 */
    public UILabel boastButtonMessage;
    /** 확인 버튼의 텍스트 */
    public UILabel okButtonMessage;
    /** 친구 자랑하기 버튼의 이벤트 핸들러 */
    public UIButton rankChangebtnBoast;
    #endregion

    #region 멤버 변수들
    /** 랭크 변경 여부 확인 */
    public bool isRankChange = false;
    #region 나의 Rank 변경 데이터
    /** 나의 ID */
    string myID;
    /** 나의 Name */
    string myName;
    /** 나의 점수 */
    long myScore;
    /** 나의 이전 Rank */
    int myOldRank;
    /** 나의 신규 Rank */
    int myNewRank;
    /** 나의 이미지*/
    Texture2D myTexture;

    #endregion

    #region 타유저 Rank 변경 데이터
    /** 타유저의 ID */
    string tgID;
    /** 타유저의 Name */
    string tgName;
    /** 타유저의 점수 */
    long tgScore;
    /** 타유저의 Rank */
    int tgRank;
    /** 타유저 이미지*/
    Texture2D tgTexture;

    #endregion
    #endregion

    #region 상속 함수들
    public RankChangeHandler()
    {
        myID = Global.Player.UserID;
        myName = Global.Player.UserName;
        myScore = Global.Player.RecentScore;
        myOldRank = Global.Player.Rank;
        myTexture = Global.Player.Photo;

        tgID = string.Empty;
        tgName = string.Empty;
    }

	void Start () 
    {

        RankScoreMgr.Instance.SortByThisweek();

        UserScoreInfo info = RankScoreMgr.Instance.Find(myID);
        if (info != null)
        {
            myOldRank = info.friend.weekRank;
        }
        else
        {
            // A player missing from the weekly list gets 0, and with 0 as the old rank
            // IsRankChange reports no change for any new rank of 0 or more.
            myOldRank = 0;
        }
        

        // Hides the children while keeping this root active, as RankChangeWindowClose also does.
        gameObject.SetActiveRecursively(false);
        gameObject.active = true;

	}
    #endregion

    public void UpdateMyOldRankInfo()
    {
        UserScoreInfo info = RankScoreMgr.Instance.Find(myID);
        if (info != null)
        {
            myOldRank = info.friend.weekRank;
        }
    }
    /// <summary>
    /// Leaves myNewRank unchanged (0 until first set) when the player is not found.
    /// </summary>
    public void UpdateMyNewRankInfo()
    {
        UserScoreInfo info = RankScoreMgr.Instance.Find(myID);
        if (info != null)
        {
            myNewRank = info.friend.weekRank;
            myScore = info.score.RecentScore;
        }
    }
    public bool IsRankChange()
    {
        UserScoreInfo myinfo = RankScoreMgr.Instance.Find(myID);

        // Lower numbers are better ranks: old 5 with new 3 counts as a change, while old 3 with
        // new 3 or 4 does not.
        if (myOldRank <= myNewRank) // 랭크가 바뀐 사람이 없으면
        {
            isRankChange = false;
        }
        else
        {
            myScore = myinfo.score.RecentScore;
            // myOldRank is reloaded here from the entry's current weekRank, and that value is what
            // SetLabelData later shows as the player's rank.
            myOldRank = myinfo.friend.weekRank;
            myTexture = myinfo.friend.Image;
            //인접한 점수, 랭크 정보 받아오기

            UserScoreInfo tginfo = RankScoreMgr.Instance.GetAtByThisweek(myNewRank);
            // The other user is whichever entry GetAtByThisweek returns for myNewRank; their name
            // and ID feed the block check and the boast request.
            tgScore = tginfo.score.RecentScore;
            tgRank = tginfo.friend.weekRank;
            tgID = tginfo.friend.m_Key;
            tgName = tginfo.friend.m_Name;
            tgTexture = tginfo.friend.Image;
            isRankChange = true;
        }

        return isRankChange;
    }

    /// <summary>
    /// 랭크 변경 다이얼로그 팝업
    /// </summary>
    public void RankChangeWindowPop()
    {
        gameObject.SetActiveRecursively(true);

        // Labels are filled before CheckFriendMsgBlock because the block text is formatted around
        // the boast label's text.
        SetLabelData();
        CheckFriendMsgBlock();
        // Both panels tween to local (0, -20) over 1.5 seconds.
        ChangeAnimation(rankChangeMe, new Vector3(0, -20, 0));

        ChangeAnimation(rankChangeYou, new Vector3(0, -20, 0));

    }

    string FindUIText(eUIText uiTextID)
    {
        QDataUIText data = Global.GameData.FindUIText(uiTextID);

        if (data != null)
            return data.Context;
        else
            return null;
    }

    void CheckFriendMsgBlock()
    {
        if(Global.Util.IsMsgBlock(tgID)== true)
        {
            // The current button text is passed as the {0} argument of the block-message format;
            // the label is then hidden and the button disabled with a not-boast sprite.
            boastButtonMessage.text = string.Format(FindUIText(eUIText.uiblockmsg_label), boastButtonMessage.text);
            boastButtonMessage.enabled = false;
            rankChangebtnBoast.isEnabled = false;
            boastButtonSprite.spriteName = "COM_BTN_NOT_BOAST";
        }
        else
        {
            return;
        }
    }

    public void RankChangeWindowClose()
    {
        gameObject.SetActiveRecursively(false);
        gameObject.active = true;

        // Looks up the result panel by object name and re-enables its buttons; nothing happens if
        // either the object or its component is absent.
        GameObject resultpanelObj = GameObject.Find("IngameResultPanel");
        ResultPanelHandler resultpanel = resultpanelObj != null ? resultpanelObj.GetComponent<ResultPanelHandler>() : null;

        if (resultpanel != null)
        {
            resultpanel.ResultButtonEnable(true);
        }
    }

    void Update()
    {

    }

    void SetLabelData()
    {
        QDataUIText title = GaldeVioDataMgr.Get.FindUIText(eUIText.rankchanged_2label);
        if (title == null)
        {
            this.title.text = string.Format("");
        }
        else
        {
            this.title.text = string.Format(title.Context);
        }

        if (myTexture != null)
        {
            rankChangeMePhoto.mainTexture = myTexture;
        }
        else
        {
            rankChangeMePhoto.gameObject.active = false;
        }

        if (tgTexture != null)
        {
            rankChangeYouPhoto.mainTexture = tgTexture;
        }
        else
             rankChangeYouPhoto.gameObject.active = false;

        //내 정보
        value1.text = string.Format("{0}", myName);
        // Names are cut to fit a width of 225 before display.
        value1.text = RankTextUtil.TextSliceByWidth(value1, value1.text, 225);

        // Scores are shown with thousands separators, and ranks go through ConvertRankText.
        value2.text = string.Format("{0}", Global.Util.AddComaString(myScore));
        value3.text = RankTextUtil.ConvertRankText(myOldRank);

        //타인 정보
        value5.text = string.Format("{0}", tgName);
        value5.text = RankTextUtil.TextSliceByWidth(value5, value5.text, 225);

        value6.text = string.Format("{0}", Global.Util.AddComaString(tgScore));
        value7.text = RankTextUtil.ConvertRankText(tgRank);

        SetUITextMsg(eUIText.uilabel_boast, boastButtonMessage);
        SetUITextMsg(eUIText.uilabel_ok, okButtonMessage);
    }

    void ChangeAnimation(GameObject obj, Vector3 pos)
    {
        Hashtable hash = new Hashtable();

        // The z value comes from the object's world position, while x and y are local targets.
        hash.Add("position", new Vector3(pos.x, pos.y, obj.transform.position.z));
        hash.Add("time", 1.5f);
        hash.Add("islocal", true);


        iTween.MoveTo(obj, hash);
    }

    void OnBoast()
    {
        GameObject obj = GameObject.Find("IngameBoastCheckPanel");
        if (null == obj)
        {
            // Without the boast check panel or its component, the popup closes by itself after one
            // second through OnOK.
            Invoke("OnOK", 1.0f);
            return;
        }

        BoastCheckHandler boastCheck = obj.GetComponent<BoastCheckHandler>();
        if (null == boastCheck)
        {
            Invoke("OnOK", 1.0f);
            return;
        }

        boastCheck.BoastCheckPop(tgName);
    }

    void OnOK()
    {
        RankChangeWindowClose();
    }

    void SetUITextMsg(eUIText msg, UILabel label)
    {
        QDataUIText data = GaldeVioDataMgr.Get.FindUIText(msg);
        if (data == null)
        {
            // A missing text entry leaves the label empty instead of keeping its old text.
            label.text = string.Format("");
        }
        else
        {
            label.text = string.Format(data.Context);
        }
    }

    public void SendKaKaoBoastMessage()
    {
        // Both the other user's name and ID must be non-empty; otherwise only a log line is
        // written and nothing is sent.
        if (tgName == null || tgName == string.Empty)
        {
            Debug.Log("boast friendname null");
            return;
        }

        if(tgID == null || tgID == string.Empty)
        {
            Debug.Log("boast friendID null");
            return;
        }

        // The request carries this player's ID and access token plus the other user's ID.
        REQ_PROUD req = new REQ_PROUD();

        req.userid = Global.Player.UserID;
        req.accesstoken = Global.Account.AccessToken;
        req.friendid = tgID;

        // 서버 패킷 프라우드 던지기
        QUseNetworkHelper.Get.SendProud(req);
    }
}
