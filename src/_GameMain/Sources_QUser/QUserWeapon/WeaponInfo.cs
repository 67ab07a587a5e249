/// <summary>
/// Holds a weapon id and two support flags, and derives the rest by looking the id up in the data
/// manager on every property read. IsMaxUpgrade is true when NextUpgrade is 0 or when the plane's
/// MaxUpgradeWeapon is not above PartsLevel, for example 3 and 3. An unknown id logs an error, and
/// properties built on WeaponData then fail.
/// </summary>
public class WeaponInfo {
    int m_Id;

    public WeaponInfo()
    {
    }

    public WeaponInfo(WeaponInfo lWeaponInfo)
    {
        Id = lWeaponInfo.Id;
        bSupportLv1 = lWeaponInfo.bSupportLv1;
        bSupportLv2 = lWeaponInfo.bSupportLv2;

    }

    public int Id
    {
        get { return m_Id; }
        set { m_Id = value; }
    }

    public QDataUpGradeWeapon WeaponData
    {
        get
        {
            QDataUpGradeWeapon kData = GaldeVioDataMgr.Get.FindUpgradeWeaponData(Id);

            if (kData == null)
            {
                UnityEngine.Debug.LogError(string.Format("WeaponData is null: weaponId({0})", Id));
            }

            return kData;
        }
    }

    public bool IsMaxUpgrade
    {
        get
        {
            return WeaponData.NextUpgrade == 0 || !(GaldeVioDataMgr.Get.FindPlaneAbilityData(WeaponData.PlaneID).MaxUpgradeWeapon > WeaponData.PartsLevel);
        }
    }

    // 버튼 Sprite 활성화 여부
    public bool IsActivePartsLabel
    {
        get
        {
            return WeaponData.PartsLevel == 1 ? false : true;
        }
    }

    public bool bSupportLv1;

    public bool bSupportLv2;

    public QDataWeaponAddShot WeaponAddData
    {
        get
        {
            return GaldeVioDataMgr.Get.FindWeaponAddShotData(Id);
        }
    }

	
	
}
