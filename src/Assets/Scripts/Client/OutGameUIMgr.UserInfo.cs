/*
 * Shows one user's detail panel and holds helper types for countdowns and profile pictures.
 * UserDetailInfoScript finds its child widgets by name in Awake and fills them from a
 * UserScoreInfo in ChangeUserScoreInfo. It hands the picture to a KakaoImageUtil, which it polls
 * every frame from Update. EndTimeUtil turns a start time plus a number of seconds into an end
 * time, and reports what is left of it against the current clock.
 */
using UnityEngine;
using System;

public class UserDetailInfoScript : MonoBehaviour {
    UILabel m_nameLabel;
    UITexture m_kakaoTexture;
    UISprite m_planeUISprite;
    UILabel m_highscore_thisweek_LabelValue;
    UILabel m_highscore_LabelValue;
    UILabel m_medal_goldcard;
    UILabel m_medal_party;
    UILabel m_medal_core;
    UILabel m_medal_invite;
    UILabel m_medal_proud;

    UISprite m_bestScoreRankIcon;
    UISprite m_highScoreRankIcon;

    UserScoreInfo m_currentInfo = null;
    KakaoImageUtil m_KakaoImageWorker = new KakaoImageUtil();

    void Awake()
    {
        // Widgets are matched by exact GameObject name among all children. Unmatched names are
        // ignored, and if two children share a name, the one found last is kept. Fields whose
        // widget is not found stay null.
        UILabel[] labels = GetComponentsInChildren<UILabel>();
        foreach (UILabel lb in labels)
        {
            switch (lb.name)
            {
                case "UserInfo_Name_Label":
                    m_nameLabel = lb;
                    break;
                case "UserInfo_Thisweek_HighScore_Label":
                    m_highscore_thisweek_LabelValue = lb;
                    break;
                case "UserInfo_BestScore_Label":
                    m_highscore_LabelValue = lb;
                    break;
                case "Medal_Label_GoldCard":
                    m_medal_goldcard = lb;
                    break;
                case "Medal_Label_PartyAce":
                    m_medal_party = lb;
                    break;
                case "Medal_Label_CoreKing":
                    m_medal_core = lb;
                    break;
                case "Medal_Label_InviteKing":
                    m_medal_invite = lb;
                    break;
                case "Medal_Label_ProudKing":
                    m_medal_proud = lb;
                    break;
            }

        }

        UISprite[] sprites = GetComponentsInChildren<UISprite>();
        foreach (UISprite spr in sprites)
        {
            switch (spr.name)
            {
                case "UserInfo_PlaneImage_Sprite":
                    m_planeUISprite = spr;
                    break;
                case "Sprite_Rank_S":
                    m_highScoreRankIcon = spr;
                    break;
                case "Sprite_BestScore":
                    m_bestScoreRankIcon = spr;
                    break;
            }

        }
        

        UITexture[] textures = GetComponentsInChildren<UITexture>();
        foreach (UITexture tex in textures)
        {
            switch (tex.name)
            {
                case "UserInfo_KakaoImg_Texture":
                    m_kakaoTexture = tex;
                    break;
            }

        }
    }


    void Update()
    {
        
        // Polling here lets the profile picture appear when its download finishes after the panel
        // was filled.
        m_KakaoImageWorker.Update();
    }


    /// <summary>
    /// Fills every label, the plane sprite, the picture and both rank icons from the given info,
    /// relying on the widget fields found in Awake. Scores get comma grouping, while medal counts
    /// are plain numbers.
    /// </summary>
    void ChangeUserScoreInfo(UserScoreInfo userScoreInfo)
    {
        m_currentInfo = userScoreInfo;

        m_nameLabel.text = userScoreInfo.friend.m_Name;
        m_highscore_thisweek_LabelValue.text = Global.Util.AddComaString(userScoreInfo.score.RecentScore);
        m_highscore_LabelValue.text = Global.Util.AddComaString(userScoreInfo.score.HighScore);

        m_medal_goldcard.text = userScoreInfo.score.GoldCardKing.ToString();
        m_medal_party.text = userScoreInfo.score.GroupKing.ToString();
        m_medal_core.text = userScoreInfo.score.CoreKing.ToString();
        m_medal_invite.text = userScoreInfo.score.InviteKing.ToString();
        m_medal_proud.text = userScoreInfo.score.ProudKing.ToString();

        PlaneImageUtil.ChangeImage(m_planeUISprite, m_currentInfo.score.HighScoreFlightID);
        m_KakaoImageWorker.ChangeInfo(m_kakaoTexture, m_currentInfo);
        ChangeRankIconInfo(userScoreInfo);

		this.transform.localPosition = new Vector3(0.5f, 0.5f, -300.0f);
    }

    void OnEventClick(GameObject eventOwner)
    {
        

    }

