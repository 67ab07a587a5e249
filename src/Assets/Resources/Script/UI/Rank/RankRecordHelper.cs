/*
 * Fills a grid with title/value rows for the player's lifetime records or the most recent group's
 * record. Rows are created from a prefab on the first call for a given grid and only refreshed on
 * later calls. One shared instance is created lazily through Instance. Each row is made by
 * AddItem, which keeps the new child only if it carries PlayerRecordItemScript. One of three
 * AddRecordItem overloads then passes it a title from FindUiText plus a text value, an aircraft ID
 * or a score flagged for rank display.
 */
using UnityEngine;

public class RankRecordHelper
{
    // 싱글턴 처리
    static RankRecordHelper _instance;
    public RankRecordHelper()
    {

    }
    
	/// <summary>
	/// Creates the shared instance and runs Init on first access; every later access returns that
	/// same object.
	/// </summary>
	public static RankRecordHelper Instance
	{
		get {
			if (_instance == null) {
				_instance = new RankRecordHelper();
                _instance.Init();
			}
			return _instance;
		}
	}
    
    // 초기화 데이타  ---------------------------------------
    private void Init()
    {
        
    }
    
    
    // 플레이어 기록 표시
	public void PlayerRecordUpdate(GameObject rootGrid, GameObject itemPrefeb)
	{
        // Any existing child means the grid was filled before, so each row's script is refreshed
        // in place and no rows are added or removed; children without PlayerRecordItemScript are
        // skipped. The check looks only at child count, so a grid holding unrelated children is
        // never filled.
        if(rootGrid.transform.childCount != 0)
        {
            for(int i = 0; i < rootGrid.transform.childCount; i++)
            {
                GameObject item = rootGrid.transform.GetChild(i).gameObject;
                PlayerRecordItemScript script = item.GetComponent<PlayerRecordItemScript>();
                if(null != script)
                {
                    script.Refresh();
                }
            }
            return;
        }



        // Rows are added in the order written below. Most values are formatted to text first, but
        // the high score goes in as an int with the rank flag set and the best-score aircraft ID
        // goes in as an int, which picks the other two AddRecordItem overloads.
        PlayerInfo player = Global.Player;
        // 총 플레이 시간
        AddRecordItem(rootGrid, 
                            itemPrefeb, 
                            FindUiText(eUIText.UI_Common_TotalPlayTitle), 
                            ScoreTextUtil.PlayTimeToText(player.TotalPlaytime));
        // 총 플레이 횟수
        AddRecordItem(rootGrid, 
                            itemPrefeb, 
                            FindUiText(eUIText.UI_Common_TotalPlayCountTitle), 
                            ScoreTextUtil.CountToText(player.TotalPlayCount));
        // 총 코어 획득량
        AddRecordItem(rootGrid, 
                            itemPrefeb, 
                            FindUiText(eUIText.UI_Common_TotalCoreTitle), 
                            ScoreTextUtil.CountToText(player.TotalCore)); 
        // 총 적 처치량
        AddRecordItem(rootGrid, 
                            itemPrefeb, 
                            FindUiText(eUIText.UI_Common_TotalKillTitle), 
                            ScoreTextUtil.CountToText(player.TotalKill)); 
        // 총 보스처치 횟수
        AddRecordItem(rootGrid, 
                            itemPrefeb, 
                            FindUiText(eUIText.UI_Common_TotalBossKillTitle), 
                            ScoreTextUtil.CountToText(player.TotalBossKill)); 
        // 최고 득점
        AddRecordItem(rootGrid, 
                            itemPrefeb, 
                            FindUiText(eUIText.UI_Common_HighScoreTitle), 
                            ScoreTextUtil.ScoreToText(player.HighScore)); 
        // 최고 득점 순위
        AddRecordItem(rootGrid, 
                            itemPrefeb, 
                            FindUiText(eUIText.UI_Common_TotalRankTitle), 
                            (int)player.HighScore, true); 
        // 최고 득점 전투기
        AddRecordItem(rootGrid, 
                            itemPrefeb, 
                            FindUiText(eUIText.UI_Common_HighScoreFighterTitle), 
                            player.HighScoreFlight);
        // 최고 처치 수
        AddRecordItem(rootGrid, 
                            itemPrefeb, 
                            FindUiText(eUIText.UI_Common_HighKillTitle), 
                            ScoreTextUtil.CountToText(player.HighKill)); 
        // 최고 보스처치 수
        AddRecordItem(rootGrid, 
                            itemPrefeb, 
                            FindUiText(eUIText.UI_Common_HighBossKillTitle), 
                            ScoreTextUtil.CountToText(player.HighBossKill)); 
        // 그룹 위너
        AddRecordItem(rootGrid,
                            itemPrefeb,
                            FindUiText(eUIText.UI_Common_GroupKingTitle), 
                            ScoreTextUtil.CountToText(player.GroupKing)); 
        // 파티 순위
        if(Global.Instance.RecentPlayGroupRecord != null)
        {
            // The party rank row exists only when a recent group record is present at the first
            // fill; since later calls only refresh, a record that appears afterwards does not add
            // this row.
            AddRecordItem(rootGrid, 
                                itemPrefeb, 
                                FindUiText(eUIText.UI_Common_PartyRank), 
                                Global.Instance.RecentPlayGroupRecord.Rank); 
        }
	}



