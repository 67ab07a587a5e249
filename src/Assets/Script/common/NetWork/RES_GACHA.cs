/*
 * Gacha response; Gacharesult reads each reward's RewardType as a CapsuleReward value, along with
 * its ID and total count.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 가챠 응답시.
/// </summary>
[System.Serializable]
public class CapsuleRewardInfo
{
	public int RewardType;
	public int RewardID;
	public int TotalCount;
};

[System.Serializable]
public class RES_GACHA
{
	public int Core;
	public int Crystal;
	public List<CapsuleRewardInfo> CapsuleRewardList = new List<CapsuleRewardInfo>();
};
