/*
 * Fires one sub-weapon shot on a fixed cooldown, picking the spawn routine from the sub ship's
 * SUB_TYPE. Start loads the level data into m_SubData, derives the cooldown and the boosted
 * damage, and finds the player's left or right "Gun" child to use as the fire point. Update
 * accumulates frame time and calls InstantiateBullet whenever the cooldown elapses. Each spawn
 * routine takes an object from Global.PrefabMgr, places it at the gun, or at this object when no
 * gun was found, and copies charge, damage and speed from m_SubData onto whatever bullet component
 * the prefab carries. Crescendo shots are a burst chained with Invoke.
 */
using UnityEngine;

public class WeaponChild : MonoBehaviour
{
    public GameObject MiniRaserGo;
    public bool isLeft;
    public bool IsActive = true;
    public GameObject MiniBulletGo;
    public GameObject HomingMissileGo;
    public GameObject DrillerBulletGo;
    public GameObject FrameBulletGo;
    public GameObject RaserNormalGo;
    public GameObject RaserGathringGo;
    public GameObject ShotEffectGo;
    public GameObject MissileGo;
    public GameObject MissileGo_2;
    public GameObject MissileGo_3;
    public GameObject BusterBullet;
    public GameObject BusterBullet_2;
    public GameObject VulcanBullet;
    public GameObject VulcanBullet_2;
    public GameObject LongRangeBullet;
    public GameObject LongRangeBullet_2;
    public GameObject CrecendoBulletGo;

    /// <summary>
    /// Firing and the shot timer are suspended while this is TOUCH_WAIT; it changes only through
    /// SetWeaponState.
    /// </summary>
    private Weapon.WEAPON_STATE m_CurrentWeaponState;
    /// <summary>
    /// Seconds since the last shot, compared each frame against m_ShotTime, the seconds between
    /// shots.
    /// </summary>
    private float m_ElapsedTime;
    private float m_ShotTime;
    /// <summary>
    /// Base ShotDamage plus the in-game parts bonus, computed once in Start by SetSubShotDamage.
    /// </summary>
    private int m_ShotDamage;
    /// <summary>
    /// The "Gun" child of the player's left or right weapon; shots spawn here when it is set,
    /// otherwise at this object.
    /// </summary>
    private GameObject m_parent;
    /// <summary>
    /// Public so it can be assigned outside the main game scene; Start overwrites it only in
    /// MainGameScene, and it must be non-null by then because Shot_Cool is read from it.
    /// </summary>
    public QDataUpGradeSub m_SubData;
    private AllClearHandler m_AllClearHandler;
    /// <summary>
    /// Gun shots always face world +z.
    /// </summary>
    private Vector3 m_BulletDir = new Vector3(0, 0, 1f);

    // Use this for initialization
    void Start()
    {
        // The all-clear panel is looked up only in the main game; Update retries the lookup while
        // it is missing.
        if (Application.loadedLevelName == "MainGameScene")
        {
            m_AllClearHandler = Global.Util.GetChild_AtMainGame("IngameAllClearPanel").GetComponent<AllClearHandler>();
        }

        PlayerInfo player = Global.Player;
        if (Application.loadedLevelName == "MainGameScene")
        {
            m_SubData = player.GameInfo.CurrentSubShip.LevelData;
        }

        // Shot_Cool is divided by 100 to get seconds, since Update compares it with accumulated
        // deltaTime: a value of 150 fires every 1.5 s.
        m_ShotTime = m_SubData.Shot_Cool/100f;
        // Must run after m_SubData is set, because the damage is read from it.
        SetSubShotDamage();	
		// Without a tagged player object or its PlayerBehavior, m_parent stays null and every shot
		// spawns from this object.
		GameObject playerObject = GameObject.FindGameObjectWithTag("Player");
        if(null == playerObject)
            return;
		
		PlayerBehavior playerbehavior = playerObject.GetComponent<PlayerBehavior>();
		if( playerbehavior == null)
            return;
			

		// isLeft picks which side's weapon supplies the muzzle; a missing weapon on that side also
		// leaves m_parent null.
		if (isLeft)
        {
            if (null != playerbehavior.LeftWeapon)
            {
                m_parent = Global.Util.GetChild(playerbehavior.LeftWeapon, "Gun");
            }
        }
        else
        {
            if (null != playerbehavior.RightWeapon)
            {
                m_parent = Global.Util.GetChild(playerbehavior.RightWeapon, "Gun");
            }
        }
    }

