/*
 * Package purchase request with user, condition, package, scene type and token, each carrying
 * QHashAttribute.
 */
using System;

[System.Serializable]
public class REQ_BUYPACKAGEITEM_V31
{
    [QHashAttribute]
    public string userid;
    [QHashAttribute]
    public string conditionID;
    [QHashAttribute]
    public int packageid;
    [QHashAttribute]
    public string scene_type;
    [QHashAttribute]
    public string accesstoken;
}
