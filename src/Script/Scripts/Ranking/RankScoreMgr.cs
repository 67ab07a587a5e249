using System;
using System.Collections;
using System.Collections.Generic;

public class RankScoreMgr
{
	static RankScoreMgr instance;
	
	private RankDataContainer m_thisweekRankData = new RankDataContainer();
	private RankDataContainer m_lastweekRankData = new RankDataContainer();
	private RankDataContainer m_partyRankData = new RankDataContainer();
	
	public static RankScoreMgr Instance {
        get {
            if (instance == null) {
                instance = new RankScoreMgr();
				instance.Init();
            }
            return instance;
        }
    }
	
	public RankScoreMgr()
	{
		
	}
	
	public void Init()
	{
		
	}
	
	public void Clear()
	{	
		m_thisweekRankData.Clear();
		m_lastweekRankData.Clear();
		m_partyRankData.Clear();
	}

	// 주간 랭킹 타입, 인덱스로 저장된 데이터 가져옴.
	public UserScoreInfo GetAtByThisweek(int index)
	{
		return m_thisweekRankData.GetAt(index);
	}
	
	// 지난주 랭킹 타입, 인덱스로 저장된 데이터 가져옴.
	public UserScoreInfo GetAtByLastweek(int index)
	{
		return m_lastweekRankData.GetAt(index);
	}
	
	// 파티 랭킹 타입의 인덱스로 저장된 데이터 가져옴.
	public UserScoreInfo GetAtByPartyRank(int index)
	{
		return m_partyRankData.GetAt(index);
	}
	
	// 주간 랭킹 타입의 데이터 카운트 가져옴.
	public int GetCountByThisweek()
	{
		return m_thisweekRankData.GetCount();
	}
	
	// 지난주 랭킹 타입의 데이터 카운트 가져옴.
	public int GetCountByLastweek()
	{
		return m_lastweekRankData.GetCount();
	}
	
	// 파티 랭킹 타입의 데이터 카운트 가져옴.
	public int GetCountByPartyRank()
	{
		return m_partyRankData.GetCount();
	}
	
	// 새로운 데이터로 갱신해야 할 때 사용.
	public void RefreshData()
	{
		List<ScoreData> score = Global.Player.ScoreDataList;
		List<FriendData> friendInfo = Global.Player.FriendInfo.FriendDataList;
		
		Clear();
		
		foreach(ScoreData scoreData in score)
		{
			FriendData friendData = _FindFriend(scoreData.Id, friendInfo);
			if(null == friendData)
				continue;
			
			UserScoreInfo info = new UserScoreInfo();
			info.score = scoreData;
			info.friend = friendData;
			
			// 전체 & 이번주 공용 컨테이너.
			m_thisweekRankData.Add(info);
			// 전체 & 지난주 공용 컨테이너.
			m_lastweekRankData.Add(info);
			
			// 파티가 있을 경우, 파티 컨테이너에도 넣어줍니다.
			if(!string.IsNullOrEmpty(info.score.GroupName))
			{
				m_partyRankData.Add(info);
			}
		}
		
		// 플레이어 정보 컨테이너에 넣기.
		UserScoreInfo playerScoreInfo = new UserScoreInfo();
		playerScoreInfo.score = new ScoreData();
		playerScoreInfo.friend = new FriendData();
		
		playerScoreInfo.score.Id = Global.Player.UserID;
		playerScoreInfo.friend.m_Key = Global.Player.UserID;
		
		m_thisweekRankData.Add(playerScoreInfo);
		m_lastweekRankData.Add(playerScoreInfo);
		UpdatePlayerInfo();
		if(!string.IsNullOrEmpty(playerScoreInfo.score.GroupName))
		{
			m_partyRankData.Add(playerScoreInfo);
		}
		
		AllSort();
	}
	
	private void AllSort()
	{
		SortByThisweek();
		SortByLastweek();
		SortByPartyRank();
	}
	
	public void UpdatePlayerInfo()
	{
		// 컨테이너에 플레이어가 있는지 확인.
		UserScoreInfo info = Find(Global.Player.UserID);
		if(null == info)
		{
			return;
		}
		
		// 플레이어 정보 갱신.
		info.score.UpdatePlayerInfo();
		
		// 친구 목록 갱신.
		info.friend.m_Key = Global.Player.UserID;
		info.friend.m_Name = Global.Player.UserName;
		
		info.friend.Image = Global.Player.Photo;
		
		info.friend.RankScoreIconRes = Global.Player.GetRankIconRes((int)Global.Player.RecentScore);
		info.friend.LastRankScoreIconRes = Global.Player.GetRankIconRes((int)Global.Player.LastRecentScore);
		info.friend.HighestScoreIconRes = Global.Player.GetRankIconRes((int)Global.Player.HighScore);
	}
	
	private FriendData _FindFriend(string userID, List<FriendData> containerFriend/*in*/)
	{
		foreach(FriendData info in containerFriend)
		{
			if(info.m_Key == userID)
			{
				return info;
			}
		}
		
		return null;
	}
	