    void Update()
    {
        // These early returns come before the timer update, so while waiting or paused the elapsed
        // time is held, not accumulated.
        if (m_CurrentWeaponState == Weapon.WEAPON_STATE.TOUCH_WAIT)
            return;

        if (Global.Player.GameInfo != null)
        {
            if (Global.Player.GameInfo.isPause)
                return;
        }

        // In the main game, shots fire only while the all-clear handler reports playingDialogEffct
        // as true; if no handler can be found at all, firing is not blocked.
        if (Application.loadedLevelName == "MainGameScene")
        {
            if (m_AllClearHandler != null)
            {
                if (!m_AllClearHandler.playingDialogEffct)
                    return;
            }
            else
            {
                m_AllClearHandler = Global.Util.GetChild_AtMainGame("IngameAllClearPanel").GetComponent<AllClearHandler>();
                if (m_AllClearHandler != null && !m_AllClearHandler.playingDialogEffct)
                    return;
            }
        }

        // The timer is reset to zero, not reduced, so leftover time is dropped and at most one
        // shot fires per frame: with m_ShotTime 0.5 and 0.3 s frames, shots fire at 0.6 s and
        // again at 1.2 s.
        m_ElapsedTime += Time.deltaTime;
        if (m_ElapsedTime >= m_ShotTime)
        {
            m_ElapsedTime = 0.0f;
            InstantiateBullet();
        }
    }

    /// <summary>
    /// Repeating the current state does nothing; TOUCH_WAIT halts Update's firing and any other
    /// state lets it resume.
    /// </summary>
    public void SetWeaponState(Weapon.WEAPON_STATE state)
    {
        if (m_CurrentWeaponState == state)
            return;

        m_CurrentWeaponState = state;
    }

    /// <summary>
    /// Each tier of a SUB_TYPE family shares one spawn routine; a SubType outside these cases fires
    /// nothing.
    /// </summary>
    void InstantiateBullet()
    {
        switch (m_SubData.SubType)
        {
            case SUB_TYPE.Rocket1:
			case SUB_TYPE.Rocket2:
			case SUB_TYPE.Rocket3:
                InstantiateHoming();
                break;
            case SUB_TYPE.Drill1:
			case SUB_TYPE.Drill2:
			case SUB_TYPE.Drill3:
                InstantiateDriller();
                break;
            case SUB_TYPE.Gun1:
			case SUB_TYPE.Gun2:
			case SUB_TYPE.Gun3:
                InstantiateGun();
                break;
            case SUB_TYPE.Flame1:
			case SUB_TYPE.Flame2:
			case SUB_TYPE.Flame3:
                InstantiateFrame();
                break;
            case SUB_TYPE.Laser1:
			case SUB_TYPE.Laser2:
			case SUB_TYPE.Laser3:
                InstantiateLaser();
                break;
            case SUB_TYPE.Phantom:
            case SUB_TYPE.Phantom2:
                InstantiatePhantom();
                break;
            case SUB_TYPE.Buster:
            case SUB_TYPE.Buster2:
                InstantiateBuster();
                break;
            case SUB_TYPE.Trooper:
                InstantiateTrooper();
                break;
            case SUB_TYPE.Crescendo1:
			case SUB_TYPE.Crescendo2:
			case SUB_TYPE.Crescendo3:
                InstantiateCrecendo();
                break;
        }
    }

