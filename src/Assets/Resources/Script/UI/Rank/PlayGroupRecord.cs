using System;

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
}
