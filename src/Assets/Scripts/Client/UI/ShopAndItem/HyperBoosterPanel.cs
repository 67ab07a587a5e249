/*
 * Offers the hyper and giga booster items at stage start, then hands off to the stage start panel.
 * Start finds the stage start handler and picks a layout. Warp play, tutorial, Hell mode or owning
 * neither booster closes the panel at once; otherwise the owned boosters are shown. Update counts
 * SelectEventDestroy down and, once it passes zero, closes the panel and shows the stage info.
 * Choosing a booster sets up the stream spawner and background, flags the booster in GameInfo and
 * switches the item off. Closing deactivates this GameObject, which also stops Update.
 */
using UnityEngine;

public class HyperBoosterPanel : MonoBehaviour
{
    public UILabel SelectBoosterLabel;
    public GameObject hyperBoosterPos;
    public UIImageButton gigaBoosterButton;
    public UIImageButton hyperBoosterButton;

    /// <summary>
    /// Seconds left before the offer closes itself, counted down with scaled smoothDeltaTime.
    /// </summary>
    private float SelectEventDestroy = 5f;
    /// <summary>
    /// Blocks a second booster choice after the first click.
    /// </summary>
    private bool bIsSelectItem;
    private ShowStageStartHandler stageStartUI;

	// Use this for initialization
	void Start ()
    {
        SelectBoosterLabel.text = GaldeVioDataMgr.Get.FindUIText(eUIText.UITEXT_RESULT_SELECT_FORMAT).Context;
        
        
        bIsSelectItem = false;
        SetStartStageUIHandler();
        SetHyperButtonPosition();
	}

    void SetHyperButtonPosition()
    {
        //워프 스테이지 모드
        if (Global.Player.warpMode)
        {
            // Warp play shows the stage info after 3 seconds, and tutorial and the no-booster case
            // after 1 second. Hell mode closes without showing it.
            Close();
            if (null != stageStartUI)
            {
                stageStartUI.ShowStageInfoDelay(3f);
            }
            return;
        }

        if (SetupDataInfo.Get.eSetupGame == SetupDataInfo.Game.Tutorial)
        {
            Close();
            if (null != stageStartUI)
            {
                stageStartUI.ShowStageInfoDelay(1f);
            }
            return;
        }

        //헬모드
        if (SetupDataInfo.Get.eSetupGame == SetupDataInfo.Game.Hell)
        {
            Close();
            return;
        }

        //아이템 구매 유저
        if (Global.Player.GameInfo.IsActive(STOREITEM_VALUETYPE.HyperBooster))
        {

            // Owning both boosters keeps both buttons at their scene positions.
            if (Global.Player.GameInfo.IsActive(STOREITEM_VALUETYPE.GigaBooster))
            {
                //둘다 표시함
                SelectEventDestroy = 5f;
                return;
            }
        }
        
        if(Global.Player.GameInfo.IsActive(STOREITEM_VALUETYPE.GigaBooster))
        {
            //기가 부스터만 표시
            SelectEventDestroy = 5f;
            // A single owned booster moves into the hyper button's slot, and the other button is
            // hidden.
            gigaBoosterButton.gameObject.transform.position = hyperBoosterPos.transform.position;
            hyperBoosterButton.gameObject.SetActiveRecursively(false);
        }
        else if (Global.Player.GameInfo.IsActive(STOREITEM_VALUETYPE.HyperBooster))
        {
            //하이퍼 부스터만 표시
            SelectEventDestroy = 5f;
            hyperBoosterButton.gameObject.transform.position = hyperBoosterPos.transform.position;
            gigaBoosterButton.gameObject.SetActiveRecursively(false);
        }
        else
        {
            Close();
            if (null != stageStartUI)
            {
                stageStartUI.ShowStageInfoDelay(1f);
            }
        }

        
    }

	// Update is called once per frame
	void Update ()
    {
	    SelectEventDestroy -= Time.smoothDeltaTime;
        if (SelectEventDestroy < 0f)
        {
            Close();
            if (null != stageStartUI)
            {
                stageStartUI.ShowStageInfo();
            }
        }
	}

    void OnHyperBooster()
    {
        if (bIsSelectItem) return;
        bIsSelectItem = true;
        // Closing first stops Update, so its timed stage info call does not run on this path.
        Close();
        SpawnStreamEnemyMgr.Get.SetBoosterData(GAME_DATA_TYPE.eBoosterAppear, 99, 1);
        BackGroundControlMgr.Get.StartStreamMode(false);
        Global.Player.GameInfo.UseBooster = true;
        SpawnStreamEnemyMgr.Get.ReadyStartBooster();
        Global.Player.GameInfo.ActiveItem(STOREITEM_VALUETYPE.HyperBooster, false);
        // Both booster choices register OnEndHyperBooster, which removes itself when the end event
        // fires, so it runs once.
        Global.Player.GameInfo.OnEndItemEvent += OnEndHyperBooster;

    }
    void OnGigaBooster()
    {
        if (bIsSelectItem) return;
        bIsSelectItem = true;
        Close();
        SpawnStreamEnemyMgr.Get.SetBoosterData(GAME_DATA_TYPE.eBoosterAppear1, 100, 3);
        BackGroundControlMgr.Get.StartStreamMode(false);
        Global.Player.GameInfo.UseGigaBooster = true;
        SpawnStreamEnemyMgr.Get.ReadyStartBooster();
        Global.Player.GameInfo.ActiveItem(STOREITEM_VALUETYPE.GigaBooster, false);
        Global.Player.GameInfo.OnEndItemEvent += OnEndHyperBooster;

    }
    void Close()
    {
        base.gameObject.SetActiveRecursively(false);
    }

    void OnEndHyperBooster()
    {
        Global.Player.GameInfo.OnEndItemEvent -= OnEndHyperBooster;
      
    }

    void SetStartStageUIHandler()
    {
        GameObject stageStart= Global.Util.GetChild_AtMainGame("IngameStageStartPanel");
        if (null !=stageStart)
        {
            stageStartUI = stageStart.GetComponent<ShowStageStartHandler>();
            
        }
    }
}
