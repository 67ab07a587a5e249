/// <summary>
/// Holds an upgrade-ability id and two shield support flags. AbilityData looks the id up in
/// GaldeVioDataMgr on every read, and IsMaxUpgrade checks that row.
/// </summary>
public class AbilityInfo {
    int m_Id;

    public AbilityInfo()
    {
    }

    public AbilityInfo(AbilityInfo lAbilityInfo)
    {
        Id = lAbilityInfo.Id;
        bShieldSupportLv1 = lAbilityInfo.bShieldSupportLv1;
        bShieldSupportLv2 = lAbilityInfo.bShieldSupportLv2;
    }

    public int Id
    {
        get { return m_Id; }
        set { m_Id = value; }
    }

    public QDataUpGradeAbility AbilityData
    {
        get
        {
            QDataUpGradeAbility kData = GaldeVioDataMgr.Get.FindUpgradeAbilityData(Id);

            if (kData == null)
            {
                UnityEngine.Debug.LogError(string.Format("AbilityData is null: abilityId({0})", Id));
            }

            return kData;
        }
    }

    public bool IsMaxUpgrade
    {
        get
        {
            // Maxed when NextUpgrade is 0, or when PartsLevel reaches the plane's
            // MaxUpgradeAbility: max 5 and level 5 give true, level 4 gives false.
            return AbilityData.NextUpgrade == 0 || !(GaldeVioDataMgr.Get.FindPlaneAbilityData(AbilityData.PlaneID).MaxUpgradeAbility > AbilityData.PartsLevel);
        }
    }

    public bool bShieldSupportLv1;

    public bool bShieldSupportLv2;
}
