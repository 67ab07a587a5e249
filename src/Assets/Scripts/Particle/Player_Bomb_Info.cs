/*
 * Tracks the player's bomb charge points, filling them from damage dealt and reporting full,
 * released and max-change events through the game info callbacks. Start sets up only when the bomb
 * item is active; it then derives the maximum from ship, parts and stage data and subscribes to
 * play and death events. Charging is allowed only while the player is playing and bombs remain.
 * Increase clamps to the maximum and signals the moment the gauge becomes full.
 */
using UnityEngine;

public class PlayerBombInfo : MonoBehaviour
{
    public int _max_bp = 50;
    public int _max_bpCharge = 2;
    public int _bpCount;

    PlayerInfo _player_info;
    PlayerBehavior _player_behavior;
    MainShipInfo _mainShip_info;

    bool _isPlayerPlaying;
    bool _is_bomb_charge = true;

    public float Ratio
    {
        get
        {
            // Fill fraction, so 25 of 50 gives 0.5.
            return (float)(_bpCount) / (float)(_max_bp);
        }
    }

    public bool IsFull
    {
        get
        {
            return _bpCount >= _max_bp;
        }
    }

    public int Bp
    {
        get
        {
            return _bpCount;
        }
        private set
        {
            // Values above the maximum are clamped down.
            _bpCount = Mathf.Min(value, _max_bp);
        }
    }

    PlayerInfo _player_Info
    {
        get
        {
            return _player_info;
        }

        set
        {
            _player_info = value;
        }
    }

    PlayerBehavior _player_Behavior
    {
        get
        {
            return _player_behavior;
        }

        set
        {
            _player_behavior = value;
        }
    }

    MainShipInfo _mainShip_Info
    {
        get
        {
            return _mainShip_info;
        }

        set
        {
            _mainShip_info = value;
        }
    }

    void Start()
    {
        _is_bomb_charge = true;
        // Without the bomb item, only the charge-start callback fires, and no fields or
        // subscriptions are set up.
        if (!Global.Player.GameInfo.IsActive(STOREITEM_VALUETYPE.BombOn))
        {
            if (Global.Player.GameInfo.OnBombChargeToStart != null)
            {
                Global.Player.GameInfo.OnBombChargeToStart();
            }
            return;
        }

        initProperties();
        applyAbilities();

        if(Global.Player.GameInfo != null)
        {
            Global.Player.GameInfo.OnPlayerDie += OnPlayerDied;
            Global.Player.GameInfo.OnPlayerPlay += OnPlayerPlay;
        }
    }

    void initProperties()
    {
        _player_Info = Global.Player;
        _mainShip_Info = _player_Info.GameInfo.CurrentMainShip;
        _player_Behavior = GetComponent<PlayerBehavior>();
    }

    void applyAbilities()
    {
        // AddBpPenalty may fill Bp, so it runs before Bp is reset to zero; only IsFullBPStart
        // leaves the gauge full.
        AddBpPenalty();
        _max_bpCharge = _mainShip_Info.FindPlaneAbilityData.ChargeBP;
        Bp = 0;

        if (_mainShip_Info.FindPlaneAbilityData.IsFullBPStart)
        {
            Bp = _max_bp;
        }

        GameObject _gauge_gameObject = Global.Util.GetChild_AtMainGame("Bomb Gauge Charge");
        if (_gauge_gameObject != null)
        {
            BoomGaugeCharge _boom_gauge_charge = _gauge_gameObject.GetComponent<BoomGaugeCharge>();
            if (_boom_gauge_charge != null)
            {
                _boom_gauge_charge.ChangeBoomTimer(this.gameObject);
            }
        }
    }

