/*
 * Owns the ship's main weapon instance and rebuilds it whenever the attack mode or the weapon data
 * changes. Start caps the level and subscribes to the play and game-over events: OnPlayerPlay
 * enables the handlers and builds a Normal weapon, and OnPlayerDied disables them and
 * unsubscribes. Super shot, risk shot and power-up all go through CreateWeapon, which may promote
 * the type to Super, removes the current weapon through RemoveCurrentWeapon, then spawns
 * WeaponMesh and configures its Weapon. A Super beam weapon cannot be replaced while the super
 * shot is still on.
 */
using UnityEngine;

public class WeaponEquip : MonoBehaviour
{
    private SafeBoolean isSuperShotActivated = new SafeBoolean();

    /// <summary>
    /// Stored in a SafeBoolean as 1 or 0; only a stored 1 reads as true.
    /// </summary>
    public bool bSuperShoted
    {
        get { return isSuperShotActivated.GetSafty() == 1; }
        set { isSuperShotActivated.Set(value ? 1 : 0); }
    }

    public GameObject WeaponMesh;
    int Level;
    int MaxLevel;
    /// <summary>
    /// The current weapon instance. CreateWeapon overwrites it with each new spawn, and only
    /// OnSupershot's auto-despawn path sets it to null.
    /// </summary>
    GameObject go;
    GameObject overHeatedEffect = null;
	
	public Transform Root;
	
    public bool IsRiskMode = false;
    public bool bGameStarted = false;
    public QDataUpGradeWeapon UpGradeWeaponInfo;
    public bool IsPowerMode = false;
    public GameObject shotSound;

    // Use this for initialization
    void Start()
    {
        // The level cap is three above the equipped parts level and never more than 30: PartsLevel
        // 10 gives 13, and 28 gives 30.
        MaxLevel = Mathf.Min(30, UpGradeWeaponInfo.PartsLevel + 3);
        if (Global.Player.GameInfo != null)
        {
            Global.Player.GameInfo.OnPlayerPlay += OnPlayerPlay;
            Global.Player.GameInfo.GameOver += OnPlayerDied;
        }
    }

    void CreateWeapon(Weapon.WEAPON_ATTACK_TYPE attackType)
    {
        // An active super-shot parts mode in the main game, or an installed super-shot part in the
        // lobby, forces the Super type and adds a SuperShot buff whose fValue is raised to at
        // least 999.
        if (Global.Player.GameInfo != null)
        {
            if (Application.loadedLevelName == "MainGameScene")
            {
                if (Global.Player.GameInfo.InGamePartsInfo != null)
                {
                    if (Global.Player.GameInfo.InGamePartsInfo.IsSuperShotMode)
                    {
                        BuffInfo buff = BuffInfo.AddBuff(gameObject, BuffInfo.Buff_Type.SuperShot);
                        buff.fValue = Mathf.Max(buff.fValue, 999f);
                        attackType = Weapon.WEAPON_ATTACK_TYPE.Super;
                    }
                }
            }
        }

        if (Application.loadedLevelName == "RenewalLobbyScene")
        {
            if (Global.Player.mainShipInfo.HasInstalledSuperShotParts())
            {
                BuffInfo buff = BuffInfo.AddBuff(gameObject, BuffInfo.Buff_Type.SuperShot);
                buff.fValue = Mathf.Max(buff.fValue, 999f);
                attackType = Weapon.WEAPON_ATTACK_TYPE.Super;
            }
        }

        // If the current Super beam cannot be removed, the existing weapon is kept and nothing new
        // is spawned.
        if (RemoveCurrentWeapon() == false)
            return;

        QDataUpGradeWeapon UpGradeWeaponTB = UpGradeWeaponInfo;

        go = Global.PrefabMgr.Spawn(WeaponMesh.transform);
        if (null != go)
        {
            // The new weapon is attached and configured only when Root is set; it is switched to
            // TOUCH_CONTINUE straight away.
            if (Root != null)
            {
                go.transform.parent = this.gameObject.transform;
                go.transform.position = Root.transform.position;
                go.transform.localEulerAngles = new Vector3(0, 0, 0);

                Weapon tempWep = go.GetComponent<Weapon>();
				tempWep.m_WeaponIndex = UpGradeWeaponTB.PartsID;
                tempWep.m_AttackType = attackType;
                tempWep.CurrentWeaponInfo = UpGradeWeaponInfo;
                go.SendMessage("SetWeaponState", Weapon.WEAPON_STATE.TOUCH_CONTINUE);
            }
        }
    }

    /// <summary>
    /// Returns false only for a DEFAULT_BEAM weapon in Super attack while bSuperShoted is true. In
    /// every other case the current weapon, if there is one, has its delegates deleted and is
    /// despawned, and true is returned.
    /// </summary>
    bool RemoveCurrentWeapon()
    {
        if(null != go)
        {
            if (IsWeaponType(Weapon.WEAPON_FIRE_TYPE.DEFAULT_BEAM))
            {
                if (go.GetComponent<Weapon>().m_AttackType == Weapon.WEAPON_ATTACK_TYPE.Super)
                {
                    if (bSuperShoted)
                    {
                        return false;
                    }
                }
				Weapon tempWep = go.GetComponent<Weapon>();
				tempWep.DeleteDelegate();
				Global.PrefabMgr.Despawn(go);
            }
            else
            {
                Weapon tempWep = go.GetComponent<Weapon>();
                tempWep.DeleteDelegate();
                Global.PrefabMgr.Despawn(go);
            }
        }

        return true;
    }