    /// <summary>
    /// Only the child whose name equals m_SubData.ShotFx stays active, and each child's particle
    /// system is stopped before the activation pass.
    /// </summary>
    public void InstantiateLaser()
    {
        GameObject go = null;
		go = Global.PrefabMgr.EnemySpawn(RaserNormalGo.transform);

        int count = 0;
        while (count < go.transform.GetChildCount())
        {
            Transform tf = go.transform.GetChild(count);
            ParticleSystem ps = tf.gameObject.GetComponent<ParticleSystem>();
            if ((bool)ps)
            {
                ps.Stop(true);
            }

            tf.gameObject.SetActiveRecursively(tf.name == m_SubData.ShotFx);
            ++count;
        }

        // Unlike gun shots, the laser is parented to the fire point, so it follows the gun as it
        // moves.
        if(null !=m_parent)
        {
            go.transform.position = m_parent.transform.position;
            go.transform.parent = m_parent.transform;
        }
        else
        {            
            go.transform.position = this.transform.position;
            go.transform.parent = this.transform;
        }

        // Damage and bomb charge are applied only when the prefab has a DamageInfo component.
        DamageInfo Dmgcollider = go.GetComponent<DamageInfo>();
        if( Dmgcollider )
        {
            Dmgcollider.chargeAmount = m_SubData.BombChargeSub;
            Dmgcollider.Damage = m_ShotDamage;
        }
    }

    /// <summary>
    /// Uses the same child selection as InstantiateLaser, plus a capsule sized from
    /// m_SubData.ColliderSize.
    /// </summary>
    public void InstantiateFrame()
    {
        GameObject go = null;
		go = Global.PrefabMgr.EnemySpawn(FrameBulletGo.transform);
        int count = 0;
        while (count < go.transform.GetChildCount())
        {
            Transform tf = go.transform.GetChild(count);
            ParticleSystem ps = tf.gameObject.GetComponent<ParticleSystem>();
            if ((bool)ps)
            {
                ps.Stop(true);
            }

            tf.gameObject.SetActiveRecursively(tf.name == m_SubData.ShotFx);
            ++count;
        }

        CapsuleCollider Dmgcollider = go.GetComponent<CapsuleCollider>();
        if (null != Dmgcollider)
        {
            // The capsule's center is moved along local z by half its height: ColliderSize 10
            // gives height 10 and center (0, 0, 5).
            float Lenth = m_SubData.ColliderSize;
            float center = Lenth / 2f;
            Dmgcollider.height = Lenth;
            Dmgcollider.center = new Vector3(0, 0, center);
        }

        // Parented to the fire point, so the flame follows the gun.
        if (null != m_parent)
        {
            go.transform.position = m_parent.transform.position;
            go.transform.parent = m_parent.transform;
        }
        else
        {
            go.transform.position = this.transform.position;
            go.transform.parent = this.transform;
        }

        DamageInfo temp = go.GetComponent<DamageInfo>();
        if (temp)
        {
            temp.chargeAmount = m_SubData.BombChargeSub;
            temp.Damage = m_ShotDamage;
        }
    }

    /// <summary>
    /// Gun shots are not parented: each is placed at the fire point once, rotated to face
    /// m_BulletDir, and then moves on its own.
    /// </summary>
    public void InstantiateGun()
    {
        Vector3 FirePos = this.transform.position;
        if( null != m_parent )
        {
            FirePos = m_parent.transform.position;
        }

        Quaternion bulletRot = Quaternion.LookRotation(m_BulletDir);
        // The prefab is chosen by ShotFx: "Sub2_Bullet1" selects MiniBulletGo, "Sub3_Bullet1"
        // selects VulcanBullet, and any other value keeps MiniRaserGo.
        Transform tf = MiniRaserGo.transform;
        if (m_SubData.ShotFx == "Sub2_Bullet1")
        {
            tf = MiniBulletGo.transform;
        }
        else if (m_SubData.ShotFx == "Sub3_Bullet1")
        {
            tf = VulcanBullet.transform;
        }
        GameObject go = null;
        go = Global.PrefabMgr.EnemySpawn(tf);
        go.transform.rotation = bulletRot;
        go.transform.position = FirePos;
        DamageInfo Dmgcollider = go.GetComponent<DamageInfo>();
        if (Dmgcollider)
        {
            Dmgcollider.chargeAmount = m_SubData.BombChargeSub;
            Dmgcollider.Damage = m_ShotDamage;
        }

        // Speed is set only when the prefab carries a MissileBullet.
        MissileBullet tempBullet = go.GetComponent<MissileBullet>();
        if (null != tempBullet)
        {
            tempBullet.speed = m_SubData.ShotSpeed;
        }
    }

