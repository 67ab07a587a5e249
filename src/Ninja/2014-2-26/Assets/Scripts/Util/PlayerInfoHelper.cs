/*
 * Builds a player's ship records from game data. A main ship gets its plane ID and the weapon,
 * ability and bomb part IDs for the given levels. A sub ship gets its ID and upgrade ID. The first
 * lookup through GaldeVioDataMgr.Get turns the type into an ID, and that ID keys each lookup by
 * level.
 */
using UnityEngine;

public class PlayerInfoHelper {

  public static MainShipInfo CreateMainShip(int idx, MAIN_PLANE_TYPE planeType, int weaponLevel, int abilityLevel, int bombLevel)
  {
    QDataPlaneAbility planeAbility = GaldeVioDataMgr.Get.FindPlaneAbilityData(planeType);
    // 機体ID
    int tmpPlaneId = planeAbility.PlaneID;

    QDataUpGradeWeapon weaponUpgrade = GaldeVioDataMgr.Get.FindUpgradeWeaponData(tmpPlaneId, weaponLevel);
    // 武器パーツID
    int tmpWeaponId = weaponUpgrade.PartsID;

    QDataUpGradeAbility abilityUpgrade = GaldeVioDataMgr.Get.FindUpgradeAbilityData(tmpPlaneId, abilityLevel);
    // 能力パーツID
    int tmpAbilityId = abilityUpgrade.PartsID;

    QDataUpGradeBomb bombUpgrade = GaldeVioDataMgr.Get.FindUpgradeBombData(tmpPlaneId, bombLevel);
    // ボンバーパーツID
    int tmpBombId = bombUpgrade.PartsID;

    return new MainShipInfo {
      Idx = idx,
      Id = tmpPlaneId,
      aeBullet = new WeaponInfo { Id = tmpWeaponId },
      aeAbility = new AbilityInfo { Id = tmpAbilityId },
      aeBomb = new BombInfo { Id = tmpBombId },
    };
  }

  public static SubShipInfo CreateSubShip(int idx, SUB_TYPE subType, int level)
  {
    int tmpSubId = -1;

    QDataSubAbility subAbility = GaldeVioDataMgr.Get.FindSubAbilityData(subType);
    // The -1 set above is replaced by the looked-up sub ID before use.
    tmpSubId = subAbility.SubID;
    // LevelId holds the upgrade record's ID, not the level number passed in.
    QDataUpGradeSub subUpgrade = GaldeVioDataMgr.Get.FindUpgradeSubData(tmpSubId, level);
    return new SubShipInfo {
      Idx = idx,
      Id = tmpSubId,
      LevelId = subUpgrade.UpgradeID,
    };
  }

}