	// 랭킹 점수별 정렬.
	public void SortByThisweek()
	{
		m_thisweekRankData.Sort(new CompareByThisweek());
		
		int rankID = 1;
		foreach(UserScoreInfo info in m_thisweekRankData.GetContainer())
		{
			info.friend.weekRank = rankID;
			rankID++;
		}
	}
	
	// 지난주 랭킹별 정렬.
	void SortByLastweek()
	{
		m_lastweekRankData.Sort(new CompareByLastweek());
		
		int rankID = 1;
		foreach(UserScoreInfo info in m_lastweekRankData.GetContainer())
		{
			info.friend.lastweekRank = rankID;
			rankID++;
		}
	}
	
	// 파티 랭킹 정렬
	void SortByPartyRank()
	{
		m_partyRankData.Sort(new CompareByPartyRank());
		
		int rankID = 1;
		foreach(UserScoreInfo info in m_partyRankData.GetContainer())
		{
			info.friend.partyRank = rankID;
			rankID++;
		}
	}
	
	// 개인 데이터 검색.
	public UserScoreInfo Find(string userID)
	{
		return m_thisweekRankData.Find(userID);
	}
	
	// 개인 데이터 검색.
	public int GetRankByThisweek(string userID)
	{
		return m_thisweekRankData.GetRank(userID);
	}
	
	// 개인 데이터 검색.
	public int GetRankByLastweek(string userID)
	{
		return m_lastweekRankData.GetRank(userID);
	}
	
	// 개인 데이터 검색.
	public int GetRankByPartyRank(string userID)
	{
		return m_partyRankData.GetRank(userID);
	}
}

// 랭킹 비교자.
public class CompareByThisweek : IComparer<UserScoreInfo>
{
	public int Compare(UserScoreInfo a, UserScoreInfo b)
	{
		// 기록을 가진놈을 앞으로.
		if(a.friend.weekState == FriendData.RecordState.NEED_RECTIFY)
		{
			if(b.friend.weekState == FriendData.RecordState.NEED_RECTIFY)
			{
				// 점수로 내림 차순.
				if(a.score.RecentScore > b.score.RecentScore)
					return -1;
				if(a.score.RecentScore < b.score.RecentScore)
					return 1;
			}
		}
		
		// 기록 보정 횟수 조건.
		if(a.friend.weekState > b.friend.weekState)
		{
			if(b.friend.weekState == FriendData.RecordState.NEED_RECTIFY && b.score.RecentScore == 0)
				return -1;
			
			return 1;
		}
		
		if(a.friend.weekState < b.friend.weekState)
		{
			if(a.friend.weekState == FriendData.RecordState.NEED_RECTIFY && a.score.RecentScore == 0)
				return 1;
			
			return -1;
		}
		
		if(a.score.Id == b.score.Id)
			return 0;
		
		// 나를 앞으로.
		if(Global.Player.UserID == a.score.Id)
		{
			return -1;
		}
		else if(Global.Player.UserID == b.score.Id)
		{
			return 1;
		}
		
		return 0;
	}
}

// 지난주 랭킹 비교자.
public class CompareByLastweek : IComparer<UserScoreInfo>
{
	public int Compare(UserScoreInfo a, UserScoreInfo b)
	{
		// 점수 비교
		if(a.score.LastRecentScore > b.score.LastRecentScore)
		{
			return -1;
		}
		else if(a.score.LastRecentScore < b.score.LastRecentScore)
		{
			return 1;
		}
		else
		{
			if(a.score.Id == b.score.Id)
				return 0;
		}
		
		// 나를 항상 앞으로.
		if(Global.Player.UserID == a.score.Id)
		{
			return -1;
		}
		else if(Global.Player.UserID == b.score.Id)
		{
			return 1;
		}
		
		return 0;
	}
}

// 파티 랭킹 비교자.
public class CompareByPartyRank : IComparer<UserScoreInfo>
{
	public int Compare(UserScoreInfo a, UserScoreInfo b)
	{
		// 파티가 없는 경우 먼저 넘어온 값이 뒤로.
		if(string.IsNullOrEmpty(a.score.GroupName))
		{
			return 1;
		}
		
		// 파티가 없는 경우 비교값이 뒤로.
		if(string.IsNullOrEmpty(b.score.GroupName))
		{
			return -1;
		}
		
		if(a.score.GroupWeekHighScore > b.score.GroupWeekHighScore)
		{
			return -1;
		}
		else if(a.score.GroupWeekHighScore < b.score.GroupWeekHighScore)
		{
			return 1;
		}
		else
		{
			if(a.score.Id == b.score.Id)
				return 0;
		}
		
		// 나를 항상 앞으로.
		if(Global.Player.UserID == a.score.Id)
		{
			return -1;
		}
		else if(Global.Player.UserID == b.score.Id)
		{
			return 1;
		}
		
		return 0;
	}
}
