/*
 * Keeps the HUD's stage numbers current. In normal and warp play it shows a start stage and a warp
 * stage; in Hell mode it shows a scrolling stage title. Start subscribes to the play and death
 * events, picks one of three setups by game mode and warp flag, and in Hell mode saves the
 * scrolling panel's clip region and position. OnUpdateInfo and OffUpdateInfo open and close a gate
 * that UpdateCurrentStageInfo checks before it reads the boss spawner. HellStageBossMotion starts
 * a leftward scroll that Update advances and LabelPosReset wraps, and HellStageBossMotionEnd stops
 * it and restores the saved layout.
 */
using UnityEngine;
using DataTable;

public class HUDStageInfoHandler : MonoBehaviour
{
    public UILabel viewStartStageLabel;
    public UILabel viewStageNumLabel;
    public UILabel hellTextLabel;
    public UILabel hellNowLabel;

    public UIDraggablePanel draggablePanel;
    public UIGrid draggableGrid;
    public float warningSpeed;
    /// <summary>
    /// Per-frame scroll offset, rebuilt from Time.deltaTime and warningSpeed on every scrolling
    /// frame.
    /// </summary>
    private Vector3 warningWidth = new Vector3();
    /// <summary>
    /// Saved in Start in Hell mode and written back by HellStageBossMotionEnd, so each scroll ends
    /// at the starting layout.
    /// </summary>
    private Vector3 hellModeStartPosition = new Vector3();
    private Vector4 startClipRange = new Vector4();
    
    private int currentStageLevel = 0;
    private int viewWarpStage;
    /// <summary>
    /// Set to 1 in normal play and to the warp boss's stage in warp play.
    /// </summary>
    private int warpStartStage;
    /// <summary>
    /// Coupon index read only in the warp-mode setup; it stays 0 in the other modes.
    /// </summary>
    private int warpBossIndex;
    /// <summary>
    /// Filled from GetAllClearStageIndex in both non-Hell setups and left at 0 in Hell mode.
    /// </summary>
    private int originWarpStart;
    private bool bHellModeWarning = false;

	/// <summary>
	/// Gate for UpdateCurrentStageInfo. It is set when the player starts playing and cleared on
	/// death, so the stage labels freeze while the player is dead.
	/// </summary>
	private bool m_bUpdateInfo = true;

	/// <summary>
	/// Runs on OnPlayerPlay. It refreshes the labels at once only when the spawner reports every
	/// boss destroyed.
	/// </summary>
	void OnUpdateInfo()
	{
		m_bUpdateInfo = true;

        GameObject bosss = GameObject.FindWithTag("BossSpawner");
        if (null != bosss)
        {
            BossSpawner boss = bosss.GetComponent<BossSpawner>();
            if (null != boss)
            {
                if (boss.is_destroy_all_boss())
                {
                    UpdateCurrentStageInfo();
                }
            }
        }
        
	}

	void OffUpdateInfo()
	{
		m_bUpdateInfo = false;
	}