    /// <summary>
    /// Requires go to be non-null.
    /// </summary>
    bool IsWeaponType(Weapon.WEAPON_FIRE_TYPE weaponType)
    {
        if (go.GetComponent<Weapon>().m_FireType == weaponType )
        {
            return true;
        }
        
        return false;
    }

    public GameObject CurrentWeapon
    {
        get { return go; }
    }

    /// <summary>
    /// Ignored before play starts or when the flag already matches. With isAutoDespawn the weapon
    /// is removed and go is cleared rather than rebuilt; otherwise the weapon is rebuilt for the
    /// new state.
    /// </summary>
    public void OnSupershot(bool enable, bool isAutoDespawn = false)
    {
		if( bGameStarted == false )
			return;
		
        if( bSuperShoted == enable)
            return;

        bSuperShoted = enable;
        if (isAutoDespawn)
        {
            bool bRemove = RemoveCurrentWeapon();
            if (bRemove)
                go = null;
        }
        else
        {
            CreateWeapon(GetWeaponAttackState());
            go.SendMessage("SetWeaponState", Weapon.WEAPON_STATE.TOUCH_CONTINUE);  
        }
    }

    /// <summary>
    /// Turning risk on during a super shot only records the flag and leaves the weapon and the
    /// effect untouched. Otherwise the overheat effect is spawned at this object's origin, or
    /// despawned, and the weapon is rebuilt.
    /// </summary>
    void OnRiskShot(bool enable)
    {
		if( bGameStarted == false )
			return;
		
        if (bSuperShoted)
        {
            if (enable)
            {
                IsRiskMode = enable;
                return;
            }
        }

        IsRiskMode = enable;
        if (IsRiskMode)
        {
            this.overHeatedEffect = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.WeaponOverheat.transform);
            this.overHeatedEffect.transform.parent = this.gameObject.transform;
            this.overHeatedEffect.transform.localPosition = Vector3.zero;
        }
        else
        {
            if (this.overHeatedEffect)
                Global.PrefabMgr.EnemyDespawn(this.overHeatedEffect);
        }

        CreateWeapon(GetWeaponAttackState());
        if (go != null)
        {
            go.SendMessage("SetWeaponState", Weapon.WEAPON_STATE.TOUCH_CONTINUE);
        }
    }

    /// <summary>
    /// Risk takes priority over Super, and Super over Normal.
    /// </summary>
    Weapon.WEAPON_ATTACK_TYPE GetWeaponAttackState()
    {
        return (IsRiskMode ? Weapon.WEAPON_ATTACK_TYPE.Risk : bSuperShoted ? Weapon.WEAPON_ATTACK_TYPE.Super : Weapon.WEAPON_ATTACK_TYPE.Normal);
    }

    public bool bPowerUpDropped;
    void OnPowerUp()
    {
		if( bGameStarted == false )
			return;
		
        // At the level cap, or when no different upgrade is pending (NextUpgrade is 0 or equals
        // the current id), the pickup pays 1000 crystals instead. Otherwise the bullet id is
        // switched, the weapon data is reloaded and the weapon is rebuilt with the current attack
        // state.
        if (MaxLevel <= Global.Player.GameInfo.CurrentMainShip.aeBullet.WeaponData.PartsLevel)
        {
            bPowerUpDropped = true;
            Global.Player.GameInfo.CrystalCount += 1000;
            RewardInfo.MakeItemText("1000", this.gameObject.transform.position);
        }
        else
        {
            int currentId = Global.Player.GameInfo.CurrentMainShip.aeBullet.Id;
            int powerUpId = Global.Player.GameInfo.NextUpgrade;

            if (powerUpId == 0 || currentId == powerUpId) 
            {
                Global.Player.GameInfo.CrystalCount += 1000;
                RewardInfo.MakeItemText("1000", this.gameObject.transform.position);
            }
            else
            {
                GameObject effect = Global.PrefabMgr.ParticleSpawn( Global.PrefabMgr.preloader.UpgradeEffectParticle.transform, this.gameObject.transform.position, Quaternion.identity);
                Global.Player.GameInfo.CurrentMainShip.aeBullet.Id = powerUpId;
                UpGradeWeaponInfo = Global.Player.GameInfo.CurrentMainShip.aeBullet.WeaponData;
                CreateWeapon(GetWeaponAttackState());
                go.SendMessage("SetWeaponState", Weapon.WEAPON_STATE.TOUCH_CONTINUE); 
            }
        }
    }

    void OnPlayerPlay()
    {       
        bGameStarted = true;
        CreateWeapon(Weapon.WEAPON_ATTACK_TYPE.Normal);
    }

    void OnPlayerDied()
    {
        bGameStarted = false;
        // Unsubscribing here means later play events no longer reach this component.
        Global.Player.GameInfo.OnPlayerPlay -= OnPlayerPlay;
        Global.Player.GameInfo.GameOver -= OnPlayerDied;
    }
}
