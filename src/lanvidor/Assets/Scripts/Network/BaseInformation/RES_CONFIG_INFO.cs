/*
 * Config fetch: the request sends a user ID and token, and the response returns a ControlInfo
 * switch list and a ShopInfo list. Each ShopInfo has a shop type, table ID, price rule and start
 * and end dates. ControlType and ShopType hold only const ints, which are compile-time values and
 * are not part of any serialized instance data.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ControlType
{
    public const int ePARTS_EQUIP = 1;
    public const int eSKILL_UPGRADE = 2;
    public const int eHELLMODE = 3;
    public const int eFINDPW = 4;
}

[Serializable]
public class ControlInfo
{
    /// <summary>
    /// Type and Value are auto-properties, not fields, unlike the request fields here.
    /// </summary>
    public int Type { get; set; }
    public bool Value { get; set; }
}

[Serializable]
public class ShopType
{
    /// <summary>
    /// Eleven codes from 0 to 10 with no gaps.
    /// </summary>
    public const int eBASE = 0;                             // 기본 타입
    public const int eSALE = 1;                             // 할인
    public const int eEVENT = 2;                            // 이벤트
    public const int ePACKAGE = 3;                          // 보물상자(패키지)
    public const int eBUYINCRYSTAL = 4;                     // 크리스탈 충전
    public const int eQGOLD = 5;                            // Qgold 충전
    public const int eDEPOSIT = 6;                          // 대량충전
    public const int eSTARPACK = 7;                         // 스타항공팩
    public const int ePERIODITEMBASE = 8;                   // 기간제아이템-느릿
    public const int ePACKAGESELECT = 9;                    // 만물보상팩
    public const int ePERIODITEMBASE_VIP = 10;              // 기간제아이템-VIP
}

[Serializable]
public class ShopInfo
{
    public string ID { get; set; }       
    public int Type { get; set; }
    public int TableID { get; set; }
    public int PriceRule { get; set; }
    /// <summary>
    /// StartDate and EndDate give the entry's active window as DateTime properties.
    /// </summary>
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
}

[System.Serializable]
public class REQ_CONFIG_INFO
{
    [QHashAttribute]
    public string userid;
    [QHashAttribute]
    public string accesstoken;
}

[System.Serializable]
public class RES_CONFIG_INFO
{
    //ControlList (ID Value)
    public List<ControlInfo> Control;

    //SaleType (ShopType ShopID TableID EndDate)
    //SpecialSale : ShopSpecialSaleType.csv
    public List<ShopInfo> Shop;
}
