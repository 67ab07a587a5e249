/// <summary>
/// Fires the boss stunner when clicked. Each boss under pBossSpawner gets a Stun buff timed from
/// store data and takes the stunner's damage. Then the gauge is emptied, the use is counted and
/// listeners are notified. Nothing happens at all when no Player-tagged object exists.
/// </summary>
public class BossStunnerButton : UnityEngine.MonoBehaviour {
    public BossSpawner  pBossSpawner;
    public BossStunGauge pBossStunGauge;

	void Start () {
	}
	
	void Update () {
	}

    void OnClick() {
        QDataStoreItem _bossGaugeData = GaldeVioDataMgr.Get.FindStoreItemData( STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.BossStunner );
        
        // 스턴 활성화
        UnityEngine.GameObject _player = UnityEngine.GameObject.FindGameObjectWithTag("Player");
        if( null == _player ) {
            return;
        }
        
        BossAttackBehavior[]  _pBossBehaviorsScript = pBossSpawner.GetComponentsInChildren<BossAttackBehavior>();
        foreach( BossAttackBehavior _pBossBehaviorScript in _pBossBehaviorsScript ) {
			BuffInfo buffInfo = BuffInfo.AddBuff( _pBossBehaviorScript.gameObject, BuffInfo.Buff_Type.Stun );
            // The store value is in milliseconds, so 3000 gives a 3 s stun. AddBuff reuses an
            // existing Stun buff, so a repeated use resets its remaining time.
            buffInfo.fValue = GaldeVioDataMgr.Get.FindStoreItemData( STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.BossStunner ).Value * 0.001f;

            DamageInfo _damageInfo = _pBossBehaviorScript.gameObject.GetComponent<DamageInfo>();
            _damageInfo.OnDamage( _bossGaugeData.Damage, _player );
        }

        // 스턴 게이지 초기화
        pBossStunGauge.fCoolTime = 0.0f;

        // 보스 스턴 횟수 증가
        Global.Player.GameInfo.BombCount += 1;
        if( Global.Player.GameInfo.RemainBossStunnerCount <= 0 ) {
            // The stunner item is switched off once no uses remain.
            Global.Player.GameInfo.ActiveItem( STOREITEM_VALUETYPE.BossStunner, false );
        }
        if( null != Global.Player.GameInfo.ActiveBossStunEvnet ) {
            Global.Player.GameInfo.ActiveBossStunEvnet();
        }

        UnityEngine.Debug.Log( "BossStunnerButton" );
    }
}
