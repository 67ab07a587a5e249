/*
 * Request for accepting a message; every field carries QHashAttribute.
 */
using System;

[System.Serializable]
public class REQ_ACCEPT_MSG
{
    [QHashAttribute]
    public string userid;
    [QHashAttribute]
    public string msgid;
    [QHashAttribute]
    public bool accept;
    [QHashAttribute]
    public string accesstoken;    
}
