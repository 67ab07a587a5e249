/*
 * Sums the stat bonuses of the parts fitted to the current main ship and exposes them as
 * properties for gameplay code. The constructor subscribes to three events on
 * Global.Player.GameInfo. At play start SetPartsInfoAbility zeroes most totals, walks the ship's
 * part list skipping unsupported entries, and passes each part to CheckPartsAbility. That method
 * mostly adds effect values to the totals, and for some effects also pushes the new values into
 * the Player object's weapon components. A boss appearing adds a per-boss main-shot bonus, and its
 * disappearance takes that bonus away. BonusGoldPercent and BonusScorePercent are zeroed only by
 * the constructor, not at play start.
 */
using UnityEngine;
using System.Collections;

public partial class InGamePartsInfo
{
    /// <summary>
    /// Boss family IDs, compared with bossID / 100: boss ID 100205 divides to 1002 and matches
    /// EARTHQUAKE_BOSS1_ID.
    /// </summary>
    private const int POIDEN_DEMON_ID                = 1000;
    private const int TANUKI_YOUKAI_ID               = 1001;
    private const int EARTHQUAKE_BOSS1_ID            = 1002;
    private const int DATSUGOKU_BOSS1_ID             = 1003;
    private const int LOVE_MIKO_ID                   = 1005;

    /// <summary>
    /// The supported PartsAbilityInfo entries applied at the most recent play start.
    /// </summary>
    public ArrayList partsList;
    /// <summary>
    /// Per-boss main-shot bonuses summed from the Amplify effects' second value; they count toward
    /// MainShotDamage only while the matching boss is present.
    /// </summary>
    private int amplifyDarkStalk;
    private int amplifyRollingHunter;
    private int amplifyDestroyer;
    private int amplifyFlameLord;
    private int amplifyTrinity;
    /// <summary>
    /// The bonus currently added to MainShotDamage, kept so OnBossDisappeared can subtract exactly
    /// that amount.
    /// </summary>
    private int currentBossAmplify;
    
    private int mainShotDamage;
    private int addShotDamage;
    private int bombDamage;
    private float magneticRange;
    private float riskShotRange;
    private float timeShiftCoolTime;
    private float bombShieldTime;
    private int bonusGoldPercent;
    private int bonusScorePercent;
    private int sucideBombDamage;
    private bool isActiveSucideBomb;
    private int subPlaneDamage;
    private int enemyBulletSpeed;
    private int mainShotBPChargeRate;
    private int bossStunnerCoolTime;
    private int superShotDamage;
    private bool isSuperShotMode;
    private int addBombBpChargePenalty;
    private int addShotCoolTimeIncrease;
    /// <summary>
    /// Assigned rather than summed, so the last Huntress part processed sets it.
    /// </summary>
    private int changeAddShotPlaneID; 

    public int MainShotDamage
    {
        get { return mainShotDamage; }
        set { mainShotDamage = value; }
    }
    
    public int AddShotDamage
    {
        get { return addShotDamage; }
        set { addShotDamage = value; }
    }
    public int BombDamage
    {
        get { return bombDamage; }
        set { bombDamage = value; }
    }
    public float MagneticRange
    {
        get { return magneticRange; }
        set { magneticRange = value; }
    }
    public float RiskShotRange
    {
        get { return riskShotRange; }
        set { riskShotRange = value; }
    }
    public float TimeShiftCoolTime
    {
        get { return timeShiftCoolTime; }
        set { timeShiftCoolTime = value; }
    }
    
    public float BombShieldTime
    {
        get { return bombShieldTime; }
        set { bombShieldTime = value; }
    }
    public int BonusGoldPercent
    {
        get { return bonusGoldPercent; }
        set { bonusGoldPercent = value; }
    }
    public int BonusScorePercent
    {
        get { return bonusScorePercent; }
        set { bonusScorePercent = value; }
    }
    
    public int SucideBombDamage
    {
        get { return sucideBombDamage; }
        set { sucideBombDamage = value; }
    }
    public bool IsActiveSucideBomb
    {
        get { return isActiveSucideBomb; }
        set { isActiveSucideBomb = value; }
    }
    public int SubPlaneDamage
    {
        get { return subPlaneDamage; }
        set { subPlaneDamage = value; }
    }
    public int EnemyBulletSpeed
    {
        get { return enemyBulletSpeed; }
        set { enemyBulletSpeed = value; }
    }
    
