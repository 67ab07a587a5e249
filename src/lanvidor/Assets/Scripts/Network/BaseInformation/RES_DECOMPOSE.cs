using System;

/// <summary>
/// The aircraft is chosen by flight_idx, and FlightIdx in the response carries the same index name.
/// </summary>
[System.Serializable]
public class REQ_DECOMPOSE
{
    [QHashAttribute]
    public string userid;
    [QHashAttribute]
    public int flight_idx;
    [QHashAttribute]
    public string accesstoken;
}

[System.Serializable]
public class RES_DECOMPOSE
{
    public int Star;             //문구: Star(양),
    public int Core;
    public int Crystal;
    public int NextStarSec;
    public int FlightIdx;        // 분해를 한 항공기의 인덱스 -- 출격함 화면에서 화면 업데이트를 해주어야 함.(HUDPlayer.OnFinishStar)
}
