/*
 * Check-in request whose two fields carry no QHashAttribute, and a reward response of currency and
 * item counts.
 */
using System;

[System.Serializable]
public class REQ_CHECKIN
{
    public string userid;
    public string accesstoken;
}

[System.Serializable]
public class RES_CHECKIN
{
	public int GiftID;
	public int Core;
	public int Crystal;
    public int ItemScoreBonus;
    public int ItemMagneticShield;
    public int ItemRiskControl;
    public int ItemBossBomb;
    public int ItemHyperBooster;
    public int ItemBomb;
    public int ItemSlowTime;
    public int GoldCardKing;        // 극강의 플레이어(골드카드)를 이용하여 출석체크를 체크할 시. 마지막 보상
}
