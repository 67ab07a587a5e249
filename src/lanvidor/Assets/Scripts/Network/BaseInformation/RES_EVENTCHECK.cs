/*
 * Event check: the request sends user ID and token. The response gives an IsEvent flag, an
 * EventInfo list and a LineMessage string. Each EventInfo holds the ID, title, content and the
 * market, game and image links as string properties.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class REQ_EVENTCHECK
{
	[QHashAttribute]
    public string userid;
    [QHashAttribute]
    public string accesstoken;
}

[System.Serializable]
public class RES_EVENTCHECK
{
    public bool IsEvent;                                // 이벤트가 있으면 모든 이벤트 리스트를 보냄.
    public List<EventInfo> EventList;
    public string LineMessage;                          // 에러처리로 쓰는 메시지
}

[System.Serializable]
public class EventInfo
{
    public string EventID { get; set; }
    public string EventTitle { get; set; }
    public string EventContent { get; set; }
    public string AosMarketURL { get; set; }
    public string IosMarketURL { get; set; }
    public string GameURL { get; set; }
    public string ImageURL { get; set; }
}
