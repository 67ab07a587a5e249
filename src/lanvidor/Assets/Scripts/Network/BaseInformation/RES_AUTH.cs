using System.Collections.Generic;

/// <summary>
/// kakaotoken and friends carry both attributes and appid only QCryptAttribute. devicename, osinfo,
/// macaddr and playerKey are unmarked.
/// </summary>
[System.Serializable]
public class REQ_AUTH
{
    [QHashAttribute]
    public string userid;
    [QCryptAttribute]
    [QHashAttribute]
    public string kakaotoken;
    [QHashAttribute]
    public string clientversion;
    [QCryptAttribute]
    [QHashAttribute]
    public string friends;
    public string devicename;
    public string osinfo;
    [QCryptAttribute]
    public string appid;
    public string macaddr;
    public string playerKey;
}

[System.Serializable]
public class RES_AUTH
{
    public string AccessToken;                  // access token
    public string GameServer;
    public string Version;
    public string WMGuid;
    public string WMAuth;
    public List<NoticeInfo> Notice;

    /// <summary>
    /// Unlike the fields above, Coupon is an auto-property. A serializer that reads only fields
    /// leaves it false.
    /// </summary>
    public bool Coupon { get; set; }                     // 쿠폰 사용버튼을 게임에서 없애고 캐릭터 상점에 쿠폰 버튼을 만들었으나 장기적으로 나중에 없앨 수도 있으므로
                                                // 현재 부가 기능에 사용되는 클래스에 쿠폰보내는 곳에 서버 통신(쿠폰 선물 구매내기)을 넣어서 처리함.
}

[System.Serializable]
public class NoticeInfo
{
    public string ID;
    public System.DateTime StartTime { get; set; }
    public System.DateTime EndTime { get; set; }
    public NoticeType Type { get; set; }
    public NoticeShowType Show { get; set; }
    public NoticeTarget Target { get; set; }
    public string Message { get; set; }
}
