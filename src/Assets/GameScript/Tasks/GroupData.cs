/*
 * Holds one group's state as sent by the server and answers questions about its member slots, its
 * current battle and its ace. SetGroupInfo copies each response field, writes the group ID into
 * Global.Player, turns the relative EndDate seconds into an absolute EndTime from the local clock,
 * and then locks or unlocks ghost ships depending on whether every member slot is filled. Member
 * queries go through GetMemberID, GetFlightID and GetMemberScore, which map indexes 0 to 2 onto
 * the numbered fields and return null or 0 for any other index. Loops run up to
 * Global.MAX_GROUP_MEMBER.
 */
using UnityEngine;
using System;

//グループ情報
public class GroupData
{
    public string		GroupID;
    public string		Name;
    public string		Comment;
    public DateTime		CreateDate;
    /// <summary>
    /// Seconds left until the battle ends, as received; SetGroupInfo turns it into EndTime, and
    /// IsBattleResult treats 0 as already ended.
    /// </summary>
    public int			EndDate;
    public Int64		HighScore; //過去作戦サーバ最高
    public int			BossKillCount;
    public int			KillCount;
    public Int64		WeekHighScore; //週間作戦サーバ最高
    public int			WinScore;
    public int			PlayCount;
    public Int64		Score;
    public int			WeekKeepWin;
    public int			MemberPlayCount;
    public Int64		MemberScore;
    public Int64		MemberScore01;
    public Int64		MemberScore02;
    public Int64		MemberScore03;
    public string		Member01;
    public string		Member02;
    public string		Member03;
    public int			Flight01;
    public int			Flight02;
    public int			Flight03;
    public int			Reserved1;
    public int			Reserved2;
    public Int64		EnemyScore;
    public string		EnemyName;
    public int			EnemyKeepWin;
    public bool			Applied;
    public bool			ReservedFlag;
    public int			WeekHighKeepWin; // 先週
    public int			HighKeepWin; // 過去
    /// <summary>
    /// Absolute local end time, computed as the time SetGroupInfo ran plus EndDate seconds; with
    /// EndDate 3600 it lies one hour after receipt.
    /// </summary>
    public DateTime		EndTime;
    public StageData		StageData = new StageData(); // 対戦中の階層

    public GroupData()
    {

    }

    //対戦中
    public bool IsBattle()
    {
        // Reads the enemy name from Global.Group.groupData rather than from this instance; a null
        // or empty name means no battle.
        return string.IsNullOrEmpty(Global.Group.groupData.EnemyName ) == false;
    }

    // 隊長?
    public bool IsCaptain()
    {
        // The captain is whoever occupies slot 0 (Member01), checked here against the current
        // player's ID.
        if( Global.Player.UserID == Member01 )
        {
            return true;
        }

        return false;
    }

    public bool IsCaptain( int index )
    {
        // An out-of-range index gives null, which matches only when Member01 is also null.
        if( GetMemberID( index ) == Member01 )
        {
            return true;
        }

        return false;
    }

    // エース?
    public bool IsAce( int index )
    {
        // GetAceIndex returns 0 when all scores tie, so index 0 reports true even without a
        // distinct ace; IsHaveAce tells those cases apart.
        if( GetAceIndex() == index )
        {
            return true;
        }

        return false;
    }

    //戦闘結果
    public bool IsWin()
    {
        // A tie counts as a win: Score 500 against EnemyScore 500 returns true.
        return EnemyScore <= Score;
    }

    // パーティメンバーか
    public bool IsPartyMember( string id )
    {
        for( int i = 0; i < Global.MAX_GROUP_MEMBER; i++ )
        {
            if( GetMemberID( i ) == id )
            {
                return true;
            }
        }

        return false;
    }

    // ユーザ名を取得
    public string GetMemberName( int index )
    {
        string id = GetMemberID( index );

        if( id == null )
        {
            return null;
        }

        // The ID is looked up in friend data first; if it is missing there, the player's own ID
        // falls back to UserName and any other ID gives null.
        FriendData friendData = Global.Player.GetFriendData( id );

        if( friendData == null )
        {
            if( id == Global.Player.UserID )
            {
                return Global.Player.UserName;
            }
            else
            {
                return null;
            }
        }

        return friendData.m_Name;
    }

    public int GetMemberCount()
    {
        int count = 0;

        for( int i = 0; i < Global.MAX_GROUP_MEMBER; i++ )
        {
            string memberID = GetMemberID( i );
            // Null and empty IDs both count as vacant slots.
            if( string.IsNullOrEmpty(memberID) == false )
            {
                count++;
            }
        }

        return count;
    }

    public int GetMyIndex()
    {
        for( int i = 0; i < Global.MAX_GROUP_MEMBER; i++ )
        {
            if( Global.Player.UserID == GetMemberID( i ) )
            {
                return i;
            }
        }

        // -1 when the current player is in no slot.
        return -1;
    }

    // パーティメンバー全員揃っているか
    public bool IsMax()
    {
        // Counts non-null, non-empty IDs the same way as GetMemberCount; true only when that count
        // equals Global.MAX_GROUP_MEMBER.
        int count = 0;
        for( int i = 0; i < Global.MAX_GROUP_MEMBER; ++i )
        {
            if( null != GetMemberID(i) )
            {
                if( 0 < GetMemberID(i).Length )
                {
                    ++count;
                }
            }
        }

        if( count == Global.MAX_GROUP_MEMBER )
        {
            return true;
        }

        return false;
    }

