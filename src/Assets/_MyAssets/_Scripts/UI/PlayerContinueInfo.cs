/// <summary>
/// Holds one set of values used for continues, such as gold, the continue count, coupon counts, the
/// main ship level and the enemy destroy count. infoInstance builds a new instance on every access
/// instead of returning a shared one. Copy writes each value from another instance through GetSafty
/// and Set, so both instances keep their own wrapper objects.
/// </summary>
internal sealed class PlayerContinueInfo
{
	public bool flag;

	internal SafeInt64 goldSafeInt = new SafeInt64();

	internal SafeInt continueCnt = new SafeInt();

	internal SafeInt maxCoupon = new SafeInt();

	internal SafeInt haveCoupon = new SafeInt();

	internal SafeInt useCoupon = new SafeInt();

	internal SafeInt remainCoupon = new SafeInt();

	internal SafeFloat mainShipLevel = new SafeFloat();

	internal SafeInt enemyDestroyCount = new SafeInt();

	public static PlayerContinueInfo infoInstance
	{
		get
		{
			PlayerContinueInfo playerContinueInfo = new PlayerContinueInfo();
			return playerContinueInfo;
		}
	}

	public void Copy(PlayerContinueInfo info)
	{
		flag = info.flag;
		goldSafeInt.Set(info.goldSafeInt.GetSafty());
		continueCnt.Set(info.continueCnt.GetSafty());
		maxCoupon.Set(info.maxCoupon.GetSafty());
		haveCoupon.Set(info.haveCoupon.GetSafty());
		useCoupon.Set(info.useCoupon.GetSafty());
		remainCoupon.Set(info.remainCoupon.GetSafty());
		mainShipLevel.Set(info.mainShipLevel.GetSafty());
		enemyDestroyCount.Set(info.enemyDestroyCount.GetSafty());
	}
}
