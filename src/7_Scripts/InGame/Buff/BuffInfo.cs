/// <summary>
/// Represents one active buff on a game object, with at most one component per Buff_Type when buffs
/// are created through AddBuff. Start turns on the buff's effects: shield visual, supershot, magnet
/// visual, double score or stun. For time-limited buffs, Update counts fValue down as remaining
/// seconds, fades the shield in two stages and destroys the component once the value goes negative.
/// OnDespawned undoes the effects at most once, whether it is reached from Update, RemoveBuff or
/// OnDestroy, and tells every Spawner-tagged object that the buff was released. The static helpers
/// look up, add and remove buffs by type.
/// </summary>
public class BuffInfo : UnityEngine.MonoBehaviour {
    public enum Buff_Type {
        Immortal,
        CrisisManagement,
        DoubleCore,
        DoubleScore,
        Stun,
        SuperShot,
        Magnetic,
        RiskShot,
        StreamMode,
        BombMagnetic,
        ItemShield,
        RiskShield,
        RiskControlShield,
		ClaymoreShield,
		ClaymoreShield_GradeR,
    }

    /// <summary>
    /// AddBuff sets this right after adding the component and before Start runs, so Start sees the
    /// correct type.
    /// </summary>
    public Buff_Type type;

    private SafeFloat m_fDuration = new SafeFloat();
    /// <summary>
    /// For time-limited buffs this holds the remaining seconds that Update counts down. Callers
    /// such as the boss stunner set it after AddBuff.
    /// </summary>
    private SafeFloat m_fValue    = new SafeFloat();
    public  float  m_BuffProbability = 0.0f;
    private UnityEngine.GameObject m_pBombMagneticEffect  = null;
    
    public  UnityEngine.GameObject pShieldEffect;
    private bool m_bIsShieldEffectChangeType1 = false;
    private UnityEngine.GameObject m_pShieldEffectChangeEffect = null;
    private UnityEngine.GameObject m_pShieldEffectChangeParticle = null;
    /// <summary>
    /// Once fewer than this many seconds remain, a shield spawns its warning particle, once.
    /// </summary>
    private float m_remainShieldEffectChange = 1.75f;
    /// <summary>
    /// Once fewer than this many seconds remain, the shield visual is despawned.
    /// </summary>
    private float m_remainShieldEffectChangeType2 = 1.5f;
    /// <summary>
    /// Guard that lets OnDespawned's cleanup run only once.
    /// </summary>
    private bool m_bDespawned = false;

    /// <summary>
    /// True for Immortal, StreamMode and every shield type.
    /// </summary>
    public  bool   HasDuration    { get{ return Buff_Type.Immortal == type || Buff_Type.StreamMode == type || HasShield; } }
    public  bool   IsStunning     { get{ return Buff_Type.Stun == type; } }
    /// <summary>
    /// True for Immortal and for every shield type.
    /// </summary>
    public  bool   isInvincibility { get{ return Buff_Type.Immortal == type || HasShield; } }
    public  bool   IsSupershot    { get{ return type == Buff_Type.SuperShot; } }
    public  bool   HasShield      { get{ return ( type == Buff_Type.RiskShield ||
                                                  type == Buff_Type.ItemShield || 
                                                  type == Buff_Type.RiskControlShield ||
                                                  type == Buff_Type.ClaymoreShield  ||
                                                  type == Buff_Type.ClaymoreShield_GradeR  ); } }
    public  bool   IsCrisisManagement {
        get {

            if (type == Buff_Type.CrisisManagement)
                return true;

            return false;
        }
    }
    
    public  bool   IsDoubleCore   { get{ return type == Buff_Type.DoubleCore; } }
    public  bool   IsDoubleScore  { get{ return type == Buff_Type.DoubleScore; } }
    public  float  fValue {
        get {
            return m_fValue.GetSafty();
        }
        set {
            m_fValue.Set( value );
        }
    }

    public  float  fDuration {
        get {
            return m_fDuration.GetSafty();
        }
        set {
            m_fDuration.Set( value );
        }
    }
    public  bool   IsMagnetic       { get{ return type == Buff_Type.Magnetic || type == Buff_Type.BombMagnetic; } }

