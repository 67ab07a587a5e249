/// <summary>
/// Drives the boss stunner cooldown gauge. fCoolTime counts up every frame toward m_stunCoolTime,
/// and the slider shows the fraction charged. While pBossSpawner is set, the ready effect replaces
/// the slider once the gauge is charged and a boss is in its war state. SetBossStunnerCoolTime
/// computes the cooldown from store data and the player's parts bonus, and when parts info exists
/// it also refills the gauge. It runs at Start and again on each progress-value change.
/// BossStunnerButton sets fCoolTime back to zero after a use.
/// </summary>
public class BossStunGauge : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Seconds charged so far; once this reaches m_stunCoolTime the stunner is ready.
    /// </summary>
    public float fCoolTime;
    public UnityEngine.GameObject pActiveEffect;
    public BossSpawner        pBossSpawner;
    
    public UISlider   omUISlider;
    private float     m_stunCoolTime;
    
    private void Start() {
        this.SetBossStunnerCoolTime();
        
        // 보스 스턴 쿨타임은 인게임 중 프로그레스 바를 쐈을경우 공격력이 강해질수 있기 떄문에 이벤트로 잡는다.
        if( Global.Player.GameInfo != null ) {      
            Global.Player.GameInfo.ProgressValueChangeHandler += this.SetBossStunnerCoolTime;
        }
    }
    
    private void SetBossStunnerCoolTime() {
        QDataStoreItem _bossStunnerData = GaldeVioDataMgr.Get.FindStoreItemData( STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.BossStunner );

        // The store cooltime is in milliseconds, so 30000 becomes 30 s.
        m_stunCoolTime = _bossStunnerData.Cooltime * 0.001f;
        if( null != Global.Player.GameInfo ) {
            if( null != Global.Player.GameInfo.InGamePartsInfo ) {
                float _adjustLevel = Global.Player.GameInfo.InGamePartsInfo.BossStunnerCoolTime * 0.01f;
                // BossStunnerCoolTime is a percentage cut, so 30 s with a value of 20 gives 30 - 6
                // = 24 s.
                m_stunCoolTime -= m_stunCoolTime * _adjustLevel;
                // Setting fCoolTime to the full cooldown makes the gauge start ready, and this
                // happens only when parts info exists.
                fCoolTime = m_stunCoolTime;

                // 처음에 금지고있으면 묻고 시작하자.
                if( 0 < Global.Player.GameInfo.RemainBossStunnerCount ) {
                    // The stunner UI is revealed only if the player still has stunner uses, it is
                    // currently hidden, and a qualifying boss is present.
                    if( !transform.parent.gameObject.active ) {
                        // 현재 스폰된 보스를 찾아서 보스상태가 WarPhase  일경우에만
                        if( IsAppearBoss() ) {
                            transform.parent.gameObject.SetActiveRecursively(true);
                            pActiveEffect.SetActiveRecursively(true);
                            omUISlider.gameObject.SetActiveRecursively(false);
                        }
                    }
                    
                }
            }
        }
    }
    
    /// <summary>
    /// A boss counts only when it has spawned, is in its war state and is not a hell-mode boss.
    /// </summary>
    private bool IsAppearBoss() {
        if( pBossSpawner != null ) {
            bool _bIsBossSpawned = false;

            BossAttackBehavior[]  _pBossBehaviorsScript = pBossSpawner.GetComponentsInChildren<BossAttackBehavior>();
            if( _pBossBehaviorsScript != null ) {
                foreach( BossAttackBehavior _pBossBehaviorScript in _pBossBehaviorsScript ) {
                    _bIsBossSpawned = _pBossBehaviorScript.m_spawned;
                    if( _bIsBossSpawned ) {
                        _bIsBossSpawned = _pBossBehaviorScript.IsBossWarState();
                        if( Global.Util.IsHellModeBoss(_pBossBehaviorScript.gameObject) ) {
                            _bIsBossSpawned = false;
                        }
                    }
                }
            }
            return _bIsBossSpawned;
        }
        return false;
    }
    
    private void Update() {
        fCoolTime += UnityEngine.Time.smoothDeltaTime;
        // Fraction charged, clamped to 1. For example, 12 s of a 24 s cooldown gives 0.5.
        omUISlider.fInitValue = UnityEngine.Mathf.Min( fCoolTime, m_stunCoolTime ) / m_stunCoolTime;
        
        // 보스가 있으면 보이게.

        if( pBossSpawner != null ) {
            // The ready effect shows only past full charge and the slider only while charging, and
            // both require IsAppearBoss.
            pActiveEffect.SetActiveRecursively( ( fCoolTime > m_stunCoolTime && IsAppearBoss() ) );
            omUISlider.gameObject.SetActiveRecursively( ( fCoolTime < m_stunCoolTime && IsAppearBoss() ) );
        }
    }

    public void RunningOut() {
        pActiveEffect.SetActiveRecursively( false );
        omUISlider.gameObject.SetActiveRecursively( false );
    }
}
