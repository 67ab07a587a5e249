/*
 * Holds a player's friend list and invite list of FriendData plus a friendliness point value. The
 * constructor starts both lists empty, and FindFriend looks only in the friend list.
 */
using System.Collections.Generic;

/// <summary>
/// 친구 목록 정보 클래스
/// </summary>
public class FriendInfo
{
    List<FriendData> m_friendList;
    public List<FriendData> FriendDataList
    {
        get { return m_friendList; }
        set { m_friendList = value; }
    }

    List<FriendData> m_inviteFriendList;
    public List<FriendData> InviteFriendDataList
    {
        get { return m_inviteFriendList; }
        set { m_inviteFriendList = value; }
    }

    /// <summary>
    /// 친밀도
    /// </summary>
    public int FriendlyPoint
    {
        set { m_friendlyPoint = value; }
        get { return m_friendlyPoint; }
    }
    int m_friendlyPoint = 0;

    public FriendInfo()
    {
        FriendDataList = new List<FriendData>();
        InviteFriendDataList = new List<FriendData>();
    }

    public FriendData FindFriend(string id)
    {
        // Returns the first entry whose m_Key equals id, or null if none matches. If
        // FriendDataList was set to null, Find throws instead.
        FriendData result = FriendDataList.Find(d => d.m_Key == id);
        return result;
    }

}