    public void InstantiateHoming()
    {
        // The missile prefab is chosen by ShotFx: "Sub2_Missile1" gives MissileGo, "Sub3_Missile1"
        // gives MissileGo_2, and anything else gives HomingMissileGo.
        Transform tf = HomingMissileGo.transform;
        if (m_SubData.ShotFx == "Sub2_Missile1")
        {
            tf = MissileGo.transform;
        }
        else if (m_SubData.ShotFx == "Sub3_Missile1")
        {
            tf = MissileGo_2.transform;
        }

        GameObject go = null;
		go = Global.PrefabMgr.EnemySpawn(tf);
        // The position defaults to this object and is overwritten by the gun position when one was
        // found; the missile is given no parent.
        go.transform.position = this.transform.position;

        if (null != m_parent)
        {
            go.transform.position = m_parent.transform.position;
        }

        DamageInfo Dmgcollider = go.GetComponent<DamageInfo>();
        if (Dmgcollider)
        {
            Dmgcollider.chargeAmount = m_SubData.BombChargeSub;
            Dmgcollider.Damage = m_ShotDamage;
        }

        // The spawned prefab must carry a GuidedBullet, whose speed comes from ShotSpeed.
        GuidedBullet Homingcollider = go.GetComponent<GuidedBullet>();
        Homingcollider.strmBulletSpeed = m_SubData.ShotSpeed;
    }

    public void InstantiateDriller()
    {
        // Fires nothing when no driller prefab is assigned. Children are filtered by ShotFx as in
        // the laser, but their particle systems are not stopped first.
        if (null == DrillerBulletGo)
            return;

        GameObject go = null;
		go = Global.PrefabMgr.EnemySpawn(DrillerBulletGo.transform);
        int count = 0;
        while (count < go.transform.GetChildCount())
        {
            Transform tf = go.transform.GetChild(count);
            tf.gameObject.SetActiveRecursively(tf.name == m_SubData.ShotFx);
            ++count;
        }
        go.transform.position = this.transform.position;
        if (null != m_parent)
            go.transform.position = m_parent.transform.position;

        if (null != m_parent)
            go.transform.position = m_parent.transform.position;

        DamageInfo Dmgcollider = go.GetComponent<DamageInfo>();
        if (Dmgcollider)
        {
            Dmgcollider.chargeAmount = m_SubData.BombChargeSub;
            Dmgcollider.Damage = m_ShotDamage;
        }

        // Here ColliderSize sets the sphere radius rather than a length.
        SphereCollider circle = go.GetComponent<SphereCollider>();
        if (circle != null)
        {
            circle.radius = m_SubData.ColliderSize;
        }

        MissileBullet tempBullet = go.GetComponent<MissileBullet>();
        tempBullet.speed = m_SubData.ShotSpeed;
    }

