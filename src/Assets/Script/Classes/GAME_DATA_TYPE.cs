/// <summary>
/// Numbers the kinds of game data tables, from eNone = 0 to eMax, with no member given its own
/// value, so each number is the member's position. eMax comes last, so its value equals the count
/// of the members before it and can serve as a count. A kind inserted anywhere before eMax
/// renumbers every later member, including the Hell kinds, eContinue and eCrystalTicket.
/// </summary>
public enum GAME_DATA_TYPE
{
    eNone,
    eBossAbility,
    eBossSkill,
    eBossPartsAbility,

    eEnemyAbility,
    eEnemyAppearEasy,
    eEnemyAppear,
    eEnemyAppear1,
    eEnemyAppear2,
    eEnemyAppear3,
    eEnemyAppear4,

    eBossAppear,
    eBossAppearEasy,

    eStreamAppear,

    eBoosterAppear,
    eBoosterAppear1,

    eHyperAppear1,
    eHyperAppear2,
    eHyperAppear3,

    eTutorial2Appear,
    eTutorial3Appear,
    eTutorial4Appear,
    eTutorial5Appear,

    eLootItem,
    eLootZem,

    eInGameItem,
    eStoreItem,

    //MainPlane ----------------
    ePlaneAbility,
    eUpgradeWeapon,
    eUpgradeAbility,
    eUpgradeBomb,
    eWeaponAddShot,

    eSubAbility,
    eUpgradeSub,


    eStore,
    eGiftBox,
    eFriendList,
    eUItext,
    eSNSMessage,
    eMessage,
    eSysMessage,
    eInAppBilling,
    eTodayMission,
    eHelperTip,
    eStageLeveling,
    ePlayerRank,
    eWinCountGift,
    eLinkList,
    eKaKaoSysMsg,
    eEventRewardTYpe,

    eBossHPLineCount,
    ePartsAbility,
    eLootParts,
    ePartsGradeValue,
    ePartsChance,
    eMission,
    eGachaGoldCapsule,
    eGachaCapsuleChance,

    eEnemyAppearHell,
    eBossAppearHell,
    eHellStageLeveling,
    eHellEnemyAbility,
    eHellBossAbility,
    eHellBossSkill,
    eLootPartsHell,
    eLootPartsHellHeavyGunner,

	eContinue,
	eCrystalTicket,
	
    eMax
}
