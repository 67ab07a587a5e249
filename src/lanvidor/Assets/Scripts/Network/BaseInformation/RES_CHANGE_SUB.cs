/// <summary>
/// Same shape as the main flight change, but the response returns a SubFlightInfo. The _FORCE types
/// add no fields to their bases.
/// </summary>
[System.Serializable]
public class REQ_CHANGE_SUB_FORCE : REQ_CHANGE_SUB
{
}

[System.Serializable]
public class RES_CHANGE_SUB_FORCE : RES_CHANGE_SUB
{
}

[System.Serializable]
public class REQ_CHANGE_SUB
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
public class RES_CHANGE_SUB
{
    public int Core;
    public int Crystal;
    public int LockIDX;
    public int DelFIDX;
    public int ResetIDX;
    public SubFlightInfo NewFlight;
}
