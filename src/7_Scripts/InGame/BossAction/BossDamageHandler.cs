/// <summary>
/// Reacts to hits on a boss object with throttled hit particles, a brief shader flash, bonus boss
/// damage for player and missile hits, and bomb points for the player. OnDamaged sets two timers,
/// and Update counts both down each frame. Before it decays, the flash timer is written into every
/// child renderer's material as _DamagedTime. OnHitDestroy runs its teardown only while the
/// collider is still a trigger and clears that flag, so it runs at most once. It then notifies the
/// boss spawner, child effects and game-info listeners.
/// </summary>
[UnityEngine.AddComponentMenu( "Game/Damage/BossDamageHandler" )]
public class BossDamageHandler : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Seconds until another hit particle may spawn. OnDamaged sets it to 0.1, so at most one
    /// particle appears every 0.1 s however often the boss is hit.
    /// </summary>
    private float                    m_damagedMarkRemainTime;
    private UnityEngine.GameObject   m_player;
    /// <summary>
    /// Flash strength passed to the shader. OnDamaged sets it to 0.6 and Update drains it at 20
    /// times frame time, so it reaches zero after 0.03 s of smoothed frame time.
    /// </summary>
    private float                    m_entireDamageTime;
    private DamageInfo               m_damageComponent;
    
    UnityEngine.GameObject SpawnEnemyHitEffect {
        get {
            return Global.PrefabMgr.preloader.m_GoSpawnEnemyHitGlovalEffect;
        }
    }
    
    // Use this for initialization
    private void Start () {
        // Cached here, and OnDamaged looks the player up again whenever this is null, for example
        // if no Player-tagged object existed yet at Start.
        m_player = UnityEngine.GameObject.FindGameObjectWithTag( "Player" );
        m_entireDamageTime = 0.0f;
        m_damageComponent = gameObject.GetComponent<DamageInfo>();
    }
    
    private void Update () {
        m_damagedMarkRemainTime = UnityEngine.Mathf.Max( 0.0f, m_damagedMarkRemainTime - UnityEngine.Time.smoothDeltaTime );
       
        // The renderer list is fetched every frame, so children added or removed at run time are
        // picked up. The value is written before the decay below, so the first frame after a hit
        // gets the full 0.6.
        UnityEngine.Renderer[] renderers = gameObject.GetComponentsInChildren<UnityEngine.Renderer>();
        foreach( UnityEngine.Renderer renderer1 in renderers ) {
            if( renderer1 != null ) {
                renderer1.material.SetFloat("_DamagedTime",m_entireDamageTime);
            }
        }
        
        m_entireDamageTime = UnityEngine.Mathf.Max( 0.0f, m_entireDamageTime - UnityEngine.Time.smoothDeltaTime * 20.0f );
    }
    
    private void OnDamaged( DamageInfo.DamageResult damageResult ) {

        if( SpawnEnemyHitEffect != null ) {

            // Hits inside the 0.1 s window still flash and still deal bonus damage below; they
            // only skip the particle.
            if( m_damagedMarkRemainTime <= 0.0f ) {
                m_damagedMarkRemainTime = 0.1f;

                DamageInfo.DamageResult p_damageResult = damageResult;
                UnityEngine.Vector3 _hitPos = p_damageResult.hitPosition;
                UnityEngine.GameObject spawned = Global.PrefabMgr.ParticleSpawn( SpawnEnemyHitEffect.transform );
                if( null != spawned ) {
                    // The particle is placed at the position the helper computes, not at the raw
                    // hitPosition.
                    spawned.transform.position = Global.Util.GetHitPositionCheckLaserTypeBullet( damageResult, gameObject, true );
                }
            }
        }
       
        m_entireDamageTime = 0.6f;

        // 깡패 셔틀이 느낄수 있게 치명타는 여기서 더해가면 된다.
        if( ( damageResult.attacker.tag == "Player" ) || 
            ( damageResult.attacker.tag == "Missile" ) ) {
            
            // BossAddDamage is a percentage of the incoming hit that is added as extra damage. For
            // example, a 200 hit with BossAddDamage 15 gives 200 * 15 * 0.01 = 30 more, and zero
            // or a negative value adds nothing.
            int _criticalHit = Global.Player.GameInfo.CurrentMainShip.FindPlaneAbilityData.BossAddDamage;
            if( 0 < _criticalHit ) {
                DamageInfo.DamageResult _newDamageResult = new DamageInfo.DamageResult();
                _newDamageResult.attacker = damageResult.attacker;
                _newDamageResult.damage   = damageResult.damage * _criticalHit * 0.01f;
                _newDamageResult.hitPosition = damageResult.hitPosition;

                DamageInfo.DamageResult p_damageResult = _newDamageResult;
                
                // The extra damage goes through this object's own ApplyDamage receivers and keeps
                // the original attacker and hit position.
                SendMessage("ApplyDamage", p_damageResult);
                
                BossAttackBehavior _bossBehaviour = gameObject.GetComponent<BossAttackBehavior>();
                if( null != _bossBehaviour ) {
                    if( null != _bossBehaviour.bossHpBar ) {
                        // Fetched again here in case the component was still missing at Start.
                        if( m_damageComponent == null ) {
                            m_damageComponent = gameObject.GetComponent<DamageInfo>();
                        }

                        if( null != m_damageComponent ) {
                            // The HP bar shows the bonus only while the boss can be killed, and it
                            // receives the amount truncated to int.
                            if( !m_damageComponent.Unkillable ) {
                                _bossBehaviour.bossHpBar.ReceiveDamage( (int) p_damageResult.damage, true );
                            }
                        }
                    }
                }
            }
        }
        
        if( null != m_player ) {
            PlayerBombInfo _playerBombInfomation = m_player.GetComponent<PlayerBombInfo>();
            // Bomb points grow by the original hit, not by the bonus amount.
            _playerBombInfomation.IncreaseBp( damageResult );
        }
        else {
            m_player = UnityEngine.GameObject.FindGameObjectWithTag( "Player" );
            if( null != m_player ) {
                PlayerBombInfo _playerBombInfomation = m_player.GetComponent<PlayerBombInfo>();
                _playerBombInfomation.IncreaseBp( damageResult );
            }
        }
    }
    
    private void OnHitDestroy( DamageInfo.DamageResult damageResult ) {
        
        UnityEngine.Debug.Log( "Destroy Boss" );
        // The trigger flag serves as a once-only guard: the first call clears it below, so later
        // calls return here.
        if( !collider.isTrigger ) {
            return;
        }
        
        // 보스 레이저 삭제
        UnityEngine.GameObject _BossSpawner = UnityEngine.GameObject.Find("BossSpawner");
        // The spawner is found by object name. Without it, or without its BossSpawner component,
        // the rest of the teardown still runs.
        if( null != _BossSpawner ) {
            BossSpawner bossSpawner = _BossSpawner.GetComponent<BossSpawner>();
            if( null != bossSpawner ) {
                bossSpawner.destroy_boss();
            }
        }

        collider.isTrigger = false;
        // Child colliders are cleared as well, so no part of the boss is left acting as a trigger
        // after destruction.
        foreach( UnityEngine.Collider col in GetComponentsInChildren<UnityEngine.Collider>() ) {
            col.isTrigger = false;
        }

        // Sent to this object and to all of its children.
        BroadcastMessage("ShowEffect");
        
        // [디펜드] [이벤트] 서버에 보내는 인게임 데이터 - 보스 출현/처치 정보 처리.
        if (null != Global.Player.GameInfo.HandlerBossBreakUp) {
            // Each listener is invoked only when something is subscribed, and only the first one
            // receives the boss object.
            Global.Player.GameInfo.HandlerBossBreakUp(this.gameObject);    
        }
        if (null != Global.Player.GameInfo.HandlerBossBreakUpForAchievement) {
            Global.Player.GameInfo.HandlerBossBreakUpForAchievement();
        }

        
    }
}
