using System;
using System.Linq;

// 최근에 플레이한 파티(그룹)의 기록
public class PlayGroupRecord
{
	public string Rank;				// 파티 순위
	public DateTime PlayDate;		// 마지막 플레이 시간
	public long GroupHighScore;		// 최고 득점
	public int GroupHighKill;		// 최고 처치 수
	public int GroupHighRecord;		// 최고 생존 기록
	public int TotalTurnWin;		// 총 승리 수
	public int LastTurnWin;			// 마지막 승리 수
	public long TotalGroupScore;	// 총 득점
	public int TotalPlayCount;		// 총 플레이 횟수

	// 게임 후 받은 파티 정보로 만드는 방금 플레이한 파티의 기록 (순위: 친구 파티들 중 순위)
	public PlayGroupRecord(RES_GROUP_INFO info)
	{
		Rank = RankTextUtil.ConvertRankText(1 + Global.Player.ScoreDataList.Count(s => !string.IsNullOrEmpty(s.GroupName) && s.GroupWeekHighScore > info.WeekHighScore));
		PlayDate = DateTime.Now;
		GroupHighScore = info.HighScore;
		GroupHighKill = info.KillCount;
		GroupHighRecord = info.HighKeepWin;
		TotalTurnWin = info.WinScore;
		LastTurnWin = info.WeekKeepWin;
		TotalGroupScore = info.Score;
		TotalPlayCount = info.PlayCount;
	}
}