    public int MainShotBPChargeRate
    {
        get { return mainShotBPChargeRate; }
        set { mainShotBPChargeRate = value; }
    }
    
    public int BossStunnerCoolTime
    {
        get { return bossStunnerCoolTime; }
        set { bossStunnerCoolTime = value; }
    }
    
    public int SuperShotDamage
    {
        get { return superShotDamage; }
        set { superShotDamage = value; }
    }
    public bool IsSuperShotMode
    {
        get { return isSuperShotMode; }
        set { isSuperShotMode = value; }
    }
    public int AddBombBpChargePenalty
    {
        get { return addBombBpChargePenalty; }
        set { addBombBpChargePenalty = value; }
    }
    public int AddShotCoolTimeIncrease
    {
        get { return addShotCoolTimeIncrease; }
        set { addShotCoolTimeIncrease = value; }
    }
    public int ChangeAddShotPlaneID
    {
        get { return changeAddShotPlaneID; }
        set { changeAddShotPlaneID = value; }
    }
    
    public InGamePartsInfo()
    {
        partsList = new ArrayList();
        // Both groups of totals start at zero; later plays reset only the group zeroed by
        // InitValueInfo.
        InitValueInfo();
        InitRemainValueInfo();
        // Play start reapplies the parts, and boss events add or remove the amplify bonus.
        Global.Player.GameInfo.OnPlayerPlay	+= SetPartsInfoAbility;
        Global.Player.GameInfo.OnBossAppear	+= OnBossAppeared;
        Global.Player.GameInfo.EventBossDisappeared	+= OnBossDisappeared;
    }
    
    private void InitValueInfo()
    {
        MainShotDamage = 0;
        AddShotDamage = 0;
        BombDamage = 0;
        MagneticRange = 0;
        RiskShotRange = 0;
        TimeShiftCoolTime = 0;
        BombShieldTime = 0;
        SucideBombDamage = 0;
        IsActiveSucideBomb = false;
        SubPlaneDamage = 0;
        EnemyBulletSpeed = 0;
        MainShotBPChargeRate = 0;
        BossStunnerCoolTime = 0;
        currentBossAmplify = 0;
        amplifyDarkStalk = 0;
        amplifyRollingHunter = 0;
        amplifyDestroyer = 0;
        amplifyFlameLord = 0;
        amplifyTrinity = 0;
        SuperShotDamage = 0;
        IsSuperShotMode = false;
        AddBombBpChargePenalty = 0;
        AddShotCoolTimeIncrease = 0;
        ChangeAddShotPlaneID = 0;
    }
    
    private void InitRemainValueInfo()
    {
        BonusGoldPercent = 0;
        BonusScorePercent = 0;
    }

    // ゲーム開始時、現在の機体に装着されたパーツの機能を適用
    private void SetPartsInfoAbility()
    {
        // Totals must be zeroed before re-summing, or each play would stack the bonuses again;
        // this also clears currentBossAmplify.
        InitValueInfo();
        partsList.Clear();

        foreach (PartsAbilityInfo partsInfo in Global.Player.GameInfo.CurrentMainShip.arSetList)
        {
            if (partsInfo.Unsupported)
                continue;

            partsList.Add(partsInfo);
            CheckPartsAbility(partsInfo.partsData);
        }
    }

    #region パーツ機能チェッカー

