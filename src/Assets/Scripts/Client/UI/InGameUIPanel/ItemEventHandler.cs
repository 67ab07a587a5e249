/*
 * Runs the slow-time item: its button, the slowing of Time.timeScale, an on-screen countdown and
 * the cooldown gauge. UseSlowItem starts a use only when the item is allowed, the player is alive
 * and the cooldown is full. From then on, Update drives a state machine that eases timeScale down
 * to 0.25, counts five gauge steps, eases it back to 1 and ends the use. While no use runs, Update
 * refills slowDuration toward slowLimitTime, and the two being equal marks the item ready. Play,
 * death and pause events from GameInfo enable the item, abort a running use, and save or restore
 * the slowed timeScale around a pause.
 */
using UnityEngine;
using DataTable;

public class ItemEventHandler : MonoBehaviour
{
    enum UseItemState
    {
        eStopItem = 0,              //아이템을 사용하지 않는 정지 상태..최초 정지 상태..
        eUsingSlowTimeState,        //슬로우 타임 진행
        eNearEnd,                   //슬로우 타임이 보통시간으로 복귀시키기 전에 시간벨을 울려줌...
        eSlowTimeGotoNormal,        //아이템 종료가 되면 보통 시간으로 돌아오게 한다.
        eStartGauge,                //보통 시간으로 돌아왔다면 게이지 UI 업데이트 시작

    }


    public GameObject slowTimeEffect;
    public GameObject buttonObject;
    public UIFilledSprite slowTimeGauge;

    private bool bIsUseSlowItem;
    /// <summary>
    /// Cooldown length in seconds. slowDuration below counts the elapsed cooldown; it is set to 0
    /// on use, and equality with this value means ready.
    /// </summary>
    private float slowLimitTime;                        //슬로우 타임 게이지 표시 시간
    private float slowDuration;
    private GameObject useSlowSoundObject;
    /// <summary>
    /// Set only by OnPlayerPlay while uses remain and cleared on death; UseSlowItem requires it.
    /// </summary>
    private bool bCanUseSlowItem;

    private string slowCountSloueName = "TIMESLOW_INGAME_GAUGE";        //슬로우 진입, 종료 게이지 카운트 표시명...
    /// <summary>
    /// Target timeScale. It also scales the countdown speed in UpdateSlowTimeCountUI.
    /// </summary>
    private float slowingTimeScale = 0.25f;             //슬로우타임의 시간 진행 비율..
    private float slowStartEeffectTime = 0.5f;          //슬로우 타임 진입 소요 시간(초)
    private float slowEndEffectTime = 2f;               //슬로우 타임 원래 시간으로 되돌리기 위한 소요 시간(초)
    private float slowGageEffectDeltaTime = 5f;         //게이지 UI 의 최대 효과 표시 시간(초)
    private UISlicedSprite slowTimeCount;
    private UIFilledSprite slowTimeCountSeconds;
    /// <summary>
    /// Counts down from 5 to 0, one step per fill drop of slowCountSecondsUnit.
    /// </summary>
    private int slowTimeCountSecondEffectIndex;         //게이지 UI 의 카운트 수
    private float slowCountSecondsUnit;                 //감소량
    /// <summary>
    /// Fill value at which the current countdown step ends; it is lowered by 0.2 after each step.
    /// </summary>
    private float slowCountSecondsUnitBound;
    private UseItemState currentState;
    private UseItemState nextState;
    /// <summary>
    /// timeScale captured at pause while slowed; 0 means nothing is saved.
    /// </summary>
    private float savedTimeScale;


    // Use this for initialization
    void Start ()
    {
        CheckItemActive(STOREITEM_VALUETYPE.SlowTime, buttonObject);
        SetSlowItem();
        Global.Player.GameInfo.OnTogglePlay += SetTimeScaleValue;
        Global.Player.GameInfo.OnPlayerPlay += OnPlayerPlay;
        Global.Player.GameInfo.OnPlayerDie += OnPlayerDied;
	}

    void OnPlayerPlay()
    {
		// With no uses left, the item is switched off in GameInfo instead.
		if( Global.Player.GameInfo.RemainSlowTimeCount > 0 ){
			bCanUseSlowItem = true;
			SetSlowItem();
		}
		else {
			Global.Player.GameInfo.ActiveItem(STOREITEM_VALUETYPE.SlowTime, false);
		}
    }
    void OnPlayerDied()
    {
        bCanUseSlowItem = false;
        if (bIsUseSlowItem)
        {
            if (null != useSlowSoundObject)
            {
                Destroy(useSlowSoundObject);
                useSlowSoundObject = null;
            }
            // A death mid-use restores normal speed at once and jumps to eStartGauge. The next
            // Update then ends the use, and the cooldown refill starts from the slowDuration of 0
            // set at use.
            Time.timeScale = 1f;
            slowTimeEffect.SetActiveRecursively(false);
            currentState = UseItemState.eStartGauge;        
        }
    }
    void CheckItemActive(STOREITEM_VALUETYPE ItemType, GameObject ItemObject)
    {
        //사용상태
        if (Global.Player.GameInfo.IsActive(ItemType))
        {
            ItemObject.SetActiveRecursively(true);
        }
        else
        {
            ItemObject.SetActiveRecursively(false);

        }
    }

