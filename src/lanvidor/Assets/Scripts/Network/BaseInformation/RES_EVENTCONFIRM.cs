/*
 * Confirms one event by ID for a user; the response returns an EventID.
 */
using System;

[System.Serializable]
public class REQ_EVENTCONFIRM
{
    [QHashAttribute]
    public string userid;
    [QHashAttribute]
    public string accesstoken;
    [QHashAttribute]
    public string eventid;
}

[System.Serializable]
public class RES_EVENTCONFIRM
{
    public string EventID;
}
