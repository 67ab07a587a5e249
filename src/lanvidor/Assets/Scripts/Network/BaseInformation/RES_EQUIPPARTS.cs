/*
 * Request to put a parts ID into slot index of a flight; the response returns flight ID, index and
 * parts ID.
 */
using System;

[System.Serializable]
public class REQ_EQUIPPARTS
{
    [QHashAttribute]
    public string userid;
    [QHashAttribute]
    public int flightid;
    [QHashAttribute]
    public int index;
    [QHashAttribute]
    public int partsid;
    [QHashAttribute]
    public string accesstoken;
}

[System.Serializable]
public class RES_EQUIPPARTS
{
    public int FlightID;
    public int Index;
    public int PartsID;
}
