/*
 * Keeps a finished game's result query string in PlayerPrefs, encrypted through QCameraUtil, so it
 * can be sent to the server later. SetFinishInfo stores it under DataName. SyncFinishPacket reads
 * and decrypts it, parses it into a REQ_FINISH_V31, keeps the completion callback in m_Action and
 * sends the retry request. The success handler applies the server result and shows a message box
 * whose confirmation deletes the stored copy, while the failure handler deletes it only for some
 * error codes. Both paths end in ClearInfo, which runs the kept callback once.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using LitJson;

public class QFinishPacketUtil
{
    static private QFinishPacketUtil m_cInstance = null;

    /// <summary>
    /// Only one callback is held, so a second sync started before the first completes replaces it.
    /// </summary>
    Action m_Action;
    //--------------------------------------------------------------
    static public QFinishPacketUtil Instance
    {
        get
        {
            if (m_cInstance == null)
                m_cInstance = new QFinishPacketUtil();
            return m_cInstance;
        }
    }
    private string DataName = "FinishData";
    //--------------------------------------------------------------
    public bool SyncFinishPacket(Action onCompleteFunc)
    {
        // Returns false without calling back when nothing is stored, so the caller must carry on
        // by itself in that case.
        if (!HasSyncData())
        {
            return false;
        }

        string cmdText = GetCmdText();

        Dictionary<string, string> paramList = QUrlUtil.ParseQueryString(cmdText);
        paramList["accesstoken"] = Global.Account.AccessToken;

        REQ_FINISH_V31 req = MakeFinishWarpRequestRetry(paramList);
        m_Action = onCompleteFunc;
        Debug.Log("RequestFinishWarpRetry score :" + req.score + " , get score : " + req.get_score);
        NetPlayManager.Instance.RequestFinishWarpRetry(req, OnResFinshSuccess, OnResFinishFailed);

        return true;
    }

    /// <summary>
    /// Missing keys give false, 0 or an empty string. A present value that Convert cannot parse
    /// throws FormatException, and booleans accept only text such as "True" or "false".
    /// </summary>
    bool GetDataToBool(Dictionary<string, string> paramList, string keyName) { if (!paramList.ContainsKey(keyName) ) { return false;} return System.Convert.ToBoolean(paramList[keyName] ); }
    int GetDataToInt32(Dictionary<string, string> paramList, string keyName) { if (!paramList.ContainsKey(keyName)) { return 0; } return System.Convert.ToInt32(paramList[keyName]); }
    long GetDataToInt64(Dictionary<string, string> paramList, string keyName) { if (!paramList.ContainsKey(keyName)) { return 0; } return System.Convert.ToInt64(paramList[keyName]); }
    string GetDataToString(Dictionary<string, string> paramList, string keyName) { if (!paramList.ContainsKey(keyName)) { return string.Empty; } return paramList[keyName]; }
    REQ_FINISH_V31 MakeFinishWarpRequestRetry(Dictionary<string, string> paramList)
    {
        REQ_FINISH_V31 req = new REQ_FINISH_V31();

        // The token comes from the current account, not from the stored text, so the request uses
        // the session that sends it.
        req.accesstoken = Global.Account.AccessToken;
        req.core = GetDataToInt32( paramList, "core");
        req.score = GetDataToInt32( paramList, "score");
        req.boss = GetDataToInt32( paramList, "boss");
        req.kill = GetDataToInt32( paramList, "kill");
        req.boss_kill = GetDataToInt32( paramList, "boss_kill");
        req.playtime = GetDataToInt32( paramList, "playtime");
        req.bomb = GetDataToInt32( paramList, "bomb");
        req.playerbomb = GetDataToInt32( paramList, "playerbomb");
        req.booster = GetDataToInt32( paramList, "booster");
        req.slowtime = GetDataToInt32( paramList, "slowtime");
        req.userid = GetDataToString( paramList, "userid");
        req.starthash = GetDataToString( paramList, "starthash");
        req.gigabooster = GetDataToInt32( paramList, "gigabooster");
        req.flight = GetDataToString( paramList, "flight");
        req.boss_id = GetDataToInt32( paramList, "boss_id");
        req.enemy_id = GetDataToInt32( paramList, "enemy_id");
        req.get_combo = GetDataToInt32( paramList, "get_combo");
        req.boss_count = GetDataToInt32( paramList, "boss_count");
        req.get_score = GetDataToInt32( paramList, "get_score");
        req.stage_level = GetDataToInt32( paramList, "stage_level");
        req.mode_clear = ( !paramList.ContainsKey("mode_clear") ) ? false : GetDataToBool( paramList, "mode_clear") ? true : false;

        // mode and end_stage default to 1 when absent, while the other integer fields default to
        // 0.
        req.mode = ( !paramList.ContainsKey("mode") ) ? 1 : GetDataToInt32( paramList, "mode");
        req.end_stage = ( !paramList.ContainsKey("end_stage") ) ? 1 : GetDataToInt32( paramList, "end_stage");
        // Without a stored parts list, the request carries an empty JSON object.
        req.get_parts_list = ( !paramList.ContainsKey("get_parts_list") ) ? JsonMapper.ToJson(new Dictionary<string, int>()) : GetDataToString( paramList, "get_parts_list");
        req.today_boss = GetDataToInt32( paramList, "today_boss");
        req.season_boss = GetDataToInt32( paramList, "season_boss");

        req.playerkey = GetDataToString( paramList, "playerkey"); 

        return req;
    }

    private string GetCmdText()
    {
        // Called only after HasSyncData has confirmed the key, so the stored text is the Base64
        // ciphertext written by SetFinishInfo.
        string regString = DataSerializeMgr.GetString(DataName, string.Empty);
        return QCameraUtil.Instance.DescryptString(regString);
    }

    private void OnResFinshSuccess(RES_FINISHWARP res_finish)
    {
        Debug.Log("QfinishPacket Global.PlayerInfo.HellModeMaxLevel : " + Global.Player.HellModeMaxLevel + " res_finish.HellModeLevel : " + res_finish.HellModeLevel);

        Global.Player.GameFinishUpdate(res_finish);
        // The best record is replaced only when the new GetScore is strictly higher. For example,
        // a stored 500 and a new 500 keep the old record.
        if (Global.Player.m_BestWarpInfo.goldSafeInt.GetSafty() < res_finish.GetScore)
        {
            Global.Player.m_BestWarpInfo.useCoupon.Set(res_finish.BossID);
            Global.Player.m_BestWarpInfo.haveCoupon.Set(res_finish.EnemyID);
            Global.Player.m_BestWarpInfo.goldSafeInt.Set(res_finish.GetScore);
            Global.Player.m_BestWarpInfo.continueCnt.Set(res_finish.GetCombo);
            Global.Player.m_BestWarpInfo.maxCoupon.Set(res_finish.DestroyBossCount);
            Global.Player.m_BestWarpInfo.remainCoupon.Set(res_finish.StageLevel);
        }

        RankScoreMgr.Instance.UpdatePlayerInfo();
        RankScoreMgr.Instance.RefreshData();

        // Adopts the server's hell mode level when it is higher. A stored 3 with a server value of
        // 4 gives 4, while a server value of 2 leaves 3.
        if (Global.Player.HellModeMaxLevel < res_finish.HellModeLevel || Global.Player.HellModeMaxLevel + 1 == res_finish.HellModeLevel)
            Global.Player.HellModeMaxLevel = res_finish.HellModeLevel;

        // The stored result is deleted only once the player confirms this message, through
        // OnMsgBox.
        CommonMessageBox.Instance.SendMsg(eMessage.MSG_SavedScore, CommonMessageBox.MessageType.OK_MODE, OnMsgBox);

        // 크로스 마케팅 플레이
        Global.Player.IsCrossMarketingPlay = true;
    }

    private void OnMsgBox(bool isOK)
    {
        ClearInfo(true);
    }

    public void OnResFinishFailed(string code, string error)
    {
        bool isDeleteKey = false;

        // Codes 101 and 700 drop the stored result. Any other code keeps it so a later
        // SyncFinishPacket can resend it, and the callback runs in both cases.
        switch (code)
        {
            case "101":
            case "700":
                isDeleteKey = true;
                break;
        }

        ClearInfo(isDeleteKey);
    }

    // 결과 전송 성공 : 저장해 둔 결과를 지운다.
    public void ClearInfo()
    {
        ClearInfo(true);
    }

    public void ClearInfo(bool isDeleteKey)
    {
        if (isDeleteKey)
            DataSerializeMgr.DeleteKey(DataName);
        // The callback is cleared after it runs, so one sync triggers it at most once.
        if (m_Action != null)
        {
            m_Action();
            m_Action = null;
        }
    }
    //--------------------------------------------------------------
    private bool HasSyncData()
    {
        // Checks only that the key exists, not that its text decrypts.
        if (!DataSerializeMgr.HasKey(DataName))
        {
            return false;
        }
        return true;
    }

    public bool SetFinishInfo(string cmdText)
    {
        // Overwrites any result still waiting, and SetString saves at once. The return value is
        // always true.
        DataSerializeMgr.SetString(DataName, QCameraUtil.Instance.EncryptString(cmdText));

        return true;
    }
}
