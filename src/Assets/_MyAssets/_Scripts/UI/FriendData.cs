/*
 * Holds one friend's profile, ranking and timer data for the UI. Name getters shorten m_Name
 * either to 5 characters or to a label pixel width. Setting a timer value also stamps the current
 * time, and RemainTimeEnd is computed from that stamp.
 */
using System;

public class FriendData
{
	public string m_Key;

	public string m_Name;

	public int LeaderPlaneNo;

	public int LeaderBulletLv;

	public int LeaderBombLv;

	public bool HasEnding;

	public bool HasAccesory;

	public bool HasColor;

	public string OnlineTime;

	public string LoginTime;

	public string LogoutTime;

	public eImageDownloadState ImageDownloadStatus;

	public bool HasDownloadImage;

	public UnityEngine.Texture2D Image;

	public string ImageHash;

	public WAKE_UP_STATUS WakeUpStatus;

	public DateTime CreateDate;

	public int ConnectedFlag;

	public ItemData flightEffectItem;

	public bool requestShopInfo;

	private int m_RemainTime;

	public DateTime mRemainTimeStart;

	public string ProfileImageUrl;

	public int bPhoto;

	public bool bPhotoWeb;

	public bool KakaoMessageBlock;

	public bool IsBlocked;

	public bool isInvite;

	public string RankScoreIconRes;

	public string LastRankScoreIconRes;

	public string HighestScoreIconRes;

	public int weekRank;

	public int lastweekRank;

	public int partyRank;

	public RecordState weekState;

	public ItemData RewardItem;

	private int m_TimeHillValue;

	public DateTime mHillValueDelayTime;

	public enum RecordState
	{
		NEED_RECTIFY
	}

	public string shotName
	{
		get
		{
			// Shortens the name to 5 through GetShortString, while the setter stores the full
			// name.
			return Global.Util.GetShortString(m_Name, 5);
		}
		set
		{
			m_Name = value;
		}
	}

	public string shotName_330(UILabel label)
	{
		// Cuts the name to fit 330 pixels in the given label; the 380 and 220 variants work the
		// same way.
		return RankTextUtil.TextSliceByWidth(label, m_Name, 330);
	}

	public string shotName_380(UILabel label)
	{
		return RankTextUtil.TextSliceByWidth(label, m_Name, 380);
	}

	public string shotName_220(UILabel label)
	{
		return RankTextUtil.TextSliceByWidth(label, m_Name, 220);
	}

	public int RemainTime
	{
		get
		{
			return m_RemainTime;
		}
		set
		{
			m_RemainTime = value;
			// Each set restarts the countdown from now; for example, setting 90 puts RemainTimeEnd
			// 90 seconds after the set.
			mRemainTimeStart = DateTime.Now;
		}
	}

	public int mTimeHillValue
	{
		get
		{
			return m_TimeHillValue;
		}
		set
		{
			m_TimeHillValue = value;
			// mHillValueDelayTime becomes the current time plus the value, taken as seconds.
			mHillValueDelayTime = DateTime.Now.AddSeconds(value);
		}
	}

	public DateTime RemainTimeEnd
	{
		get
		{
			DateTime result = mRemainTimeStart;
			result = result.AddSeconds(m_RemainTime);
			return result;
		}
	}

	public ScoreData ScoreData
	{
		get
		{
			// Looked up by m_Key on every access rather than stored.
			return Global.Player.GetScoreData(m_Key);
		}
	}

	public bool isImageDownloadComplete()
	{
		if (ImageDownloadStatus == eImageDownloadState.DOWNLOADED)
		{
			return true;
		}
		return false;
	}
}
