using System;

[Serializable]
public class RES_ACCEPT_MSG
{
    /// <summary>
    /// MsgID shares its name with msgid in REQ_ACCEPT_MSG. Every reward count here is an int.
    /// </summary>
    public string MsgID;
    public int GiftBoxID;
    public int Star;
    public int Core;
    public int Crystal;
    public int ItemScoreBonus;
    public int ItemMagneticShield;
    public int ItemRiskControl;
    public int ItemBossBomb;
    public int ItemHyperBooster;
    public int ItemGigaBooster;
    public int ItemSlowTime;
    public int ItemBomb;
    public int NextStarSec;
    public string GroupID;
    public string Message;               // 보낸 사람이 등급변경상점으로 바로가기 버튼을 누르고 등급이 높아지면 받게됨.
    /// <summary>
    /// The only nested object in this response.
    /// </summary>
    public MainFlightInfo FlightData;    // 주력함을 팔아서 ItemBossBomb 을 받았는데 보내기 전에 새로운 주력 함을 뽑았으면, 추가로 받았던 주력함을 새로 교체해주어야 함.
}
