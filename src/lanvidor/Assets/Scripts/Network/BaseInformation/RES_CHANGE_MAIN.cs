/*
 * Request and response for replacing a main flight. The _FORCE types inherit every field and add
 * none, so they serialize the same way and differ only by type. The response carries balances,
 * three index values and a MainFlightInfo.
 */
using System;

[System.Serializable]
public class REQ_CHANGE_MAIN_FORCE : REQ_CHANGE_MAIN
{
}

[System.Serializable]
public class RES_CHANGE_MAIN_FORCE : RES_CHANGE_MAIN
{
}

[System.Serializable]
public class REQ_CHANGE_MAIN
{
    [QHashAttribute]
    public string userid;
    [QHashAttribute]
    public int flight_idx;
    [QHashAttribute]
    public int change_id;
    [QHashAttribute]
    public string accesstoken;
}

[System.Serializable]
public class RES_CHANGE_MAIN
{
    public int Core;
    public int Crystal;
    public int LockIDX;
    public int DelFIDX;
    public int ResetIDX;
    public MainFlightInfo NewFlight;
}
