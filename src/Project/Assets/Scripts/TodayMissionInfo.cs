/*
 * Holds one daily mission's state: its subject type and mileage as public fields, and its ID,
 * script text, success flag and last update time behind plain get/set properties.
 * CheckSuccessTodayMission decides only from the subject type of the instance passed in, not from
 * this instance or from any progress value.
 */
using System;
using UnityEngine;

public class TodayMissionInfo
{
    public SUBJECT_TYPE missioninfo;
    public int mileage;

    private int missionID;
    private string todayScript;
    private bool IsSuccess;
    private System.DateTime lastUpdateTime;

    public TodayMissionInfo()
    {
    }
    
    public int MissionID { get { return missionID; } set { missionID = value; } }

    public string TodayMissionScript { get { return todayScript; } set { todayScript = value; } }

    public bool SuccessTodayMission { get { return IsSuccess; } set { IsSuccess = value; } }

    public System.DateTime LastUpdateTime { get { return lastUpdateTime; } set { lastUpdateTime = value; } }

    public TodayMissionInfo UpdateTodayMission(TodayMissionInfo todayinfo)
    {
        TodayMissionInfo missioninfo = new TodayMissionInfo();
        return missioninfo;
    }

    /// <summary>
    /// todayinfo must not be null, since its missioninfo is read at once. Returns true for the six
    /// subject types listed and false for any other value.
    /// </summary>
    public bool CheckSuccessTodayMission(TodayMissionInfo todayinfo)
    {
        switch (todayinfo.missioninfo)
        {
            case SUBJECT_TYPE.SUBJECT_TYPE_WIN_PVP:
                {
                    return true;
                }
            case SUBJECT_TYPE.SUBJECT_TYPE_USE_ABILITY:
                {
                    return true;
                }
            case SUBJECT_TYPE.SUBJECT_TYPE_USE_ITEM:
                {
                    return true;
                }
            case SUBJECT_TYPE.SUBJECT_TYPE_KILL_ENEMY_COUNT:
                {
                    return true;
                }
            case SUBJECT_TYPE.SUBJECT_TYPE_COIN_ACQUIRE:
                {
                    return true;
                }
            case SUBJECT_TYPE.SUBJECT_TYPE_BOSS_KILL:
                {
                    return true;
                }
        }

        return false;
    }
}