    /// <summary>
    /// BusterBullet is used for Buster and BusterBullet_2 for Buster2; any other type, a null
    /// m_SubData or an unassigned prefab fires nothing.
    /// </summary>
    public void InstantiateBuster()
    {
        GameObject BusterBulletGo = null;
        if (null == m_SubData)
            return;

        if (m_SubData.SubType == SUB_TYPE.Buster)
        {
            if (null != BusterBullet)
            {
				BusterBulletGo = Global.PrefabMgr.EnemySpawn(BusterBullet.transform);
            }
        }
        else if (this.m_SubData.SubType == SUB_TYPE.Buster2)
        {
            if (null != BusterBullet_2)
            {
				BusterBulletGo = Global.PrefabMgr.EnemySpawn(BusterBullet_2.transform);
            }
        }
        else
        {
            return;
        }

        if (BusterBulletGo == null)
        {
            return;
        }

        BusterBulletGo.transform.position = this.transform.position;
        if (null != m_parent)
            BusterBulletGo.transform.position = m_parent.transform.position;

        // BusterBullet reads the level fields differently: ShotSpeed becomes mTurnSpeed and
        // ColliderSize becomes mInterval.
        BusterBullet tempBullet = BusterBulletGo.GetComponent<BusterBullet>();
        if (null != tempBullet)
        {
            tempBullet.CommandChargeAmount = m_SubData.BombChargeSub;
            tempBullet.mDamageCount = m_ShotDamage;
            tempBullet.mTurnSpeed = m_SubData.ShotSpeed;
            tempBullet.mInterval = m_SubData.ColliderSize;
        }
    }

    public void InstantiatePhantom()
    {
        GameObject go = null;
		// The LongRangeBullet object carries a SubVulcanSpawner that is configured below; it stays
		// unparented at the fire point.
		go = Global.PrefabMgr.EnemySpawn(LongRangeBullet.transform);
        go.transform.position = this.transform.position;
        if (null != m_parent)
        {
            go.transform.position = m_parent.transform.position;
        }

        GameObject ParticleGo = null;
        // Only Phantom2 adds the extra LongRangeBullet_2 particle, which is placed once at the
        // fire point and not parented.
        if (null != LongRangeBullet_2 && m_SubData.SubType == SUB_TYPE.Phantom2)
        {
            ParticleGo = Global.PrefabMgr.ParticleSpawn(LongRangeBullet_2.transform);
            if (null != ParticleGo)
            {
                if (null != m_parent)
                {
                    ParticleGo.transform.position = m_parent.transform.position;
                }
                else
                {
                    ParticleGo.transform.position = this.transform.position;
                }
            }
        }

        // Damage is passed on as splashDamage and ShotSpeed as totalCalcSpeed, and ShotFx goes
        // through SetBullet.
        SubVulcanSpawner commander = go.GetComponent<SubVulcanSpawner>();
        if (null != commander)
        {
            commander.subWeaponType = m_SubData.SubType;
            commander.CommandChargeAmount = m_SubData.BombChargeSub;
            commander.SetBullet(m_SubData.ShotFx);
            commander.splashDamage = m_ShotDamage;
            commander.totalCalcSpeed = m_SubData.ShotSpeed;
        }
    }

    public void InstantiateTrooper()
    {
        // The default projectile is MissileGo_3; ShotFx "Sub_LongBullet2" switches it to
        // VulcanBullet_2.
        Transform tf = MissileGo_3.transform;

        if (m_SubData.ShotFx == "Sub_LongBullet2")
        {
            tf = VulcanBullet_2.transform;
        }

        // The optional shot effect follows the gun when there is one; otherwise it is placed 25
        // units further along z from this object. Either way it is destroyed after one second.
        if (ShotEffectGo != null)
        {
            GameObject effect = Global.PrefabMgr.EnemySpawn(ShotEffectGo.transform);
            if (null != effect)
            {
                if (null != m_parent)
                {
                    effect.transform.position = m_parent.transform.position;
                    effect.transform.parent = m_parent.transform;
                }
                else
                {
                    Vector3 positionVector = this.transform.position;
                    positionVector.z = positionVector.z + 25f;
                    effect.transform.position = positionVector;
                }

                Destroy(effect, 1f);
            }
            else
            {
                Debug.Log("ScavengerShotEffect is null");
            }
        }

        GameObject go = null;
		go = Global.PrefabMgr.EnemySpawn(tf);
        go.transform.position = this.transform.position;
        if (null != m_parent)
        {
            go.transform.position = m_parent.transform.position;
        }

        DamageInfo Dmgcollider = go.GetComponent<DamageInfo>();
        if (Dmgcollider)
        {
            Dmgcollider.chargeAmount = m_SubData.BombChargeSub;
            Dmgcollider.Damage = m_ShotDamage;
        }

        MissileBullet tempBullet = go.GetComponent<MissileBullet>();
        if (null != tempBullet)
        {
            tempBullet.speed = m_SubData.ShotSpeed;
        }
    }