    void Start()
    {
		Global.Player.GameInfo.OnPlayerPlay += OnUpdateInfo;
		Global.Player.GameInfo.OnPlayerDie += OffUpdateInfo;
 
        if(SetupDataInfo.Get.eSetupGame == SetupDataInfo.Game.Hell)
        {
            ShowHellPanel(true);
            hellNowLabel.text = string.Format(GaldeVioDataMgr.Get.FindUIText(eUIText.UITEXT_INGAME_STAGE_FORMAT).Context,Global.Player.HellModeCurrentLevel);
			hellTextLabel.text = GaldeVioDataMgr.Get.FindUIText(eUIText.UITEXT_INGAME_STAGE_TITLE).Context;
            // Only a starting value; WarningEvent recomputes it every frame while scrolling.
            warningWidth.Set(Time.deltaTime * warningSpeed, 0f, 0f);

            startClipRange.Set(draggablePanel.panel.cachedClipRegion.x, draggablePanel.panel.cachedClipRegion.y, draggablePanel.panel.cachedClipRegion.z, draggablePanel.panel.cachedClipRegion.w);
            hellModeStartPosition.Set(draggablePanel.gameObject.transform.localPosition.x, draggablePanel.gameObject.transform.localPosition.y, draggablePanel.gameObject.transform.localPosition.z);
            // The title label stays hidden until HellStageBossMotion shows it. The stage label
            // gets the same 24 by 25 scale that HellStageBossMotionEnd restores.
            hellTextLabel.gameObject.SetActiveRecursively(false);
            Vector2 bossnamesize = hellNowLabel.transform.localScale;
            bossnamesize.Set(24f,25f);
            hellNowLabel.transform.localScale = bossnamesize;
            
        }
        else if(!Global.Player.warpMode)
        {
            currentStageLevel = 1;
            warpStartStage = 1;
            viewStartStageLabel.text = string.Format("[FFCD00]{0}", currentStageLevel);
            int wapindex = Global.Player.m_BestWarpInfo.useCoupon.GetSafty();
            // With a positive coupon index, the warp label shows the stage from
            // GetStageforWarpData. If that index has no boss appearance data, viewWarpStage stays
            // 0 and the label is not set.
            if(wapindex > 0)
            {
                QDataBossApper warpData =  Global.GameData.FindBossAppearData(wapindex);
                if(warpData != null)
                {
                    viewWarpStage = SpawnEnemyMgr.Instance._YSpawnStageLeveling.GetStageforWarpData(wapindex, Global.Player.m_BestWarpInfo.remainCoupon.GetSafty());
                    viewStageNumLabel.text = string.Format("[2DFA62]{0}", viewWarpStage);
                }
            }
            else
            {
                // With no coupon, the warp label shows stage 1, the same as the start label.
                viewWarpStage = currentStageLevel;
                viewStageNumLabel.text = string.Format("[2DFA62]{0}", viewWarpStage);
            }
            originWarpStart = SpawnEnemyMgr.Instance._YSpawnStageLeveling.GetAllClearStageIndex();
        }
        else
        {
            int warpLevel = Global.Player.m_BestWarpInfo.useCoupon.GetSafty();
            warpBossIndex = warpLevel;
            // If the index is zero or has no boss data, the stage fields stay 0 and the labels
            // keep their scene text.
            if(warpLevel > 0)
            {
                QDataBossApper warpData =  Global.GameData.FindBossAppearData(warpLevel);
                if(warpData != null)
                {
                    int viewStage = SpawnEnemyMgr.Instance._YSpawnStageLeveling.GetCurrentStage(warpData.Stage);
                    warpStartStage = viewStage;
                    currentStageLevel = viewStage;
                    viewWarpStage = viewStage;
                    viewStartStageLabel.text = string.Format("[FFCD00]{0}", currentStageLevel);
                    viewStageNumLabel.text = string.Format("[2DFA62]{0}",viewWarpStage );
                }
                
            }
            originWarpStart = SpawnEnemyMgr.Instance._YSpawnStageLeveling.GetAllClearStageIndex();
        }

        // Runs in every mode, after the stage fields are set.
        GameObject ContinuePanel = Global.Util.GetChild_AtMainGame( "ContinuePanel");
        if(null != ContinuePanel)
        {
            ContinueGameDialog ContinueCountDown = ContinuePanel.GetComponent<ContinueGameDialog>();
            if(null != ContinueCountDown)
            {
                ContinueCountDown.ContinueDataInit();
            }
        }
    }

    void Update()
    {
        WarningEvent();
    }

    void SetLabelData()
    {

    }
    public int GetOriginStageLevel()
    {
        return originWarpStart;
    }
    public int GetWarpBossIndex()
    {
        return warpBossIndex;
    }
    public int GetWarpStartStage()
    {
        return warpStartStage;
    }
    public int GetCurrentStage()
    {
        return currentStageLevel;
    }
    void WarningEvent()
    {
        // Scrolling needs both the flag set by HellStageBossMotion and Hell mode. For example,
        // warningSpeed 100 at 0.02 s per frame moves the panel 2 units left each frame.
        if(bHellModeWarning)
        {
            if(SetupDataInfo.Get.eSetupGame == SetupDataInfo.Game.Hell)
            {
                warningWidth.Set(Time.deltaTime * warningSpeed, 0f, 0f);
                draggablePanel.MoveRelative(-warningWidth);
                LabelPosReset();
            }
        }
    }
    void LabelPosReset()
    {
        // Once the panel is a full cell width left of the saved clip x, the transform moves one
        // cell right and the clip region one cell left. The clip window stays in place while the
        // content jumps back one cell. For example, with clip x 0 and cellWidth 200, the wrap
        // happens when x reaches -200.
        if(draggablePanel.gameObject.transform.localPosition.x <= startClipRange.x - draggableGrid.cellWidth)
        {
            Vector3 movemove = draggablePanel.gameObject.transform.localPosition;
            movemove.x = movemove.x + draggableGrid.cellWidth;
            draggablePanel.gameObject.transform.localPosition = movemove;
            Vector4 movedir = draggablePanel.panel.cachedClipRegion;
            movedir.x = movedir.x -  draggableGrid.cellWidth;
            draggablePanel.panel.cachedClipRegion = movedir;
        }
    }