    // 그룹 기록 표시
	public void PartyRecordUpdate(GameObject rootGrid, GameObject itemPrefeb)
	{
        // Same refresh-only path as the player list: a grid that already has children keeps its
        // rows and only refreshes them.
        if(rootGrid.transform.childCount != 0)
        {
            for(int i = 0; i < rootGrid.transform.childCount; i++)
            {
                GameObject item = rootGrid.transform.GetChild(i).gameObject;
                PlayerRecordItemScript script = item.GetComponent<PlayerRecordItemScript>();
                if(null != script)
                {
                    script.Refresh();
                }
            }
            return;
        }

        // Without a recent group record nothing is added, so the grid stays empty and the next
        // call tries to fill it again.
        if(Global.Instance.RecentPlayGroupRecord != null)
        {
            // 그룹 순위
            AddRecordItem(rootGrid, itemPrefeb, 
                                FindUiText(eUIText.UI_Common_PartyRankTitle), 
                                Global.Instance.RecentPlayGroupRecord.Rank); 
            // 그룹 마지막 플레이 시간
            AddRecordItem(rootGrid, 
                                itemPrefeb, 
                                FindUiText(eUIText.UI_Common_PartyLastPlayTimeTitle), 
                                ScoreTextUtil.DateTimeToText(Global.Instance.RecentPlayGroupRecord.PlayDate)); 
            // 그룹 최고 득점
            AddRecordItem(rootGrid, 
                                itemPrefeb, 
                                FindUiText(eUIText.UI_Common_PartyHighScoreTitle), 
                                ScoreTextUtil.ScoreToText(Global.Instance.RecentPlayGroupRecord.GroupHighScore)); 
            // 그룹 최고 처치 수
            AddRecordItem(rootGrid, 
                                itemPrefeb, 
                                FindUiText(eUIText.UI_Common_PartyHighKillTitle), 
                                ScoreTextUtil.CountToText(Global.Instance.RecentPlayGroupRecord.GroupHighKill)); 
            // 그룹 최고 생존시간
            AddRecordItem(rootGrid, 
                                itemPrefeb, 
                                FindUiText(eUIText.UI_Common_PartyHighScoreTurn), 
                                ScoreTextUtil.RecordToText(Global.Instance.RecentPlayGroupRecord.GroupHighRecord)); 
            // 그룹 총 승리 수 
            AddRecordItem(rootGrid, 
                                itemPrefeb, 
                                FindUiText(eUIText.UI_Common_PartyHighTurnWin), 
                                ScoreTextUtil.WinCountToText(Global.Instance.RecentPlayGroupRecord.TotalTurnWin)); 
            // 그룹 마지막 승리 수 
            AddRecordItem(rootGrid, 
                                itemPrefeb, 
                                FindUiText(eUIText.UI_Common_PartyRecentTurnWin), 
                                ScoreTextUtil.WinCountToText(Global.Instance.RecentPlayGroupRecord.LastTurnWin)); 
            // 그룹 총 득점 
            AddRecordItem(rootGrid, 
                                itemPrefeb, 
                                FindUiText(eUIText.UI_Common_PartyTotalScoreTitle), 
                                ScoreTextUtil.ScoreToText(Global.Instance.RecentPlayGroupRecord.TotalGroupScore)); 
            // 그룹 총 플레이 횟수 
            AddRecordItem(rootGrid, 
                                itemPrefeb, 
                                FindUiText(eUIText.UI_Common_PartyPlayCountTitle), 
                                ScoreTextUtil.CountToText(Global.Instance.RecentPlayGroupRecord.TotalPlayCount));
           
        }
	}

    // UI Text 검색
    string FindUiText(eUIText enumValue)
    {
        // Looks up the display text for the enum value; a missing entry gives an empty title
        // instead of null, so the row is still created.
        QDataUIText uiText = GaldeVioDataMgr.Get.FindUIText(enumValue);
        if(uiText == null)
            return string.Empty;
        
        return uiText.Context;
    }
	
    // 리스트 아이템을 추가한다.
    PlayerRecordItemScript AddItem(GameObject rootGrid, GameObject itemPrefeb)
    {
                // 항목을 추가한다.
        GameObject itemObject = NGUITools.AddChild(rootGrid, itemPrefeb);
        // AddChild instantiates the prefab under rootGrid; a null result means no row is made and
        // callers skip it.
        if(null == itemObject)
            return null;

        PlayerRecordItemScript script = itemObject.GetComponent<PlayerRecordItemScript>();
        if(null == script)
        {
            // A row without the record script is destroyed so callers never receive an item they
            // cannot fill; Unity destroys it at the end of the frame, so it still counts as a
            // child until then.
            GameObject.Destroy(itemObject);
            return null;
        }
            
        return script;
    }
    
    /// <summary>
    /// Adds a row whose value is already formatted text, such as a count or score passed through
    /// ScoreTextUtil.
    /// </summary>
    void AddRecordItem(GameObject rootGrid, GameObject itemPrefeb, string strName, string strValue)
    {
        PlayerRecordItemScript script = AddItem(rootGrid, itemPrefeb);
        // Unity's bool conversion is false for a null or destroyed component, so a failed AddItem
        // simply adds nothing.
        if(script)
        {
            script.ChangeInfo(strName, strValue);
        }
    }
        
    /// <summary>
    /// Adds a row whose value is passed as an int; the player list uses it for the best-score
    /// aircraft ID.
    /// </summary>
    void AddRecordItem(GameObject rootGrid, GameObject itemPrefeb, string strName, int flightID)
    {
        PlayerRecordItemScript script = AddItem(rootGrid, itemPrefeb);
        if(script)
        {
            script.ChangeInfo(strName, flightID);
        }
    }
    
    /// <summary>
    /// Adds a row from an int score plus a flag; the player list calls it with true for the
    /// high-score rank row.
    /// </summary>
    void AddRecordItem(GameObject rootGrid, GameObject itemPrefeb, string strName, int nHighScore, bool bRank)
    {
        PlayerRecordItemScript script = AddItem(rootGrid, itemPrefeb);
        if(script)
        {
            script.ChangeInfo(strName, nHighScore, bRank);
        }
    }
    
}
