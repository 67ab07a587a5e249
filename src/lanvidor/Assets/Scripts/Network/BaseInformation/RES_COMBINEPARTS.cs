/*
 * Request to combine partsa with partsb; the response returns Core, the new parts ID and a parts
 * list as one string.
 */
using System;

[System.Serializable]
public class REQ_COMBINEPARTS
{
    [QHashAttribute]
    public string userid;
    [QHashAttribute]
    public int partsa;
    [QHashAttribute]
    public int partsb;
    [QHashAttribute]
    public string accesstoken;
}

[System.Serializable]
public class RES_COMBINEPARTS
{
    public int	 Core;
    public int	 NewPartsID;
    public string PartsList;
}
