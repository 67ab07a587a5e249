/*
 * Coupon request with hashed user and token; the response returns only Crystal.
 */
using System;

[System.Serializable]
public class REQ_COUPON
{
    [QHashAttribute]
    public string userid;
    [QHashAttribute]
    public string accesstoken;
}

[System.Serializable]
public class RES_COUPON
{
    public int Crystal;
}