    public void AddBpPenalty()
    {
        if (!Global.Player.GameInfo.IsActive(STOREITEM_VALUETYPE.BombOn))
        {
            return;
        }

		// Example: MaxBP 100 minus ReduceBP 10 gives 90, and a parts penalty of 20 adds
		// (int)(90*0.2)=18 for 108.
		_max_bp = _mainShip_Info.FindPlaneAbilityData.MaxBP - _mainShip_Info.aeBomb.BombData.ReduceBP;

		float add_rate;

		if (Global.Player.GameInfo != null) {
			if (Global.Player.GameInfo.InGamePartsInfo != null) {
				add_rate = (Global.Player.GameInfo.InGamePartsInfo.AddBombBpChargePenalty * 0.01f);
				_max_bp += (int)(_max_bp * add_rate);
				Debug.Log("Add Penalty Parts % :" + Global.Player.GameInfo.InGamePartsInfo.AddBombBpChargePenalty + " = " + _max_bp);
			}
		}

		if (SpawnEnemyMgr.Instance == null)
		{
			return;
		}
		QDataStageLeveling _stage_leveling = SpawnEnemyMgr.Instance._YSpawnStageLeveling.GetStageLevelingData();
		if (_stage_leveling == null) return;
		// A stage rate of 10 and an add of 5 then give 108 + (int)10.8 + 5 = 123. Without stage
		// data the method returns before filling Bp or firing OnBpMaxChanged.
		_max_bp = _max_bp + (int)(_max_bp * (_stage_leveling.PlayerBPCharge_Rate * 0.01f)) + _stage_leveling.PlayerBPCharge_Add;
		Bp = _max_bp;

        if(Global.Player.GameInfo.OnBpMaxChanged != null)
        {
            Global.Player.GameInfo.OnBpMaxChanged();
        }
    }

    public void IncreaseBp(DamageInfo.DamageResult damageResult)
    {
        // Negative damage counts as zero, and fractions are truncated.
        Increase(Mathf.Max(0, (int)damageResult.damage));
    }

    bool _is_player_playing
    {
        get
        {
            return _isPlayerPlaying;
        }

        set
        {
            _isPlayerPlaying = value;
        }
    }

    public bool IncreProgress
    {
        get
        {
            // With charging switched off, the getter returns false regardless of play state.
            if (_is_bomb_charge)
            {
                return _is_player_playing && Global.Player.GameInfo.RemainBombCount > 0;
            }
            return _is_bomb_charge;
        }
        set
        {
            _is_bomb_charge = value;
        }
    }

    public void Increase(int value)
    {
        // Because a full gauge returns here, wasFull is false below, so the full sound and event
        // fire on the increment that reaches the maximum.
        if (IsFull || !IncreProgress)
        {
            return;
        }

        bool wasFull = IsFull;

        _bpCount += value;

		if(!wasFull)
		{
			if(IsFull)
			{
				QSoundMgr.instance.Play("Sound/Sound/PlayerBoomReady_Obj", false);

                if(Global.Player.GameInfo.OnBombFull != null)
                {
                    Global.Player.GameInfo.OnBombFull();
                }
			}
		}

        // Overshoot is clamped after the event, so 45 plus 10 against a maximum of 50 ends at 50.
        if (_bpCount > _max_bp)
        {
            _bpCount = _max_bp;
        }
    }

    public void Reset()
    {
        // Zeroes the charge without checking play state, then notifies listeners.
        _bpCount = 0;

        if(Global.Player.GameInfo.OnBombChargeReleased != null)
        {
            Global.Player.GameInfo.OnBombChargeReleased();
        }
    }

    public void ChargeFull()
    {
        // The tutorial scene fills the gauge directly, skipping the play and bomb-count checks;
        // elsewhere Increase applies them.
        if (Application.loadedLevelName == "TutorialGameScene")
        {
            _bpCount = _max_bp;

            QSoundMgr.instance.Play("Sound/Sound/PlayerBoomReady_Obj", false);

            if(Global.Player.GameInfo.OnBombFull != null)
            {
                Global.Player.GameInfo.OnBombFull();
            }
        }
        else
        {
            Increase(_max_bp);
        }
    }

    void OnPlayerPlay()
    {
        _is_player_playing = true;
    }

    void OnPlayerDied()
    {
        _is_player_playing = false;
    }
}