    private void CheckPartsAbility(QDataPartsAbility partsAbility)
    {
        // The switch has no default, so any other effect changes nothing.
        PARTS_EFFECT partsEffect = partsAbility.PartsEffect;
        switch (partsEffect)
        {
            case PARTS_EFFECT.MainShotDamageIncrease:
                MainShotDamageIncrease(partsAbility);
                break;
            case PARTS_EFFECT.AddShotDamageIncrease:
                AddShotDamageIncrease(partsAbility);
                break;
            case PARTS_EFFECT.SubPlaneDamageIncrease:
                SubPlaneDamageIncrease(partsAbility);
                break;
            case PARTS_EFFECT.RiskShotSensor:
                RiskShotSensor(partsAbility);
                break;
            case PARTS_EFFECT.BonusGold:
                BonusGold(partsAbility);
                break;
            case PARTS_EFFECT.BonusScore:
                BonusScore(partsAbility);
                break;
            case PARTS_EFFECT.BombDamageIncrease:
                BombDamageIncrease(partsAbility);
                break;
            case PARTS_EFFECT.BombChargeIncrease:
                BombChargeIncrease(partsAbility);
                break;
            case PARTS_EFFECT.BombShieldTimeIncrease:
                BombShieldTimeIncrease(partsAbility);
                break;
            case PARTS_EFFECT.MagneticRangeIncrease:
                MagneticRangeIncrease(partsAbility);
                break;
            case PARTS_EFFECT.TimeShiftCoolTimeDecrease:
                TimeShiftCoolTimeDecrease(partsAbility);
                break;
            case PARTS_EFFECT.BossStunnerCoolTimeDecrease:
                BossStunnerCoolTimeDecrease(partsAbility);
                break;
            case PARTS_EFFECT.SucideBomb:
                SucideBomb(partsAbility);
                break;
            case PARTS_EFFECT.SlowEnemyBullet:
                SlowEnemyBullet(partsAbility);
                break;
            case PARTS_EFFECT.MainShotDamageIncrease_A:
                // Combined effects use Value1 for the main shot and Value2 for the second stat.
                MainShotDamageIncrease(partsAbility.PartsEffectValue1);
                AddShotDamageIncrease(partsAbility.PartsEffectValue2);
                break;
            case PARTS_EFFECT.MainShotDamageIncrease_B:
                MainShotDamageIncrease(partsAbility.PartsEffectValue1);
                BonusGold(partsAbility.PartsEffectValue2);
                break;
            case PARTS_EFFECT.MainShotDamageIncrease_C:
                MainShotDamageIncrease(partsAbility.PartsEffectValue1);
                BombDamageIncrease(partsAbility.PartsEffectValue2);
                break;
            case PARTS_EFFECT.Amplify_MainShot_DarkStalk:
                // Amplify effects only store their bonus here; OnBossAppeared applies it.
                amplifyDarkStalk += partsAbility.PartsEffectValue2;
                break;
            case PARTS_EFFECT.Amplify_MainShot_RollingHunter:
                amplifyRollingHunter += partsAbility.PartsEffectValue2;
                break;
            case PARTS_EFFECT.Amplify_MainShot_Destroyer:
                amplifyDestroyer += partsAbility.PartsEffectValue2;
                break;
            case PARTS_EFFECT.Amplify_MainShot_FlameLord:
                amplifyFlameLord += partsAbility.PartsEffectValue2;
                break;
            case PARTS_EFFECT.Amplify_MainShot_Trinity:
                amplifyTrinity += partsAbility.PartsEffectValue2;
                break;
            case PARTS_EFFECT.MainShotChangeTo_SuperShot:
                IsSuperShotMode = true;
                // Super shot mode also adds a bomb BP charge penalty and, if stage leveling
                // exists, raises its maximum BP.
                AddBombBpChargePenalty += partsAbility.PartsEffectValue1;
                
                if ( SpawnEnemyMgr.Instance._YSpawnStageLeveling != null )
                {
                    SpawnEnemyMgr.Instance._YSpawnStageLeveling.AddLevelingMaxBP();
                }
                break;
            case PARTS_EFFECT.SuperDamageIncrease:
                SuperShotDamage += partsAbility.PartsEffectValue1;
                break;
            case PARTS_EFFECT.AddShotEnchant_A:
                // Adds the cooldown and damage straight to the totals, then has each
                // SubWeaponEquip not yet switched to Huntress reload both values.
                AddShotCoolTimeIncrease += partsAbility.PartsEffectValue1;
                AddShotDamage += partsAbility.PartsEffectValue2;

                {
                    GameObject player = GameObject.FindWithTag("Player");
                    if (player != null)
                    {
                        SubWeaponEquip[] subWeaponEquips = player.GetComponents<SubWeaponEquip>();
                        foreach (SubWeaponEquip subWeaponEquip in subWeaponEquips)
                        {
                            if (!subWeaponEquip.IsAddChanged_Huntress)
                            {
                                subWeaponEquip.SetAddShotCoolTime();
                                subWeaponEquip.SetAddShotDamage();
                            }
                        }
                    }
                }
                break;
            case PARTS_EFFECT.AddShotChangeTo_Huntress:
                // Replaces the add-shot plane ID and raises the BP charge rate; each
                // SubWeaponEquip not yet switched gets new add-shot data built from that ID.
                ChangeAddShotPlaneID = partsAbility.PartsEffectValue1;
                MainShotBPChargeRate += partsAbility.PartsEffectValue2;

                {
                    GameObject player = GameObject.FindWithTag("Player");
                    if (player != null)
                    {
                        SubWeaponEquip[] subWeaponEquips = player.GetComponents<SubWeaponEquip>();
                        foreach (SubWeaponEquip subWeaponEquip in subWeaponEquips)
                        {
                            if (!subWeaponEquip.IsAddChanged_Huntress)
                            {
                                subWeaponEquip.SetAddShotData(ChangeAddShotPlaneID, Global.PrefabMgr.preloader.flm);
                            }
                        }
                    }
                }
                break;
        }
    }
    
