/*
 * Store item purchase request; all three fields carry QHashAttribute.
 */
using System;

[System.Serializable]
public class REQ_BUY_ITEM
{
    [QHashAttribute]
    public string userid;
    [QHashAttribute]
    public string store_item;
    [QHashAttribute]
    public string accesstoken;
}