    /// <summary>
    /// Toggles a child only when its current state differs. StageLabelPanel and TextPanel take the
    /// opposite of Show, and HellStagePanel takes Show, so true leaves only the Hell counter
    /// visible.
    /// </summary>
    void ShowHellPanel(bool Show)
    {
        Transform StageLabel = this.transform.FindChild("StageLabelPanel");
        if (StageLabel != null)
            if (StageLabel.gameObject.active == Show)
                StageLabel.gameObject.SetActiveRecursively(!Show);

        Transform TextPanel = this.transform.FindChild("TextPanel");
        if (TextPanel != null)
            if (TextPanel.gameObject.active == Show)
                TextPanel.gameObject.SetActiveRecursively(!Show);

        Transform CountPanel = this.transform.FindChild("HellStagePanel");
        if (CountPanel != null)
            if (CountPanel.gameObject.active != Show)
                CountPanel.gameObject.SetActiveRecursively(Show);
    }
    public void UpdateCurrentStageInfo()
    {
		if( ! m_bUpdateInfo )
			return;


        // Skips the update while no object named MainUICamera is found.
        GameObject ui_camera = GameObject.Find("MainUICamera");
        if (null == ui_camera)
            return;

        BossSpawner boss = GameObject.Find("BossSpawner").GetComponent<BossSpawner>();

        if (null != boss)
        {
            QDataBossApper bossAppearData = Global.GameData.FindBossAppearData(boss.get_data_index());
            if (bossAppearData != null && boss.is_destroy_all_boss())	// 보스가 살아 있는 동안은 그 보스의 스테이지를 그대로 보인다
            {
                // The stage from GetCurrentStage becomes both the start label and
                // currentStageLevel, which GetCurrentStage returns to callers.
                int viewStage = SpawnEnemyMgr.Instance._YSpawnStageLeveling.GetCurrentStage(bossAppearData.Stage);
                viewStartStageLabel.text =string.Format( "[FFCD00]{0}", viewStage);
                currentStageLevel = viewStage;
            }

            // The warp label only moves up. For example, viewWarpStage 10 becomes 12 when
            // GetUpdateWarpStage returns 12, but stays 10 when it returns 8.
            int warpStage = Global.Player.GameInfo.GetCurrentWarpStageInfo();
            if(warpStage > 0)
            {
                bossAppearData = Global.GameData.FindBossAppearData(warpStage);
                if(bossAppearData != null)
                {
                    if(viewWarpStage < SpawnEnemyMgr.Instance._YSpawnStageLeveling.GetUpdateWarpStage(bossAppearData.Stage))
                    {
                        int viewStage = SpawnEnemyMgr.Instance._YSpawnStageLeveling.GetUpdateWarpStage(bossAppearData.Stage);
                        viewWarpStage = viewStage;
                        viewStageNumLabel.text = string.Format( "[2DFA62]{0}", viewStage );
                    }
                }
            }

        }
    }
    /// <summary>
    /// Switches the label to the title text at a 42 by 42 scale, shows the second label and starts
    /// the scroll that WarningEvent runs each frame. HellStageBossMotionEnd undoes each of these
    /// steps.
    /// </summary>
    public void HellStageBossMotion()
    {
        hellNowLabel.text = GaldeVioDataMgr.Get.FindUIText(eUIText.UITEXT_INGAME_STAGE_TITLE).Context;
        hellTextLabel.gameObject.SetActiveRecursively(true);
        bHellModeWarning = true;
        draggableGrid.Reposition();        
        Vector2 bossnamesize = hellNowLabel.transform.localScale;
        bossnamesize.Set(42f,42f);
        hellNowLabel.transform.localScale = bossnamesize;

    }
    public void HellStageBossMotionEnd()
    {
        hellNowLabel.text = string.Format(GaldeVioDataMgr.Get.FindUIText(eUIText.UITEXT_INGAME_STAGE_FORMAT).Context,Global.Player.HellModeCurrentLevel);
        hellTextLabel.gameObject.SetActiveRecursively(false);
        bHellModeWarning = false;
        // Clip region and position go back to the values saved in Start, removing any offset left
        // by MoveRelative and LabelPosReset.
        draggablePanel.panel.cachedClipRegion =startClipRange;
        draggablePanel.gameObject.transform.localPosition = hellModeStartPosition;
        Vector2 bossnamesize = hellNowLabel.transform.localScale;
        bossnamesize.Set(24f,25f);
        hellNowLabel.transform.localScale = bossnamesize;
    }

    /// <summary>
    /// Sets an empty label when the entry is missing; otherwise Context is used as a format string
    /// with no arguments.
    /// </summary>
    void SetUITextMsg(eUIText msg, UILabel label)
    {
        QDataUIText a = GaldeVioDataMgr.Get.FindUIText(msg);
        if (null == a)
            label.text = string.Format("");
        else
            label.text = string.Format(a.Context);
    }

}