    #endregion
    
    #region パーツ機能

    private void MainShotDamageIncrease(QDataPartsAbility partsAbility)
    {
        // The QDataPartsAbility overloads read PartsEffectValue1 and forward to the int overloads,
        // which the combined effects call directly with either value.
        MainShotDamageIncrease(partsAbility.PartsEffectValue1);
    }
    
    // メインショット増加
    private void MainShotDamageIncrease(int PartsEffectValue)
    {
        MainShotDamage += PartsEffectValue;
    }

    //　メインダメージ現象
    private void MainShotDamageDecrease (int PartsEffectValue)
    {
        MainShotDamage -= PartsEffectValue;
    }
    
    private void AddShotDamageIncrease(QDataPartsAbility partsAbility)
    {
        AddShotDamageIncrease(partsAbility.PartsEffectValue1);
    }
    
    // アドオンダメージ増加
    private void AddShotDamageIncrease(int PartsEffectValue)
    {
        // Also refreshes damage on the live sub weapons, so a change made mid-game takes effect at
        // once.
        AddShotDamage += PartsEffectValue;

        GameObject player = GameObject.FindWithTag("Player");
        if (player != null)
        {
            SubWeaponEquip[] subWeaponEquips = player.GetComponents<SubWeaponEquip>();
            foreach ( SubWeaponEquip subWeaponEquip in subWeaponEquips )
            {
                if ( !subWeaponEquip.IsAddChanged_Huntress )
                {
                    subWeaponEquip.SetAddShotDamage();
                }
            }
        }
    }
    
    // サブプレーンダメージ増加
    private void SubPlaneDamageIncrease(QDataPartsAbility partsAbility)
    {
        // Each WeaponChild under the player reloads its sub-shot damage after the total changes.
        SubPlaneDamage += partsAbility.PartsEffectValue1;
        
        GameObject player = GameObject.FindWithTag("Player");
        if (player != null)
        {
            WeaponChild[] weaponChilds = player.GetComponentsInChildren<WeaponChild>();
            foreach (WeaponChild weaponChild in weaponChilds)
            {
                weaponChild.SetSubShotDamage();
            }
        }
    }

    // ぎりぎりシグナル拡張
    private void RiskShotSensor(QDataPartsAbility partsAbility)
    {
        RiskShotRange += partsAbility.PartsEffectValue1;
        float colliderSize = Global.Player.GameInfo.CurrentMainShip.FindPlaneAbilityData.RiskColliderSize;
        // RiskShotRange is a percentage on the ship's base collider size: base 2.0 with a total of
        // 25 gives 2.0 + 2.0 * 25 * 0.01 = 2.5. Each sensor part recomputes from the base with the
        // running total, so the radius set last reflects every part.
        colliderSize += colliderSize * RiskShotRange * 0.01f;

        GameObject riskCollider = Global.Util.GetChild(GameObject.FindWithTag("Player"), "RiskCollider");
        if (riskCollider != null)
        {
            SphereCollider sc = riskCollider.GetComponent<SphereCollider>();
            if (sc != null)
            {
                sc.radius = colliderSize;
            }
        }
    }
    
