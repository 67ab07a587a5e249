/*
 * Drives a player weapon's firing loop each frame and keeps its bullet damage, fire rate and
 * sounds in step with the current main ship. Start picks the ship from the loaded scene, chooses
 * beam or straight fire, and computes the super and risk damage once. Each Update tick checks the
 * touch state and several game gates; if any blocks firing, the laser is torn down. Otherwise
 * elapsed time builds up until GetFireInterval is reached, and Shot runs. Shot either keeps one
 * parented laser alive or spawns a bullet per tick, and both routes call SetInstanceBulletDamage.
 * CurrentWeaponInfo must be set before Start runs, or damage is never computed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class Weapon : MonoBehaviour
{
	/// <summary>
	/// Seconds since the last shot. Update adds deltaTime to it and resets it to 0 when a shot
	/// fires.
	/// </summary>
	private float m_FireInterval = 0;
	public float m_DefaultStraight_Normal_FireInterval = 0.06f;
	public float m_DefaultStraight_DarkSoul_FireInterval = 0.08f;
    public float m_DefaultStraight_SuperSoul_FireInterval = 0.09f;
    public float m_DefaultBeam_NormalFireInterval = 1.0f;
    public float m_RiskShot_Straght_Normal_FireInteval = 0.08f;
    public float m_RiskShot_Straght_DarkSoul_FireInteval = 0.09f;
    public float m_ExtraFireInterval;
    /// <summary>
    /// When false, Update fires once without waiting for the interval and then sets m_isGhostSound,
    /// which stops all firing from the next frame on.
    /// </summary>
    public bool m_isFire = true;
	bool m_isFireContinue = false;
		
    /// <summary>
    /// Only TOUCH_CONTINUE lets Update fire. Every other state tears down the laser each frame.
    /// </summary>
    private WEAPON_STATE m_WeaponState = WEAPON_STATE.TOUCH_WAIT;	
			
	public WEAPON_FIRE_TYPE m_FireType = WEAPON_FIRE_TYPE.DEFAULT_STRAIGHT;
	public enum WEAPON_FIRE_TYPE
	{
		DEFAULT_STRAIGHT,
		DEFAULT_BEAM,
	}
	
    public WEAPON_ATTACK_TYPE m_AttackType = WEAPON_ATTACK_TYPE.Normal;

    public enum WEAPON_ATTACK_TYPE
    {
        Normal,
        Risk,
        Super,
        JACKPOT,
    }
	
	public bool m_isActivePrefab = false;
	/// <summary>
	/// Set once by the m_isFire == false path. Nothing in this class clears it, so firing stays
	/// blocked from then on.
	/// </summary>
	bool m_isGhostSound = false;
	
	public int m_WeaponIndex;
	public int m_FireSoundOffset = 1;
	/// <summary>
	/// Counts PlayFireSound calls so risk and super sounds play once every m_RiskFireSoundFrequency
	/// or m_SuperFireSoundFrequency calls.
	/// </summary>
	int m_FireSoundCount = 0;
    public int m_RiskFireSoundFrequency = 1;
    public int m_SuperFireSoundFrequency = 1;
		
	List<GameObject> weapons = new List<GameObject>();
    public Vector3 m_BulletDir = new Vector3(0, 0, 1);

    public enum WEAPON_STATE
    {
        TOUCH_REMOVE,
        TOUCH_CONTINUE,
        TOUCH_WAIT,
    }

    //for event
    AllClearHandler m_AllClearHandler;

    int _SuperShotDamage;
    int _RiskShotDamage;
    /// <summary>
    /// Percentage taken off damage when dark-soul main-shot parts are installed, and 0 otherwise.
    /// </summary>
    int _DamageDecreaseRate = 0;

    MainShipInfo _mainShip;

    public GameObject MainShot;
    GameObject _FireSound;
    QDataUpGradeWeapon m_CurrtWeaponInfo;
    public QDataUpGradeWeapon CurrentWeaponInfo
    {
        get
        {
            return m_CurrtWeaponInfo;
        }
        set
        {
            m_CurrtWeaponInfo = value;
        }
    }

    /// <summary>
    /// Uses the dark-soul plane and upgrade tables at the ship's parts level if those parts are
    /// installed, and the ship's own tables otherwise. It then caches super and risk damage as a
    /// base plus a percentage bonus. CurrentWeaponInfo must be non-null.
    /// </summary>
    void calculateSuperShotAndRiskShotDamage()
    {
        QDataPlaneAbility plane_data;
        QDataUpGradeAbility upgrade_data;

        if (_mainShip.HasInstalledDarkSoulMainShotParts())
        {
            plane_data = GaldeVioDataMgr.Get.FindPlaneAbilityData(MAIN_PLANE_TYPE.DarkSoul1);
            upgrade_data = GaldeVioDataMgr.Get.FindUpgradeAbilityData(MAIN_PLANE_TYPE.DarkSoul1, _mainShip.aeAbility.AbilityData.PartsLevel);
            _DamageDecreaseRate = _mainShip.DarkSoulMainShotPartsDebuffValue();
        }
        else
        {
            plane_data = _mainShip.FindPlaneAbilityData;
            upgrade_data = _mainShip.aeAbility.AbilityData;
            _DamageDecreaseRate = 0;
        }

        // Example: SuperShotDamage 100, SuperShotAtkBonus 20, AddSuperShotDamage 5 and decrease 10
        // give 100 + (int)(100 * 15 * 0.01) = 115. The bonus is truncated toward zero.
        _SuperShotDamage = upgrade_data.SuperShotDamage + (int)(upgrade_data.SuperShotDamage * (plane_data.SuperShotAtkBonus + upgrade_data.AddSuperShotDamage - _DamageDecreaseRate) * 0.01f);
        // Example: BulletDamage 50, RiskShotDamage 30, AddRiskDamage 0 and decrease 10 give 50 +
        // (int)(50 * 20 * 0.01) = 60.
        _RiskShotDamage = CurrentWeaponInfo.BulletDamage + (int)(CurrentWeaponInfo.BulletDamage * (plane_data.RiskShotDamage + upgrade_data.AddRiskDamage - _DamageDecreaseRate) * 0.01f);
    }

    QDataInGameItem _QDataOfBPUP { get { return GaldeVioDataMgr.Get.FindInGameItemData(11); } }

    /// <summary>
    /// The ship source depends on the scene name. Only MainGameScene subscribes to boss events and
    /// caches the all-clear panel. TutorialGameScene keeps the inspector's m_FireType.
    /// </summary>
    void Start()
    {
        _mainShip = null;
        if (Application.loadedLevelName == "MainGameScene")
        {
            _mainShip = Global.Player.GameInfo.CurrentMainShip;
            m_FireType = weaponFireType();

            m_AllClearHandler = Global.Util.GetChild_AtMainGame("IngameAllClearPanel").GetComponent<AllClearHandler>();

            Global.Player.GameInfo.OnBossAppear += new System.Action<int>(OnBossAppeared);
            Global.Player.GameInfo.EventBossDisappeared += new System.Action(OnBossDisappeared);
        }
        else if(Application.loadedLevelName == "RenewalLobbyScene")
        {
            _mainShip = Global.Player.mainShipInfo;

			// avoid null reference error.
			if( _mainShip != null )
            	m_FireType = weaponFireType();
        }
        else if(Application.loadedLevelName == "TutorialGameScene")
        {
            _mainShip = Global.Player.GameInfo.CurrentMainShip;
        }

        // Without a ship or weapon data, damage stays 0 and no dark-soul swap takes place.
        if(_mainShip == null || CurrentWeaponInfo == null)
			return;
        
        // This swap must come before the damage calculation, because risk damage reads
        // CurrentWeaponInfo.BulletDamage.
        if (_mainShip.HasInstalledDarkSoulMainShotParts())
            CurrentWeaponInfo = GaldeVioDataMgr.Get.FindDarkSoulWeaponData(CurrentWeaponInfo.PartsLevel);

        calculateSuperShotAndRiskShotDamage();
    }

    /// <summary>
    /// Beam fire is chosen when the plane belongs to the Nexell4 group or dark-soul main-shot parts
    /// are installed. Straight fire is used otherwise.
    /// </summary>
    WEAPON_FIRE_TYPE weaponFireType()
    {
        if (Global.Util.GetPlayerGroup(_mainShip.FindPlaneAbilityData.PlaneType) == MAIN_PLANE_GROUP.Nexell4)
            return WEAPON_FIRE_TYPE.DEFAULT_BEAM;

        if (_mainShip.HasInstalledDarkSoulMainShotParts())
            return WEAPON_FIRE_TYPE.DEFAULT_BEAM;

        return WEAPON_FIRE_TYPE.DEFAULT_STRAIGHT;
    }

	/// <summary>
	/// Removing a new delegate built from the same instance method matches the one added in Start,
	/// because C# delegates compare by target and method. This call is needed before this object
	/// goes away, or the game info keeps referencing it.
	/// </summary>
	public void DeleteDelegate()
	{
		Global.Player.GameInfo.OnBossAppear -= new System.Action<int>(OnBossAppeared);
    	Global.Player.GameInfo.EventBossDisappeared -= new System.Action(OnBossDisappeared);
	}
	
    /// <summary>
    /// A boss appearing or disappearing removes the laser. The next TOUCH_CONTINUE shot in Update
    /// creates a new one.
    /// </summary>
    void OnBossAppeared(int bossID)
    {
        EnableLaserBullet(false);
    }

    void OnBossDisappeared()
    {
        EnableLaserBullet(false);
    }

    /// <summary>
    /// Switches the bullet sprite to the weapon's Bullet name, with "risk" appended for risk shots.
    /// It also sets the sprite's world y to -1.
    /// </summary>
    void ChangeTexture(GameObject bulletInstance)
    {
        tk2dSprite bulletGraphic = bulletInstance.GetComponentInChildren<tk2dSprite>();
        if (bulletGraphic)
        {
            if (CurrentWeaponInfo != null)
            {

                string bulletname = CurrentWeaponInfo.Bullet;
                if (m_AttackType == WEAPON_ATTACK_TYPE.Risk)
                    bulletname = bulletname + "risk";
                bulletGraphic.spriteId = bulletGraphic.GetSpriteIdByName(bulletname);
                bulletGraphic.transform.position = new Vector3(
                    bulletGraphic.transform.position.x,
                    -1, // Depth Setting
                    bulletGraphic.transform.position.z);
            }
        }
    }
	
    /// <summary>
    /// Spawns the normal or super laser prefab and parents it to this weapon at a zero local
    /// rotation, so it follows the weapon. It then sizes its collider and sets its damage and
    /// interval.
    /// </summary>
    void CreateLaserBullet()
    {
        if(m_AttackType != WEAPON_ATTACK_TYPE.Super)
            MainShot = Global.PrefabMgr.preloader.weaponNLaser;
        else
            MainShot = Global.PrefabMgr.preloader.weaponSLaser;

        if (MainShot == null)
            Debug.Log("Laser MainBullet is Null");

        // The laser is spawned through EnemySpawn, not the Spawn call used for straight bullets.
        m_LaserBullet = Global.PrefabMgr.EnemySpawn(MainShot.transform);

		if(m_LaserBullet != null)
		{
	        m_LaserBullet.transform.position = transform.position;
	        m_LaserBullet.transform.parent = transform;
	        m_LaserBullet.transform.localEulerAngles = new Vector3(0, 0, 0);
		}

        QDataUpGradeWeapon weaponInfo = CurrentWeaponInfo;
        if (weaponInfo != null)
        {
            if (m_AttackType != WEAPON_ATTACK_TYPE.Super)
            {
                // Only the x size of the box collider comes from ColliderSize. y and z keep the
                // prefab's values.
                BoxCollider collider = m_LaserBullet.GetComponent<BoxCollider>();
                collider.size = new Vector3(weaponInfo.ColliderSize, collider.size.y, collider.size.z);
            }
            SetInstanceBulletDamage(m_LaserBullet);
        }

		if(m_LaserBullet != null)
		{
	        PlayerLaserMainBullet laserBulletScript = m_LaserBullet.GetComponent<PlayerLaserMainBullet>();
	        if (laserBulletScript != null)
	            laserBulletScript.InitMainLaserBullet(CurrentWeaponInfo, GetFireInterval(), m_AttackType);
		}
    }

    GameObject m_LaserBullet = null;
    /// <summary>
    /// true creates the laser and its sound only if none exists, so repeated calls are cheap. false
    /// destroys the laser and any looping fire sound and clears both references.
    /// </summary>
    void EnableLaserBullet(bool isShot)
    {
        if (isShot)
        {
            if (m_LaserBullet == null)
            {
                CreateLaserBullet();
                PlayFireSound();
            }
        }
        else
        {
            if (m_LaserBullet != null)
            {
                Destroy(m_LaserBullet);
            }
            if(_FireSound != null)
            {
                Destroy(_FireSound);
                _FireSound = null;
            }
            m_LaserBullet = null;
        }
    }

    /// <summary>
    /// Firing requires all of these: TOUCH_CONTINUE state, no ghost sound, no boss intro showing,
    /// and an all-clear handler whose playingDialogEffct is true when one exists. Each failed check
    /// removes the laser and returns.
    /// </summary>
    void Update()
    {
        
        if (m_WeaponState != Weapon.WEAPON_STATE.TOUCH_CONTINUE)
        {
            EnableLaserBullet(false);
            return;
        }
		
		if(m_isGhostSound)
		{
			EnableLaserBullet(false);
			return;
		}
	
		if(Global.Player.GameInfo != null)
			if(Global.Player.GameInfo.shown_boss_intro)
			{
				EnableLaserBullet(false);
				return;
			}
	
		// Firing continues here only while playingDialogEffct is true.
		if(m_AllClearHandler != null)
		{
			if(!m_AllClearHandler.playingDialogEffct)
			{
				EnableLaserBullet(false);
				return;
			}
		}
		else
		{
			// The handler lookup is retried in MainGameScene when Start did not cache it. With no
			// handler at all, this gate does not block firing.
			if(Application.loadedLevelName == "MainGameScene")
            	m_AllClearHandler = Global.Util.GetChild_AtMainGame("IngameAllClearPanel").GetComponent<AllClearHandler>();
			
			if(m_AllClearHandler != null)
			if(!m_AllClearHandler.playingDialogEffct)
			{
	    		EnableLaserBullet(false);
	        	return;
			}
		}	

		// check Dead
        if (m_WeaponState == WEAPON_STATE.TOUCH_CONTINUE)
        {
            // When HP is 0 or less and the plane has no ghost mode time, the state drops to
            // TOUCH_WAIT. The rest of this frame still fires, and firing stops from the next
            // frame.
            GameObject player = GameObject.FindWithTag("Player");
            if (null != player)
            {
                DamageInfo damageInfo = player.GetComponent<DamageInfo>();
                if(null != damageInfo)
                {
                    if (damageInfo.CurrentHP <= 0)
                    {
                        if(0.0f >= Global.Player.GameInfo.CurrentMainShip.FindPlaneAbilityData.GhostModeTime)
    				    {
                            Debug.Log(m_WeaponState + ", WeaponState -> <DEAD>");
                            m_WeaponState = WEAPON_STATE.TOUCH_WAIT;
                        }
                    }
                }
            }
        }

        // Example: with a 0.06 s interval at 60 fps (about 0.0167 s a frame), a shot fires on the
        // fourth frame, once the total reaches about 0.067 s.
        m_FireInterval += UnityEngine.Time.deltaTime;

        float fireInterval = GetFireInterval();
		
		if(m_FireInterval >= fireInterval && m_isFire)
        {
			m_FireInterval = 0;
            Shot();
        }
        else if (!m_isFire)
        {
            // Fires immediately, ignoring the interval, and sets the flag that blocks later
            // frames.
            Shot();
            m_isGhostSound = true;
        }
    }
	
	/// <summary>
	/// Picks the interval from attack type and fire type. Risk uses
	/// m_DefaultStraight_DarkSoul_FireInterval for beam and m_RiskShot_Straght_Normal_FireInteval
	/// otherwise. Super uses m_DefaultStraight_SuperSoul_FireInterval for beam and
	/// m_RiskShot_Straght_DarkSoul_FireInteval otherwise. Normal uses 1.0 s for beam and 0.06 s for
	/// straight by default. JACKPOT falls to the Normal branch.
	/// </summary>
	float GetFireInterval()
	{		
		float fireInterval = 0.0f;
		
        if (m_AttackType == WEAPON_ATTACK_TYPE.Risk)
        {
            if (m_FireType == WEAPON_FIRE_TYPE.DEFAULT_BEAM)
                fireInterval = m_DefaultStraight_DarkSoul_FireInterval;
            else
                fireInterval = m_RiskShot_Straght_Normal_FireInteval;
        }
        else if (m_AttackType == WEAPON_ATTACK_TYPE.Super)
        {
            if (m_FireType == WEAPON_FIRE_TYPE.DEFAULT_BEAM)
                fireInterval = m_DefaultStraight_SuperSoul_FireInterval;
            else
                fireInterval = m_RiskShot_Straght_DarkSoul_FireInteval;
        }
        else
        {
            if (m_FireType == WEAPON_FIRE_TYPE.DEFAULT_BEAM)
                fireInterval = m_DefaultBeam_NormalFireInterval;
            else
                fireInterval = m_DefaultStraight_Normal_FireInterval;

        }
		
		return fireInterval;
	}
	
	/// <summary>
	/// Writes final damage and bomb charge into the bullet's DamageInfo. It does nothing if that
	/// component is missing, and it needs CurrentWeaponInfo to be non-null.
	/// </summary>
	void SetInstanceBulletDamage(GameObject bullet)
    {
        DamageInfo bulletDmg = bullet.GetComponent<DamageInfo>();
        if (bulletDmg)
        {
            // Normal and JACKPOT damage apply only the decrease. Example: BulletDamage 50 with
            // decrease 10 gives 50 - (int)5.0 = 45.
            int bulletDamage = 0;
            
            if (m_AttackType == WEAPON_ATTACK_TYPE.Super)
                bulletDamage = _SuperShotDamage;
            else if (m_AttackType == WEAPON_ATTACK_TYPE.Risk)
                bulletDamage = _RiskShotDamage;
            else
                bulletDamage = CurrentWeaponInfo.BulletDamage - (int)(CurrentWeaponInfo.BulletDamage * _DamageDecreaseRate * 0.01f);


            // In-game parts add a second, truncated percentage. Example: 45 with MainShotDamage 50
            // gives 45 + (int)22.5 = 67.
            if (Global.Player.GameInfo != null)
            {
                if (Global.Player.GameInfo.InGamePartsInfo != null)
                {
                    if (m_AttackType == WEAPON_ATTACK_TYPE.Super)
                    {
                        float super_val = Global.Player.GameInfo.InGamePartsInfo.SuperShotDamage * 0.01f;
                        bulletDamage = bulletDamage + (int)(bulletDamage * super_val);
                    }
                    else
                    {
                        float ms_val = Global.Player.GameInfo.InGamePartsInfo.MainShotDamage * 0.01f;
                        bulletDamage = bulletDamage + (int)(bulletDamage * ms_val);
                    }
                }
            }

            bulletDmg.damage = bulletDamage;

            // Bomb charge is not truncated. Example: BombChargeMain 10 with MainShotBPChargeRate
            // 50 gives 15.
            float bombChargePoint = CurrentWeaponInfo.BombChargeMain;

            if (Global.Player.GameInfo != null)
            {
                if (Global.Player.GameInfo.InGamePartsInfo != null)
                {
                    bombChargePoint = bombChargePoint + (bombChargePoint * (Global.Player.GameInfo.InGamePartsInfo.MainShotBPChargeRate * 0.01f));
                }
            }

            bulletDmg.chargeAmount = bombChargePoint;
        }
    }
						
    public void SetWeaponState(WEAPON_STATE state)
    {
        if (m_WeaponState == state)
            return;
			
		m_WeaponState = state;
    }
		
    /// <summary>
    /// Beam fire keeps at most one laser alive. Straight fire spawns a bullet on every call and may
    /// also spawn a muzzle particle.
    /// </summary>
    public void Shot()
    {
        if (m_FireType == WEAPON_FIRE_TYPE.DEFAULT_BEAM)  //without particle
        {
            EnableLaserBullet(true);
        }
        else
        {
            InstantiateBullet();
            if (null != MainShotParticle)
            {
                // With m_isActivePrefab set, only the first successful particle spawn happens.
                // m_isFireContinue is never cleared in this class.
                if (!m_isActivePrefab || (m_isActivePrefab && !m_isFireContinue))
                {
                    try
                    {
                        GameObject particle = null;
                        particle = Global.PrefabMgr.ParticleSpawn(MainShotParticle.transform);
                        if (null != particle)
                        {
                            particle.transform.parent = transform.parent;
                            particle.transform.position = transform.position;
                            particle.transform.rotation = transform.rotation;
                            m_isFireContinue = true;
                        }
                    }
                    catch (MissingReferenceException e)
                    {
                        // A destroyed preloaded particle only logs a warning, so the shot still
                        // counts.
                        Debug.LogWarning(e.Message);
                    }
                }
            }
        }
    }

    GameObject MainShotParticle { get { return Global.PrefabMgr.preloader.weaponShotParticle; } }

    /// <summary>
    /// Despawns each non-null object in weapons through the prefab manager and destroys the looping
    /// fire sound. The laser is a child of this weapon, so destroying the weapon takes the laser
    /// with it.
    /// </summary>
    void OnDestroy()
    {
        foreach (GameObject go in weapons)
        {
            if (null != go)
            {
                Global.PrefabMgr.Despawn(go);
            }
        }

        if(_FireSound != null)
            Destroy(_FireSound);
    }

    /// <summary>
    /// Plays the fire sound, spawns a super or a normal bullet, and aims it along m_BulletDir.
    /// Damage and forwardVec are set only when CurrentWeaponInfo is non-null.
    /// </summary>
    void InstantiateBullet()
    {
        Vector3 vecDstPos = transform.position;
        Quaternion rotation = Quaternion.LookRotation(m_BulletDir);
        GameObject instance = null;

        PlayFireSound();

        if (m_AttackType == WEAPON_ATTACK_TYPE.Super)
        {
            instance = Global.PrefabMgr.Spawn(Global.PrefabMgr.preloader.superbulletparticle.transform);
            tk2dSprite bulletGraphic = instance.GetComponentInChildren<tk2dSprite>();
            if (bulletGraphic)
            {
                bulletGraphic.transform.position = new Vector3(
                    bulletGraphic.transform.position.x,
                    -1, // Depth Setting
                    bulletGraphic.transform.position.z);
            }
        }
        else
        {
            instance = Global.PrefabMgr.Spawn(Global.PrefabMgr.preloader.weaponShot.transform);
            ChangeTexture(instance);
        }

        instance.transform.rotation = rotation;
        // Only x is offset. Example: direction (0, 0, 1) adds nothing, and (1, 0, 0) shifts the
        // bullet 200 units along x.
        vecDstPos.x = vecDstPos.x + (m_BulletDir.x * 200);
        instance.transform.position = new Vector3(vecDstPos.x, vecDstPos.y, vecDstPos.z);

        QDataUpGradeWeapon weaponInfo = CurrentWeaponInfo;
        if (weaponInfo != null)
        {
            // Super bullets keep their prefab collider. Other bullets get a sphere radius of
            // ColliderSize.
            if (m_AttackType != WEAPON_ATTACK_TYPE.Super)
            {
                SphereCollider collider = instance.GetComponent<SphereCollider>();
                collider.radius = weaponInfo.ColliderSize;
            }
            SetInstanceBulletDamage(instance);

            BulletBase bulletScript = instance.GetComponent<BulletBase>();
            if (bulletScript != null)
                bulletScript.forwardVec = m_BulletDir;
        }
    }

    /// <summary>
    /// Risk and super sounds play when the counter reaches their frequency, and the counter then
    /// resets. Example: a frequency of 3 plays on every third call. Beam sounds loop and are kept
    /// in _FireSound, while straight sounds are one-shots.
    /// </summary>
    void PlayFireSound()
    {
        m_FireSoundCount++;

        if (m_AttackType == WEAPON_ATTACK_TYPE.Risk)
        {
            if (m_FireSoundCount >= m_RiskFireSoundFrequency)
            {
                m_FireSoundCount = 0;

                if (m_FireType == WEAPON_FIRE_TYPE.DEFAULT_BEAM)
                {
                    if(_FireSound != null)
                    {
                        Destroy(_FireSound);
                    }
                    if(_FireSound == null)
                        _FireSound = QSoundMgr.instance.Play("Sound/Sound/DarkSoulRiskSound", true);
                }
                else
                {
                    if (Global.PrefabMgr.preloader.riskShotSound != null)
                    {
                        GameObject sound = QSoundMgr.instance.Play(Global.PrefabMgr.preloader.riskShotSound, false);
                    }
                }
            }
        }
        else if (m_AttackType == WEAPON_ATTACK_TYPE.Super)
        {
            if (m_FireSoundCount >= m_SuperFireSoundFrequency)
            {
                m_FireSoundCount = 0;

                if (m_FireType == WEAPON_FIRE_TYPE.DEFAULT_BEAM)
                {
                    if(_FireSound != null)
                    {
                        Destroy(_FireSound);
                    }
                    if(_FireSound == null)
                        _FireSound = QSoundMgr.instance.Play("Sound/Sound/DarkSoulSuperShotSound", true);
                }
                else
                {
                    if (Global.PrefabMgr.preloader.superShotSound != null)
                    {
                        GameObject sound = QSoundMgr.instance.Play(Global.PrefabMgr.preloader.superShotSound, false);
                    }
                }
            }
        }
        else
        {
            if (m_FireType == WEAPON_FIRE_TYPE.DEFAULT_BEAM)
            {
                if (_FireSound != null)
                {
                    Destroy(_FireSound);
                    _FireSound = null;
                }
            }
        }
    }
}
