/// <summary>
/// Keeps a bomb upgrade id and two support flags, reading its QDataUpGradeBomb row afresh on each
/// access, as AbilityInfo does.
/// </summary>
public class BombInfo {
    int m_Id;

    public BombInfo()
    {
    }

    public BombInfo(BombInfo lBombInfo)
    {
        Id = lBombInfo.Id;
        bSupportLv1 = lBombInfo.bSupportLv1;
        bSupportLv2 = lBombInfo.bSupportLv2;
    }

    public int Id
    {
        get { return m_Id; }
        set { m_Id = value; }
    }

    public QDataUpGradeBomb BombData
    {
        get
        {
            QDataUpGradeBomb kData = GaldeVioDataMgr.Get.FindUpgradeBombData(Id);

            if (kData == null)
            {
                UnityEngine.Debug.LogError(string.Format("BombData is null: bombId({0})", Id));
            }

            return kData;
        }
    }

    public bool IsMaxUpgrade
    {
        get
        {
            // True when NextUpgrade is 0 or PartsLevel is not below the plane's MaxUpgradeBomb,
            // e.g. max 3 and level 3.
            return BombData.NextUpgrade == 0 || !(GaldeVioDataMgr.Get.FindPlaneAbilityData(BombData.PlaneID).MaxUpgradeBomb > BombData.PartsLevel);
        }
    }

    public bool bSupportLv1;

    public bool bSupportLv2;
}