    // 獲得ゴールド増加
    private void BonusGold(QDataPartsAbility partsAbility)
    {
        BonusGold(partsAbility.PartsEffectValue1);
    }

    private void BonusGold (int PartsEffectValue)
    {
        BonusGoldPercent += PartsEffectValue;
    }
    
    // 獲得スコア増加
    private void BonusScore(QDataPartsAbility partsAbility)
    {
        BonusScorePercent += partsAbility.PartsEffectValue1;
    }
    
    // 必殺技の威力上昇
    private void BombDamageIncrease(QDataPartsAbility partsAbility)
    {
        BombDamageIncrease(partsAbility.PartsEffectValue1);
    }

    private void BombDamageIncrease (int PartsEffectValue)
    {
        BombDamage += PartsEffectValue;
    }
    
    // 必殺技のゲージ回復量増加
    private void BombChargeIncrease(QDataPartsAbility partsAbility)
    {
        MainShotBPChargeRate += partsAbility.PartsEffectValue1;
    }
    
    // ボム時の無敵時間増加
    private void BombShieldTimeIncrease(QDataPartsAbility partsAbility)
    {
        // Uses MaintainTime rather than an effect value.
        BombShieldTime += partsAbility.MaintainTime;
    }
    
    // マグネティック効果増加
    private void MagneticRangeIncrease(QDataPartsAbility partsAbility)
    {
        // Uses PartsEffectValue2, as do the two cooldown effects below.
        MagneticRange += partsAbility.PartsEffectValue2;
    }
    
    // タイムシフトクールタイム減少
    private void TimeShiftCoolTimeDecrease(QDataPartsAbility partsAbility)
    {
        // The value is added as given; code that reads TimeShiftCoolTime decides how it shortens
        // the cooldown.
        TimeShiftCoolTime += partsAbility.PartsEffectValue2;
    }
    
    // ボススタン必殺クールタイム
    private void BossStunnerCoolTimeDecrease(QDataPartsAbility partsAbility)
    {
        BossStunnerCoolTime += partsAbility.PartsEffectValue2;
    }
    
    // 道連れボム
    private void SucideBomb(QDataPartsAbility partsAbility)
    {
        // A single such part switches the bomb on, and the damage of every such part is summed.
        IsActiveSucideBomb = true;
        SucideBombDamage += partsAbility.PartsEffectValue1;
    }
    
    // 敵の弾速度減少
    private void SlowEnemyBullet(QDataPartsAbility partsAbility)
    {
        EnemyBulletSpeed += partsAbility.PartsEffectValue1;
    }
    
    // ボス登場時
    private void OnBossAppeared ( int bossID )
    {
        // Boss IDs are grouped by hundreds: any bossID from 100000 to 100099 selects the DarkStalk
        // bonus.
        switch ( bossID / 100 )
        {
        case POIDEN_DEMON_ID:
            currentBossAmplify = amplifyDarkStalk;
            break;
        case TANUKI_YOUKAI_ID:
            currentBossAmplify = amplifyRollingHunter;
            break;
        case EARTHQUAKE_BOSS1_ID:
            currentBossAmplify = amplifyDestroyer;
            break;
        case DATSUGOKU_BOSS1_ID:
            currentBossAmplify = amplifyFlameLord;
            break;
        case LOVE_MIKO_ID:
            currentBossAmplify = amplifyTrinity;
            break;
        default:
            currentBossAmplify = 0;
            break;
        }
        
        // A zero bonus leaves damage unchanged and leaves nothing to undo.
        if ( 0 == currentBossAmplify )
        {
            return;
        }
        
        MainShotDamageIncrease ( currentBossAmplify );
    }
    
    // ボス退場時
    private void OnBossDisappeared ()
    {
        if ( 0 == currentBossAmplify )
        {
            return;
        }
        
        // Subtracts exactly what was added, then clears it, so a repeated disappear event
        // subtracts nothing more.
        MainShotDamageDecrease ( currentBossAmplify );
        currentBossAmplify = 0;
    }
    
    #endregion
}
