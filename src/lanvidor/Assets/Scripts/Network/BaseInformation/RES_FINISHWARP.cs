/*
 * Serializable result of a finished run. It holds balances, high and recent scores with flight
 * IDs, friend scores, granted item counts, core and score percentages, and boss, enemy, score and
 * combo values. It also carries a hash code, clan rank, grade-change flag, completed event popups,
 * a condition list and the hell mode level.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class RES_FINISHWARP
{
    public int Star;
    public int Core;
    public int Crystal;
    /// <summary>
    /// Score values are long, while counts and IDs are int.
    /// </summary>
    public long HighScore;
    public int HighScoreFlightID;
    public int WeekHighScoreFlightID;
    public long RecentScore;
    public int NextStarSecond;
    public int MessageCount;
    public long Score;
    public List<ScoreData> FriendScore;                             // 친구들에게 보내는 최근 점수
    public bool RefreshWeekRecord;
    public bool GradeReward;
    public long LastRecentScore;
    public bool RewardGift;
    
    public int CoreKing;
    public int ItemBossBomb;
    public int ItemBomb;
    public int ItemHyperBooster;
    public int ItemGigaBooster;
    public int ItemSlowTime;
    public int CorePct;
    public int ScorePct;

    public int BossID;
    public int EnemyID;
    public long GetScore;
    public int GetCombo;
    public int DestroyBossCount;

    public int StageLevel;
    public string HashCode;
    public int GroupKing;                   //클랜 랭킹 (0:공동2위이상 1:공동1위 2:단독1위)
    public bool IsGradeChange;              //등금 변경 여부
    public List<EventPopupInfo> CompleteEvent;        // 여러개의 조건에 해당 할 수도
    public List<ConditionData> ConditionList;
    public int HellModeLevel;
}
