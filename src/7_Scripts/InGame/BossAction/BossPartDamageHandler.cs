/// <summary>
/// Handles damage and destruction of one boss part. OnDamaged follows the whole-boss handler:
/// throttled hit particles, a shader flash that Update drains, percentage bonus damage for player
/// and missile hits fed to BossPartBehavior's HP bar, and bomb points for the player. All of this
/// is skipped while invincible is set. OnHitDestroy spawns a destruction particle and a dummy
/// effect pinned to the part, plays a sound, notifies ancestors and then deactivates the part,
/// which also keeps it from running twice. ChangeDestroyEffect later swaps that dummy for
/// m_DestructGlovalEffect at the same spot, and DamageShared forwards the part's destruct damage to
/// its parent boss.
/// </summary>
[UnityEngine.AddComponentMenu( "Game/Damage/BossPartDamageHandler" )]
public class BossPartDamageHandler : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Child named Attach, looked up in Start. When present, the destroyed-part dummy is pinned
    /// here.
    /// </summary>
    UnityEngine.Transform       m_pAttachedPoint;
    /// <summary>
    /// Child named Effect. When present, the destruction particle takes its position and rotation;
    /// otherwise it takes the part's own.
    /// </summary>
    UnityEngine.Transform       m_pDestructEffectPoint;
    UnityEngine.GameObject      m_pDestructEffect;
    /// <summary>
    /// Prefab that ChangeDestroyEffect spawns in place of the dummy. If it is unset, that call only
    /// removes the dummy.
    /// </summary>
    public  UnityEngine.GameObject  m_DestructGlovalEffect;
    private float               m_damagedMarkRemainTime;
    /// <summary>
    /// Parent captured at Start. OnHitDestroy re-attaches the part to it if the part has been
    /// unparented by then.
    /// </summary>
    private UnityEngine.Transform   	m_parentorigin;
    /// <summary>
    /// When set, OnDamaged returns at once: no particle, flash, bonus damage or bomb points.
    /// </summary>
    public  bool                invincible;
    private float                   m_entireDamageTime;
    /// <summary>
    /// Dummy effect spawned by OnHitDestroy and later read by ChangeDestroyEffect.
    /// </summary>
    private UnityEngine.GameObject  m_partsDummy;
    public  bool                m_bIsNotDropPartsRwardItem;     // 부스트용 보스를 위한 전용 부품의 장착 아이템 드랍을 안하기 위한..

	private void Start () {
        m_pAttachedPoint        = transform.FindChild("Attach");
        m_pDestructEffectPoint  = transform.FindChild("Effect");
        m_damagedMarkRemainTime = 0.0f;
        
        if( null != gameObject.transform.parent ) {
            m_parentorigin = gameObject.transform.parent;
        }
    }
    
    private void Update () {
        // These are the same timers as in the whole-boss handler: a 0.1 s particle throttle and a
        // 0.6 flash drained at 20 times frame time.
        m_damagedMarkRemainTime = UnityEngine.Mathf.Max( 0.0f, m_damagedMarkRemainTime - UnityEngine.Time.smoothDeltaTime );
       
        UnityEngine.Renderer[] renderers = gameObject.GetComponentsInChildren<UnityEngine.Renderer>();
        foreach( UnityEngine.Renderer renderer1 in renderers ) {
            if( renderer1 != null ) {
                renderer1.material.SetFloat("_DamagedTime",m_entireDamageTime);
            }
        }
        
        m_entireDamageTime = UnityEngine.Mathf.Max( 0.0f, m_entireDamageTime - UnityEngine.Time.smoothDeltaTime * 20.0f );
    }
    
    UnityEngine.GameObject SpawnEnemyHitEffect {
        get {
            return Global.PrefabMgr.preloader.m_GoSpawnEnemyHitGlovalEffect;
        }
    }
    private void OnDamaged( DamageInfo.DamageResult damageResult ) {
        
        if( invincible ) {
            return;
        }
        
        if( SpawnEnemyHitEffect != null ) {
            if( m_damagedMarkRemainTime <= 0.0f ) {
                m_damagedMarkRemainTime = 0.1f;
                DamageInfo.DamageResult p_damageResult = damageResult;
                UnityEngine.Vector3 _hitPos = p_damageResult.hitPosition;
                UnityEngine.GameObject spawned = Global.PrefabMgr.ParticleSpawn( SpawnEnemyHitEffect.transform );
                if( null != spawned ) {
                    spawned.transform.position =  Global.Util.GetHitPositionCheckLaserTypeBullet( damageResult, gameObject, false );
                }
            }
        }
       
        m_entireDamageTime = 0.6f;

        // 깡패 셔틀이 느낄수 있게 치명타는 여기서 더해가면 된다.
        if( (damageResult.attacker.tag == "Player") ||
            (damageResult.attacker.tag == "Missile") ) {
            
            // The percentage bonus works as in the boss handler, so a 200 hit with BossAddDamage
            // 15 adds 30.
            int _criticalHit = Global.Player.GameInfo.CurrentMainShip.FindPlaneAbilityData.BossAddDamage;
            if( 0 < _criticalHit ) {
            DamageInfo.DamageResult _newDamageResult = new DamageInfo.DamageResult();
            _newDamageResult.attacker = damageResult.attacker;
                _newDamageResult.damage   = damageResult.damage * _criticalHit * 0.01f;
            _newDamageResult.hitPosition = damageResult.hitPosition;

            DamageInfo.DamageResult p_damageResult = _newDamageResult;
            
            // The bonus damage goes through this part's own ApplyDamage receivers.
            SendMessage("ApplyDamage", p_damageResult);
            
            BossPartBehavior _bossPartBehavior = gameObject.GetComponent<BossPartBehavior>();
            if( null != _bossPartBehavior ) {
                // Unlike the whole-boss handler, there is no Unkillable check here; the bar always
                // receives the truncated bonus.
                _bossPartBehavior.ReceiveDamageHPBar( (int) p_damageResult.damage );
                }
            }
        }
        
        // The player is searched by tag on every hit rather than cached. With no Player object,
        // the bomb points are skipped.
        UnityEngine.GameObject _player = UnityEngine.GameObject.FindGameObjectWithTag( "Player" );
        if( null != _player ) {
            PlayerBombInfo _playerBombInfomation = _player.GetComponent<PlayerBombInfo>();
            _playerBombInfomation.IncreaseBp( damageResult );
        }
    }
    
    private void OnHitDestroy( DamageInfo.DamageResult p_damageResult ) {
        
        // The part deactivates itself at the end of this method, so an inactive part is treated as
        // already destroyed.
        if( false == gameObject.active ) {
            return ;
        }
        
        // 파괴 파티클 생성
        UnityEngine.Transform _transform = gameObject.GetComponent<UnityEngine.Transform>();

        UnityEngine.GameObject _enemyDestroyedBoss1 = Global.PrefabMgr.preloader.m_GoEnemyDestroyedBoss1;
        if( null != _enemyDestroyedBoss1 ) {
            // 파티클 생성
            UnityEngine.GameObject objParticle = Global.PrefabMgr.ParticleSpawn( _enemyDestroyedBoss1.transform );
            if( null != objParticle ) {
                if( null == m_pDestructEffectPoint ) {
                    // Without an Effect child, the particle uses the part's own position and
                    // rotation.
                    objParticle.transform.position = _transform.position;
                    objParticle.transform.rotation = _transform.rotation;
                }
                else {
                    objParticle.transform.position = m_pDestructEffectPoint.position;
                    objParticle.transform.rotation = m_pDestructEffectPoint.rotation;
                }
            }
        }

        UnityEngine.GameObject _preEffectPartsDestroy = Global.PrefabMgr.preloader.m_GoPreEffectPartsDestroy;
        if( null != _preEffectPartsDestroy ) {
            m_partsDummy = Global.PrefabMgr.Spawn( _preEffectPartsDestroy.transform );
                // The dummy is first placed on the part itself; the branches below re-parent it
                // when a better anchor exists.
                m_partsDummy.transform.parent   = gameObject.transform;
                m_partsDummy.transform.position = _transform.position;
                m_partsDummy.transform.rotation = UnityEngine.Quaternion.identity;
            if( null != m_pAttachedPoint ) {
                    m_partsDummy.transform.parent   = m_pAttachedPoint;
                    m_partsDummy.transform.position = m_pAttachedPoint.position;
                    m_partsDummy.transform.rotation = m_pAttachedPoint.rotation;
            } else {
                // Skinned Mesh는 앵커포인트가 없으면 0 번쨰 본에 영향을 받음...
                UnityEngine.SkinnedMeshRenderer rendererSkin = gameObject.GetComponent<UnityEngine.SkinnedMeshRenderer>();
                if( rendererSkin ) {
                    // Parenting to the first bone makes the dummy move with the skinned mesh. Its
                    // position follows the bone, while it keeps the identity world rotation set
                    // above.
                    UnityEngine.Transform tfmSkinned = rendererSkin.bones[0];
                        m_partsDummy.transform.parent   = tfmSkinned;
                        m_partsDummy.transform.position = tfmSkinned.position;
                }
            }
        }
        
        // MakeRewards is broadcast only when this flag is set and the destruction particle prefab
        // exists, and it passes the part's position.
        if( m_bIsNotDropPartsRwardItem ) {
            if( null != _enemyDestroyedBoss1 ) {
                gameObject.BroadcastMessage( "MakeRewards", _transform.position, UnityEngine.SendMessageOptions.DontRequireReceiver );
            }
        }
        
        UnityEngine.GameObject _hitSound = QSoundMgr.instance.Play( "Sound/Sound/BossPartsHit_Obj", false );
        
        // Re-attaching first matters because SendMessageUpwards below reaches only this object and
        // its ancestors, so a detached part would not notify the boss.
        if( null == gameObject.transform.parent ) {
            gameObject.transform.parent = m_parentorigin;
        }
        
        // Receivers get the part's object name, and no receiver is required.
        gameObject.SendMessageUpwards( "OnPartDestroyed", gameObject.name, UnityEngine.SendMessageOptions.DontRequireReceiver );
        // Deactivating last also arms the guard at the top of this method.
        gameObject.active = false;
    }


    /// <summary>
    /// Applies the part's configured destruct damage, scaled by the stage leveling helper, to the
    /// parent boss's DamageInfo. If the behavior, the parent, the DamageInfo or the ability data is
    /// missing, the call does nothing.
    /// </summary>
    private void DamageShared() {
        BossPartBehavior _partbhv = gameObject.GetComponent<BossPartBehavior>();
        if( null != _partbhv ) {
            if( null != _partbhv.mParent ) {
                DamageInfo _pBossDamageInfo = _partbhv.mParent.GetComponent<DamageInfo>();
                if( _pBossDamageInfo != null ) {
                    if( _partbhv.m_PartsAblilty != null ) {
                        int _damage = SpawnEnemyMgr.Instance._YSpawnStageLeveling.AddBossPartsDestructLevelingDamage( _partbhv.m_PartsAblilty.DestructDamage );
                        _pBossDamageInfo.OnDamage( _damage, _partbhv.mParent );
                    }
                }
            }
        }
    }

    // OnTriggerStay -> DestroyedEffect -> 연쇄폭발모드에서 연쇄 대상 제외처리를 위해 Trigger Stay상태로 변경할것
    public void ChangeDestroyEffect() {
        if( null == m_partsDummy ) {
            return ;
        }
        
        // Parent, position and rotation are read before the dummy is despawned so the replacement
        // can take its exact place.
        UnityEngine.Transform _currentTransform = m_partsDummy.transform.parent;
        UnityEngine.Vector3 _currentPosition    = m_partsDummy.transform.position;
        UnityEngine.Quaternion _currentRotation = m_partsDummy.transform.rotation;
        
        // The dummy is removed even when no replacement prefab is set.
        Global.PrefabMgr.EnemyDespawn( m_partsDummy );
        
        if( null == m_DestructGlovalEffect ) {
            return ;
        }
            
        UnityEngine.GameObject spawned = Global.PrefabMgr.ParticleSpawn( m_DestructGlovalEffect.transform );
        if( null == spawned ) {
            return ;
        }
            
        // The new effect gets the dummy's parent, so it follows the same anchor the dummy did.
        spawned.transform.parent   = _currentTransform;
        spawned.transform.position = _currentPosition;
        spawned.transform.rotation = _currentRotation;
    }
}