    /// <summary>
    /// m_Step is the burst length from the sub ability table; m_CurrentCrecendo counts the shots of
    /// the current burst and is shared by every pending Invoke.
    /// </summary>
    int m_Step;
    int m_CurrentCrecendo = 0;
    public void InstantiateCrecendo()
    {
        // If no ability row exists for SubID, m_Step keeps its previous value, which is 0 before
        // the first lookup.
        QDataSubAbility SubAbilityTb = GaldeVioDataMgr.Get.FindSubAbilityData(m_SubData.SubID);
        if (null != SubAbilityTb)
        {
            m_Step = (int)SubAbilityTb.Step;
        }

        FireCrecendo();
    }

    /// <summary>
    /// Fires one shot of the burst, then calls itself again 0.1 s later until m_Step shots have
    /// gone out, and then resets the counter. With m_Step 3, shots go out at 0, 0.1 and 0.2 s; with
    /// m_Step 0 or less, a single shot fires.
    /// </summary>
    void FireCrecendo()
    {
        ++m_CurrentCrecendo;
        Transform tf = CrecendoBulletGo.transform;

        GameObject go = null;
		go = Global.PrefabMgr.EnemySpawn(tf);

        go.transform.position = this.transform.position;
        if (null != m_parent)
            go.transform.position = m_parent.transform.position;

        DamageInfo Dmgcollider = go.GetComponent<DamageInfo>();
        if (Dmgcollider)
        {
            Dmgcollider.chargeAmount = m_SubData.BombChargeSub;
            Dmgcollider.Damage = m_ShotDamage;
        }

        CrecendoBullet tempBullet = go.GetComponent<CrecendoBullet>();
        if (null != tempBullet)
        {
            tempBullet.mSpeed = m_SubData.ShotSpeed;

            // Each later shot angles further toward -z: the nth shot starts along (±1, 0, -0.3n),
            // so the third uses (±1, 0, -0.9). Left guns start toward -x and right guns toward +x.
            if (isLeft)
                tempBullet.InitMoveDirection = new Vector3(-1f, 0, (-0.3f) * m_CurrentCrecendo);
            else
                tempBullet.InitMoveDirection = new Vector3(1, 0, (-0.3f) * m_CurrentCrecendo);

            tempBullet.isLeft = isLeft;
        }

        if (m_CurrentCrecendo < m_Step)
        {
            // Invoke finds the method by this name string, so renaming FireCrecendo would stop the
            // burst after its first shot without any compile error.
            Invoke("FireCrecendo", 0.1f);
        }
        else
        {
            m_CurrentCrecendo = 0;
        }
    }

    /// <summary>
    /// Adds SubPlaneDamage percent of the base damage, truncated to an int: ShotDamage 40 with
    /// SubPlaneDamage 25 gives 40 + 10 = 50, and ShotDamage 10 with 15 gives 10 + 1 = 11. Without
    /// parts info the base value is used, and a null m_SubData leaves m_ShotDamage unchanged.
    /// </summary>
    public void SetSubShotDamage()
    {
        if (null == m_SubData)
            return;

        m_ShotDamage = m_SubData.ShotDamage;

        if (null != Global.Player.GameInfo)
        {
            if (null != Global.Player.GameInfo.InGamePartsInfo)
            {
                m_ShotDamage += (int)(m_SubData.ShotDamage * (Global.Player.GameInfo.InGamePartsInfo.SubPlaneDamage * 0.01f));
            }
        }
    }
}