    void OnCloseButtonClick()
    {
        // Destroys the whole panel object, not only this component.
        Destroy(this.gameObject);
    }


    void ChangeRankIconInfo(UserScoreInfo info)
    {

        m_highScoreRankIcon.spriteName = info.friend.RankScoreIconRes;
        m_bestScoreRankIcon.spriteName = info.friend.HighestScoreIconRes;

    }


}

	//남은 시간 계산 유틸
	//같은 방식으로 계산되는 코드들을 모아다가 호출할 수 있도록 만듬.
	//SetLeftSecond에 시작 시간과 남은 시간을 넣어줌.
	//남은 시간의 seconds를 startTime에 더하여 EndTime을 생성하고
	//Left 함수들이 그것으로 계산된 남은 시간을 초,분,시간으로 반환함.
	//EndTime은 계산된 남은 시간의 기준이 됨.
public class EndTimeUtil {
	private DateTime m_StartTime;
	private DateTime m_EndTime;
	private int m_iLeftSeconds;
	public EndTimeUtil(){

	}
	/// <summary>
	/// leftTime is in seconds and may be negative, which gives an end time before startTime.
	/// </summary>
	public void SetLeftSecond(DateTime startTime, int leftTime){
		m_iLeftSeconds = leftTime;
		m_StartTime = startTime;
		m_EndTime = m_StartTime.AddSeconds(m_iLeftSeconds);
	}
	public DateTime GetEndTime(){
		return m_EndTime;
	}
	/// <summary>
	/// True only once the current local time is strictly past the end time; DateTime.Now is local,
	/// so startTime should be local too for the comparison to line up.
	/// </summary>
	public bool IsOverEndTime(){
		TimeSpan remainTimeSpan = DateTime.Now - m_EndTime;
		return remainTimeSpan.TotalSeconds > 0;
	}
	/// <summary>
	/// Each Left method takes one component of the remaining span: with end 11:30:00 and now
	/// 10:15:30 they return 01, 14 and 30. Hours is the 0 to 23 part, so whole days are not
	/// counted, and after the end time the parts are negative, such as -01.
	/// </summary>
	public string LeftHours(){
		TimeSpan leftTimeSpan = m_EndTime - DateTime.Now;
		return string.Format("{0:D2}", leftTimeSpan.Hours);
	}
	public string LeftMinutes(){
		TimeSpan leftTimeSpan = m_EndTime - DateTime.Now;
		return string.Format("{0:D2}", leftTimeSpan.Minutes);
	}
	public string LeftSeconds(){
		TimeSpan leftTimeSpan = m_EndTime - DateTime.Now;
		return string.Format("{0:D2}", leftTimeSpan.Seconds);
	}
}

public class KakaoImageUtil
{
    
    bool m_isImageComplete = false;
    UserScoreInfo m_info;
    UITexture m_texImage;

    public KakaoImageUtil()
    {
    }

    /// <summary>
    /// For the local player the picture comes from Global.Player.Photo; for anyone else, a photo
    /// load is requested for the friend first. Either way the texture is assigned at once but stays
    /// hidden until the download reports complete.
    /// </summary>
    public void ChangeInfo(UITexture texKakao, UserScoreInfo info )
    {
        m_info = info;
        m_texImage = texKakao;

        if (m_info.IsPlayer())
        {
            if (Global.Player.isImageDownloadComplete())
                ChangeKakaoImage(Global.Player.Photo, true);
            else
                ChangeKakaoImage(Global.Player.Photo, false);
        }
        else
        {
            QUseNetworkHelper.Get.LoadFriendPhoto( m_info.friend );

            if (m_info.friend.isImageDownloadComplete() == true)
                ChangeKakaoImage(m_info.friend.Image, true);
            else
                ChangeKakaoImage(m_info.friend.Image, false);
        }
    }
    
    

    /// <summary>
    /// Relies on ChangeInfo having set m_info. Once the picture is complete, the checks stop.
    /// </summary>
    public void Update()
    {

        if (m_isImageComplete == false)
        {
            if (m_info.IsPlayer() == true)
            {
                if (Global.Player.isImageDownloadComplete()== true)
                    ChangeKakaoImage(Global.Player.Photo, true);
            }
            else
            {
                if (m_info.friend.isImageDownloadComplete() == true)
                    ChangeKakaoImage(m_info.friend.Image, true);
            }
        }
    }

    void ChangeKakaoImage(Texture newImage, bool isComplete)
    {
        m_isImageComplete = isComplete;

        m_texImage.material = null;
        m_texImage.mainTexture = newImage;

        // The object is active only when the picture is complete, and is touched only when its
        // state differs.
        if (m_texImage.gameObject.active != m_isImageComplete)
            m_texImage.gameObject.active = m_isImageComplete;
    }

}