    // メンバーID
    public string GetMemberID( int index )
    {
        switch( index )
        {
            case 0:
                return Member01;
            case 1:
                return Member02;
            case 2:
                return Member03;
            default:
                return null;
        }
    }

    // 機体ID
    public int GetFlightID( int index )
    {
        switch( index )
        {
            case 0:
                return Flight01;
            case 1:
                return Flight02;
            case 2:
                return Flight03;
            default:
                return 0;
        }
    }

    // スコア
    public Int64 GetMemberScore( int index )
    {
        switch( index )
        {
            case 0:
                return MemberScore01;
            case 1:
                return MemberScore02;
            case 2:
                return MemberScore03;
            default:
                return 0;
        }
    }

    // エースは誰か存在しているか
    public bool IsHaveAce()
    {
        // True as soon as any slot's score differs from slot 0's: scores 100, 100, 100 give false,
        // while 100, 100, 50 give true even though slot 0 is still the top scorer.
        Int64 lastScore = GetMemberScore( 0 );

        for( int i = 1; i < Global.MAX_GROUP_MEMBER; i++ )
        {
            if( lastScore != GetMemberScore( i ) )
            {
                return true;
            }
        }

        return false;
    }

    // エースは誰か
    public int GetAceIndex()
    {
        Int64 topScore = GetMemberScore( 0 );
        int index = 0;

        for( int i = 1; i < Global.MAX_GROUP_MEMBER; i++ )
        {
            // The strict comparison keeps the lowest index on ties: scores 50, 80, 80 give index
            // 1.
            if( topScore < GetMemberScore( i ) )
            {
                topScore = GetMemberScore( i );
                index = i;
            }
        }

        return index;
    }

	//戦闘リザルト
	public bool IsBattleResult()
	{
		// With no enemy there is no battle result to show.
		if( string.IsNullOrEmpty( EnemyName ) ){ return false; }

		TimeSpan time = EndTime - System.DateTime.Now;
        // A result is due when the server sent EndDate 0 or the computed EndTime has already
        // passed.
        if( EndDate == 0 || EndTime < System.DateTime.Now )
		{
            return true;
		}
		
		return false;
	}
	
    public void SetGroupInfo(RES_GROUP_INFO res_group_info)
    {
        // The player's own group ID is updated along with this object's.
        Global.Player.GroupID  = res_group_info.GroupID;
        GroupID				= res_group_info.GroupID;
        Name				= res_group_info.Name;
        Comment				= res_group_info.Comment;
        CreateDate			= res_group_info.CreateDate;
        EndDate				= res_group_info.EndDate;
        // EndTime is anchored to the local clock when the response is applied, then pushed forward
        // by EndDate seconds.
        EndTime				= System.DateTime.Now;
        EndTime				= EndTime.AddSeconds( EndDate );
        HighScore			= res_group_info.HighScore;
        BossKillCount		= res_group_info.BossKillCount;
        KillCount			= res_group_info.KillCount;
        WeekHighScore		= res_group_info.WeekHighScore;
        WinScore			= res_group_info.WinScore;
        WeekHighKeepWin		= res_group_info.WeekHighKeepWin;
        HighKeepWin			= res_group_info.HighKeepWin;
        WeekKeepWin			= res_group_info.WeekKeepWin;
        PlayCount			= res_group_info.PlayCount;
        Score				= res_group_info.Score;
        MemberPlayCount		= res_group_info.MemberPlayCount;
        MemberScore			= res_group_info.MemberScore;
        MemberScore01		= res_group_info.MemberScore01;
        MemberScore02		= res_group_info.MemberScore02;
        MemberScore03		= res_group_info.MemberScore03;
        Member01			= res_group_info.Member01;
        Member02			= res_group_info.Member02;
        Member03			= res_group_info.Member03;
        Flight01			= res_group_info.Flight01;
        Flight02			= res_group_info.Flight02;
        Flight03			= res_group_info.Flight03;
        EnemyScore			= res_group_info.EnemyScore;
        EnemyName			= res_group_info.EnemyName;
        EnemyKeepWin		= res_group_info.EnemyKeepWin;
        Applied             = res_group_info.Applied;

        // Ghost ships stay locked while the group is not full; this runs last so IsMax sees the
        // new member IDs.
        bool isLock         = !IsMax();
        SetLockGhost( isLock );
    }
    
    public static void SetLockGhost( bool isLock )
    {
        // Only Ghost1's lock follows isLock; Ghost2 to Ghost4 are set to locked exactly when not
        // bought, and are touched only if Ghost1 exists.
        MainShipInfo bangoChan1 = Global.Player.Inventory.FindMainShipByType( MAIN_PLANE_TYPE.Ghost1 );
        if( bangoChan1 != null )
        {
            bangoChan1.IsLocked = isLock;
            MainShipInfo bangoChan2 = Global.Player.Inventory.FindMainShipByType( MAIN_PLANE_TYPE.Ghost2 );
            
            if( bangoChan2 != null )
            {
                bangoChan2.IsLocked = ! bangoChan2.IsBuy;
            }
            
            bangoChan1 = Global.Player.Inventory.FindMainShipByType( MAIN_PLANE_TYPE.Ghost3 );
            
            if( bangoChan1 != null )
            {
                bangoChan1.IsLocked = ! bangoChan1.IsBuy;
            }
            
		   bangoChan1 = Global.Player.Inventory.FindMainShipByType( MAIN_PLANE_TYPE.Ghost4 );		

            if( bangoChan1 != null )
            {			
		       bangoChan1.IsLocked = ! bangoChan1.IsBuy;		
	        }
        }
    }
}