    /// <summary>
    /// These are the buffs whose fValue Update counts down; Immortal, Magnetic, CrisisManagement
    /// and RiskShot stay until they are removed.
    /// </summary>
    public  bool   HasTimeLimit {
        get {
            if( IsDoubleCore    ||
                IsDoubleScore   ||
                IsStunning      ||
                IsSupershot     ||
                type == Buff_Type.StreamMode ||
                type == Buff_Type.BombMagnetic ||
                HasShield ) 
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Returns the first direct child that itself has a child named BusterFx, falling back to this
    /// object's transform. Shield and magnet visuals are attached here.
    /// </summary>
    public UnityEngine.Transform ShipTransform {
        get {
            UnityEngine.Transform _returnTransform = gameObject.transform;
            for( int i = 0; i < transform.GetChildCount(); i++ ) {
                UnityEngine.Transform _child = transform.GetChild(i);
                
                if( null != _child.FindChild( "BusterFx" ) ) {
                    _returnTransform = _child;
                    break;
                }
            }
            
            return _returnTransform;
        }
    }

    private void SetShieldEffect() {
        // Only one shield visual exists at a time. CheckShieldBuff relies on this to recreate the
        // visual only after Update has despawned it.
        if( null != pShieldEffect ) {
            return;
        }

        
        UnityEngine.GameObject _spawned = null;
        
		// Claymore shields use their own visual and warning particle, and every other type gets
		// the default pair.
		if( type == Buff_Type.ClaymoreShield ) {
			_spawned = Global.PrefabMgr.Spawn( Global.PrefabMgr.preloader.m_GoInGameShieldEffect1.gameObject.transform );
			
			m_pShieldEffectChangeParticle = Global.PrefabMgr.preloader.m_GoInGameShieldEffectEffect1;
			
			
		} else if( type == Buff_Type.ClaymoreShield_GradeR ) {
			_spawned = Global.PrefabMgr.Spawn( Global.PrefabMgr.preloader.m_GoInGameShieldEffect3.gameObject.transform );
			
			m_pShieldEffectChangeParticle = Global.PrefabMgr.preloader.m_GoInGameShieldEffectEffect3;
			
		} else {
			_spawned = Global.PrefabMgr.Spawn( Global.PrefabMgr.preloader.m_GoInGameShieldEffect.gameObject.transform );
			m_pShieldEffectChangeParticle = Global.PrefabMgr.preloader.m_GoInGameShieldEffect2Effect;
		}


        // Parented with zero local offset, so the visual sits on the ship anchor and follows it.
        _spawned.transform.parent         = ShipTransform;
        _spawned.transform.localPosition  = UnityEngine.Vector3.zero;
        
        pShieldEffect = _spawned;
    }

    private void Start() {

        // && binds tighter than ||, so ItemShield always gets a visual. Immortal and the other
        // shields get one only outside the tutorial scene, and StreamMode never does.
        if( HasDuration && type != Buff_Type.StreamMode && UnityEngine.Application.loadedLevelName != "TutorialGameScene" || type == Buff_Type.ItemShield ) {
            SetShieldEffect();
        }

        if( IsSupershot ) {

            WeaponEquip _weaponEquip = this.gameObject.GetComponent<WeaponEquip>();
            if( null != _weaponEquip ) {
                _weaponEquip.OnSupershot(true, false);
            }
        }

        if( IsMagnetic ) {
            UnityEngine.GameObject _spawned = Global.PrefabMgr.Spawn( Global.PrefabMgr.preloader.m_GoInGamePickEffect.gameObject.transform );
            _spawned.transform.parent         = ShipTransform;
            _spawned.transform.localPosition  = UnityEngine.Vector3.zero;
            
            // Only the BombMagnetic visual is kept so that OnDespawned can remove it; the plain
            // Magnetic visual is not tracked.
            if( type == Buff_Type.BombMagnetic ) {
                m_pBombMagneticEffect = _spawned;
            }
        }

        if( IsDoubleScore ) {
            Global.Player.GameInfo.ActiveItem( LootItemType.DoubleScore, true );
        }
        if( IsStunning ) {
            // Stun is delivered as an EnableStun message to the object's own components, and
            // OnDespawned later sends DisableStun.
            this.gameObject.SendMessage( "EnableStun" );
        }
    }

    /// <summary>
    /// Clears any warning particle. If fewer than 1.75 s remain, it also clears the warning flag
    /// and restores the shield visual in case Update already removed it. If fValue is still below
    /// 1.75 afterwards, the next Update spawns the warning particle again.
    /// </summary>
    public void CheckShieldBuff() {

        if(m_pShieldEffectChangeEffect != null ) {
            UnityEngine.Object.Destroy(m_pShieldEffectChangeEffect);
        }


        if(fValue < m_remainShieldEffectChange) {

            m_bIsShieldEffectChangeType1 = false;

            SetShieldEffect();
        }
    }
    private void Update() {
        if( HasTimeLimit ) {
            // For these buffs, fValue is the remaining time in seconds.
            fValue -= UnityEngine.Time.smoothDeltaTime;

            // Buff_Type order puts ItemShield, RiskShield, RiskControlShield and both Claymore
            // shields last, so this test selects exactly the shield types.
            if(type >= Buff_Type.ItemShield) {
                // The flag makes this run once per countdown; for example, a 5 s shield shows its
                // warning when 1.75 s are left.
                if(fValue <  m_remainShieldEffectChange && m_bIsShieldEffectChangeType1 == false) {
                    m_bIsShieldEffectChangeType1 = true;
                    if(m_pShieldEffectChangeParticle != null) {
                        m_pShieldEffectChangeEffect = Global.PrefabMgr.ParticleSpawn( m_pShieldEffectChangeParticle.transform );
                        if( null != m_pShieldEffectChangeEffect ) {
                            m_pShieldEffectChangeEffect.transform.position = transform.position;
                            m_pShieldEffectChangeEffect.transform.parent = transform;
                        }
                    }
                }
            }

            if(type >= Buff_Type.ItemShield) {
                // From 1.5 s left, the shield visual is gone and only the warning particle remains
                // for the last moments.
                if(fValue <  m_remainShieldEffectChangeType2) {
                    if(pShieldEffect != null) {
                        Global.PrefabMgr.Despawn( pShieldEffect );
                        pShieldEffect = null;
                    }
                }
            }
            
            // OnDespawned runs before Destroy, so the later OnDestroy call finds the guard set and
            // does nothing.
            if( fValue < 0.0f ) {
                if(m_pShieldEffectChangeEffect != null) {
                    UnityEngine.Object.Destroy(m_pShieldEffectChangeEffect);
                }
                OnDespawned();
                UnityEngine.Object.Destroy(this);
            }
        }
    }
    
    /// <summary>
    /// isAutoDespawn only reaches WeaponEquip. It is true only when OnDestroy is the first caller,
    /// because Update and RemoveBuff pass false and set the guard first.
    /// </summary>
    private void   OnDespawned( bool isAutoDespawn = false ) {
        if( m_bDespawned ) {
            return;
        }
        m_bDespawned = true;
        UnityEngine.GameObject[] _spawners = UnityEngine.GameObject.FindGameObjectsWithTag("Spawner");
        foreach( UnityEngine.GameObject _obj in _spawners ) {
            // Every Spawner-tagged object and its children receive ReleaseBuff with this
            // component, and none of them is required to handle it.
            _obj.BroadcastMessage( "ReleaseBuff", this, UnityEngine.SendMessageOptions.DontRequireReceiver );
        }

        if( IsSupershot ) {
            WeaponEquip _weaponEquip = this.gameObject.GetComponent<WeaponEquip>();
            if( null != _weaponEquip ) {
                _weaponEquip.OnSupershot( false, isAutoDespawn );
            }
        }

        if( type == Buff_Type.BombMagnetic ) {
            if( null != m_pBombMagneticEffect ) {
                Global.PrefabMgr.Despawn( m_pBombMagneticEffect );
            }
        }

        if( IsDoubleScore ) {
            Global.Player.GameInfo.ActiveItem( LootItemType.DoubleScore, false );
        }
        
        if( pShieldEffect != null ) {
            Global.PrefabMgr.Despawn( pShieldEffect );
        }

        if( IsStunning ) {
            UnityEngine.GameObject _BossSpawner = UnityEngine.GameObject.FindWithTag( "BossSpawner" );
            if( null != _BossSpawner ) {
                BossSpawner _bossSpawner = _BossSpawner.GetComponent<BossSpawner>();
                if( null != _bossSpawner ) {
                    // DisableStun is sent only to a boss, and only while not every boss has been
                    // destroyed.
                    if( !_bossSpawner.is_destroy_all_boss() ) {
                        if( null != this.gameObject.GetComponent<BossAttackBehavior>() ) {
                            this.gameObject.SendMessage( "DisableStun" );
                        }
                    }
                }
            }
        }
        // Zeroing fValue after cleanup means any caller still holding this component sees no time
        // left.
        fValue = 0.0f;
    }
    
    private void OnDestroy() {
        OnDespawned( true );
    }

    static public  bool HasBuff( UnityEngine.GameObject gameobject, Buff_Type buffType ) {
        BuffInfo[] infos = gameobject.GetComponents<BuffInfo>();
        foreach( BuffInfo info in infos ) {
            if( info.type == buffType ) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// buffinfo is left unchanged when nothing matches.
    /// </summary>
    static public bool FindBuff( UnityEngine.GameObject gameobject, Buff_Type buffType, ref BuffInfo buffinfo ) {
        BuffInfo[] infos = gameobject.GetComponents<BuffInfo>();
        foreach( BuffInfo info in infos ) {
            if( info.type == buffType ) {
                buffinfo = info;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the existing component when one of this type is already present, so its Start does
    /// not rerun; callers that then set fValue refresh it.
    /// </summary>
    static public  BuffInfo AddBuff( UnityEngine.GameObject gameobject, Buff_Type buffType ) {
   
        UnityEngine.Debug.Log( "Add buff : " + buffType );
        
        BuffInfo[] infos = gameobject.GetComponents<BuffInfo>();
        foreach( BuffInfo info in infos ) {
            if( info.type == buffType ) {
                return info;
            }
        }
        BuffInfo buffInfo = gameobject.AddComponent<BuffInfo>();
        buffInfo.type = buffType;
        
        return buffInfo;
    }
    
    /// <summary>
    /// Only the first matching buff is removed. OnDespawned is called directly because Destroy
    /// takes effect later in the frame.
    /// </summary>
    static public  void    RemoveBuff( UnityEngine.GameObject gameobject, Buff_Type buffType ) {

        if(buffType == Buff_Type.RiskShield) {
            UnityEngine.Debug.LogError( "Remove buff : " + buffType );    
        }
        
        BuffInfo[] infos = gameobject.GetComponents<BuffInfo>();
        foreach( BuffInfo info in infos ) {
            if( info.type == buffType ) {
                info.OnDespawned();
                UnityEngine.Object.Destroy(info);
                break;
            }
        }
    }
}
