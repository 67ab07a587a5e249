/*
 * Gacha request; consecutive carries the draw count and continuecapsule marks a restart.
 */
using System;
using UnityEngine;

/// <summary>
/// 가챠 요청시.
/// </summary>
[Serializable]
public class REQ_GACHA
{
	[QHash]
	public String userid;
	[QHash]
	public int capsuletype;
	[QHash]
	public int consecutive;
	[QHash]
	public bool continuecapsule;
	[QHash]
    public String accesstoken;
};