    // Update is called once per frame
    void Update ()
    {
        ActiveSlowItem();
	}

    void SetSlowItem()
    {
        savedTimeScale = 0f;
        // Cooltime is scaled by 0.001 and then cut by TimeShiftCoolTime percent. For example,
        // Cooltime 30000 gives 30, and TimeShiftCoolTime 20 removes 6, leaving 24.
        slowLimitTime = GaldeVioDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.SlowTime).Cooltime * 0.001f;
        if(null != Global.Player.GameInfo)
        {
            if(null != Global.Player.GameInfo.InGamePartsInfo)
            {
                slowLimitTime -= slowLimitTime * (Global.Player.GameInfo.InGamePartsInfo.TimeShiftCoolTime * 0.01f);
            }
        }
        // Starting full makes the item ready at once, with the gauge reading empty.
        slowDuration = slowLimitTime;
        
        slowTimeGauge.fillAmount = 0f;
        
        currentState = UseItemState.eStopItem;
        slowTimeEffect.SetActiveRecursively(false);
        CheckItemActive(STOREITEM_VALUETYPE.SlowTime, buttonObject);
        if (null != Global.Player.GameInfo.OnUpdateActivityItemList)
        {
            Global.Player.GameInfo.OnUpdateActivityItemList();
        }
    }
    void SetSlowTimeCountUI()
    {
        slowTimeCount = Global.Util.GetChild(slowTimeEffect, "SlowTimeCount").GetComponent<UISlicedSprite>();        
        slowTimeCount.spriteName = "TIMESLOW_INGAME_GAUGE5";

        slowTimeCountSeconds = Global.Util.GetChild(slowTimeEffect, "SlowRemainTime").GetComponent<UIFilledSprite>();
        slowTimeCountSeconds.fillAmount = 1f;
        // There are five steps of 0.2 each; the first ends when the fill reaches 0.8.
        slowTimeCountSecondEffectIndex = 5;
        slowCountSecondsUnit = 0.2f;
        slowCountSecondsUnitBound = 1f - slowCountSecondsUnit;
        slowTimeEffect.SetActiveRecursively(true);
    }

    void UpdateSlowTimeCountUI()
    {
        // smoothDeltaTime is scaled by timeScale, so at 0.25 the fill falls 0.2 per real second
        // and the five steps take about 5 real seconds. Mathf.Max stops exactly on the bound, so
        // the equality test below can fire.
        slowTimeCountSeconds.fillAmount = Mathf.Max(slowCountSecondsUnitBound, slowTimeCountSeconds.fillAmount - Time.smoothDeltaTime / (slowGageEffectDeltaTime * slowingTimeScale));
        if (slowTimeCountSeconds.fillAmount == slowCountSecondsUnitBound)
        {
            // Each bound reached swaps the sprite to the prefix plus the remaining count, such as
            // 4 after the first step. At 0 the effect hides and the speed starts returning to
            // normal.
            slowTimeCountSecondEffectIndex--;
            slowCountSecondsUnitBound -= slowCountSecondsUnit;
            if (slowTimeCountSecondEffectIndex == 0)
            {
                slowTimeEffect.SetActiveRecursively(false);
                currentState = UseItemState.eSlowTimeGotoNormal;
                
            }
            else
            {
                slowTimeCount.spriteName = slowCountSloueName + slowTimeCountSecondEffectIndex.ToString();
            }
        }
    }
    void UseSlowItem()
    {
        //슬로우 타임이 가능한 상태가 아니면 슬로우 타임을 사용하지 못함
        if (!bCanUseSlowItem) return;

        //게임이 진행 중이 아니면 슬로우 타임 불가
        GameObject playerObj = GameObject.FindWithTag("Player");
        if (null != playerObj)
        {
            DamageInfo damageInfo = playerObj.GetComponent<DamageInfo>();
            if(null != damageInfo)
            {
                // A player with HP of 0 or less blocks the use; a missing player object or
                // DamageInfo does not.
                if (damageInfo.CurrentHP <= 0)
                    return;
            }
        }


        // Needs both no running use and a full cooldown. For example, slowDuration 10 of 24 in
        // mid-cooldown rejects the press.
        if (!bIsUseSlowItem && slowDuration == slowLimitTime)
        {
            slowDuration = 0f;
            slowTimeGauge.fillAmount = 1f;
            bIsUseSlowItem = true;
            currentState = UseItemState.eUsingSlowTimeState;
			Global.Player.GameInfo.SlowTimeUseCount += 1;
			// When this was the last use, the item is switched off in GameInfo and its button is
			// refreshed.
			if( Global.Player.GameInfo.RemainSlowTimeCount <= 0 ){
            	Global.Player.GameInfo.ActiveItem(STOREITEM_VALUETYPE.SlowTime, false);
            	CheckItemActive(STOREITEM_VALUETYPE.SlowTime,buttonObject);
			}
            if (null != Global.PrefabMgr.preloader.useSlowTimeSource)
            {
                useSlowSoundObject = QSoundMgr.instance.Play(Global.PrefabMgr.preloader.useSlowTimeSource, false);
            }
            GameObject slowTimeUIEffect = Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.uiTimeSlowDownSpawnTransform.transform);
            if (null != slowTimeUIEffect)
            {
                slowTimeUIEffect.transform.position = new Vector3(0f,0f, 350f);
            }
            SetSlowTimeCountUI();
            if (null != Global.Player.GameInfo)
            {
            	buttonObject.SetActiveRecursively (false);
            	if( null != Global.Player.GameInfo.OnUseSlowItem ) {
                    Global.Player.GameInfo.OnUseSlowItem();
                }
				if( null != Global.Player.GameInfo.OnUpdateActivityItemList ) {
	                Global.Player.GameInfo.OnUpdateActivityItemList();
				}
            }
        }
    }
    void SetTimeScaleValue(bool IsPause)
    {
        //pause 상태 일 때
        if(IsPause)
        {
            //슬로우모드중이면.. 기존의 슬로우 모드 타임스케일을 보관하고 타임 스케일 일시정지
            if(bIsUseSlowItem)
            {
                savedTimeScale = Time.timeScale;
            }
		}
		else
		{
            if (bIsUseSlowItem)
            {
                // A zero save means no slowed pause was recorded, so timeScale is left as it is;
                // the save is cleared either way.
                if (savedTimeScale != 0f)
                {
                    Time.timeScale = savedTimeScale;
                }
                savedTimeScale = 0f;
            }
		}
	}
    void ActiveSlowItem()
    {
        if (bIsUseSlowItem)
        {
            switch (currentState)
            {
                case UseItemState.eStopItem:
                    //아무것도 안하고 정지..
                    break;
                
                case UseItemState.eUsingSlowTimeState:
                    // A paused timeScale of 0 would otherwise be replaced by the 0.25 floor, so
                    // easing waits while paused.
                    if (Time.timeScale == 0f)
                        return;
                    // Falls with scaled time over slowStartEeffectTime of 0.5. Mathf.Max lands
                    // exactly on 0.25, so the equality check ends the step.
                    Time.timeScale = Mathf.Max(slowingTimeScale, Time.timeScale - Time.smoothDeltaTime / slowStartEeffectTime);
                    if (Time.timeScale == slowingTimeScale)
                    {
                        currentState = UseItemState.eNearEnd;
                    }
                    break;
                
                case UseItemState.eNearEnd:
                    UpdateSlowTimeCountUI();
                    break;

                case UseItemState.eSlowTimeGotoNormal:
                    if (Time.timeScale == 0f)
                        return;
                    // Rises with scaled time over 2 seconds and is clamped exactly to 1 by
                    // Mathf.Min.
                    Time.timeScale = Mathf.Min(1f, Time.timeScale + Time.smoothDeltaTime / slowEndEffectTime);
                    if (Time.timeScale == 1f)
                    {
                        currentState = UseItemState.eStartGauge;
                    }
                    break;

                case UseItemState.eStartGauge:
                    // With bIsUseSlowItem now false, later frames take the cooldown branch below.
                    EndItem();
                    currentState = UseItemState.eStopItem;
                    break;
            }
        }
        else if (slowDuration != slowLimitTime)
        {
            // For example, slowLimitTime 24 and slowDuration 6 give a fill of 0.75; the gauge
            // empties as the cooldown completes.
            slowDuration += Time.smoothDeltaTime;
            slowDuration = Mathf.Min(slowDuration, slowLimitTime);
            slowTimeGauge.fillAmount = 1f - Mathf.Min(slowDuration, slowLimitTime) / slowLimitTime;
            if(slowDuration == slowLimitTime)
            {
				// When the cooldown completes, the item is switched off if no uses remain, the
				// button is refreshed and the listeners are notified.
				if( Global.Player.GameInfo.RemainSlowTimeCount <= 0 ){
					Global.Player.GameInfo.ActiveItem(STOREITEM_VALUETYPE.SlowTime, false);
				}
                CheckItemActive(STOREITEM_VALUETYPE.SlowTime,buttonObject);
                if (null != Global.Player.GameInfo)
                {
                    if( null != Global.Player.GameInfo.OnUseSlowItem ) {
                        Global.Player.GameInfo.OnUseSlowItem();
                    }
                    if (null != Global.Player.GameInfo.OnUpdateActivityItemList)
                    {
                        Global.Player.GameInfo.OnUpdateActivityItemList();
                    }
                }
            }
        }
    }
    void ChangeState()
    {
        currentState = nextState;
    }
    void EndItem()
    {
        bIsUseSlowItem = false;
    }
}
