/// <summary>
/// Continue request with hashed user, stage and token, and a response with Core, Crystal,
/// percentage values and flags; neither class has the Serializable attribute, unlike the other
/// types here.
/// </summary>
public class REQ_CONTINUE
{
    [QHashAttribute]
    public string userid;
    [QHashAttribute]
    public int stage;
    [QHashAttribute]
    public string accesstoken;
}

public class RES_CONTINUE
{
    public int Core;
    public int Crystal;
    public int StarExpPct;
    public int ScoreItemPct;
    public int CorePct;
    public int FeverItemPct;
    public int PlayerRewardItemPct;
    public int BomberRewardItemPct;
    public bool IncreasingExpByEE;
    public bool IncreasingExpByBuff;
    public bool CoolDownBuster;
    public bool CoolDownBooster;
    public bool IsGoldCard;
}
