/*
 * Plain data record of a user's ID, nickname, session values, entry and login-streak state,
 * country and last processing date.
 */
using System;

public class UserInfo
{
    public string UserID;
    public string NickName;
    public int Session;
    public long SessionID;
    public bool IsEntered;
    public int ContinueLoginCount;
    public string CurrentCountry;

    public DateTime LastProcessDate;
}
