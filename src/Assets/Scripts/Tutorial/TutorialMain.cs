/*
 * Runs the in-game tutorial as a fixed sequence of eleven missions, from the start step to the end
 * step. Start makes the player immortal, builds the list, activates the first mission and
 * subscribes to six GameInfo events. Each event handler, like Update, forwards only to the current
 * mission, which decides when it is done and calls back OnMissionEnd. After the last mission,
 * OnMissionEnd removes immortality, zeroes the used-bomb count and loads the lobby scene. Missions
 * reach the tooltip through ShowTooltip and HideTooltip.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 
/// 튜토리얼 관련 스크립트 관리
/// 기본 설정
/// 시작시 리스트에 추가됨
/// 순서쌍으로 리스트 배치
/// 튜토리얼 오브젝트
/// </summary>
public class TutorialMain : MonoBehaviour
{
    public TutorialShowTooltipScript    m_TooltipScript;    // tooltip object

    List<TutorialMissionBase>           m_listMission   = new List<TutorialMissionBase>();

    TutorialMissionBase                 m_CurMissionObj;

	// Use this for initialization
	void Start ()
    {
        // The Immortal buff is added before any mission runs and removed in OnMissionEnd after the
        // last one.
        TutorialCmdHelper.Get.PlayerGodMode(true);
	
        AddMission(new TutorialMission_Start());
        AddMission(new TutorialMission_BasicControl());

        AddMission(new TutorialMission_EnemyDestroy());

        AddMission(new TutorialMission_PowerUpItem());
        AddMission(new TutorialMission_SuperShootItem());
        AddMission(new TutorialMission_ShieldItem());
        AddMission(new TutorialMission_SupportBombingItem());

        AddMission(new TutorialMission_BossEnemy());
        AddMission(new TutorialMission_RiskShot());
        AddMission(new TutorialMission_UseBoom());
        AddMission(new TutorialMission_End());

        // The first mission is started before the game events below are subscribed.
        ChangeMission(m_listMission[0]);

        // 등록
        Global.Player.GameInfo.m_OnTakeItem           += OnGetItem;
        Global.Player.GameInfo.OnMonsterKill      += OnEnemyDestroy;
        Global.Player.GameInfo.HandlerBossBreakUp       += OnBossDestroy;
        Global.Player.GameInfo.OnApplyBomb           += OnUseBoom;
        Global.Player.GameInfo.OnShowMedalRisk     += OnBeginRiskShot;
        Global.Player.GameInfo.m_TutorialDelayAction     += OnDelayTime;
    }

    // 리스트에 추가
    void AddMission(TutorialMissionBase missionObj)
    {
        missionObj.Init(this);
        m_listMission.Add(missionObj);
    }

    void Update ()
    {
        if(m_CurMissionObj != null)
        {
            m_CurMissionObj.Update();
        }
    }

    // 툴팁 보이기
    public void ShowTooltip(eUIText msgID,float showTime = 5.0f)
    {
        if(null != m_TooltipScript)
        {
            QDataUIText data = GaldeVioDataMgr.Get.FindUIText(msgID);
            if(data != null)
            {
                m_TooltipScript.ShowTooltip(data.Context, showTime);
            }
            else
            {
                m_TooltipScript.ShowTooltip("not find tooptip data!", showTime);
            }
        }
    }

    // 툴팁 감추기
    public void HideTooltip()
    {
        if(null != m_TooltipScript)
        {
            m_TooltipScript.Hide();
        }
    }

    // 미션 끗
    public void OnMissionEnd(TutorialMissionBase missionObj)
    {
        // Example: when the last of the eleven missions ends, idx becomes 11, which equals Count,
        // so the tutorial finishes and the lobby loads.
        int idx = m_listMission.IndexOf(missionObj);
        if(idx == -1)
        {
            Debug.Log("tutorial mission find fail!");
            return;
        }

        ++idx;
        if(m_listMission.Count <= idx)
        {
            ChangeMission(null);
            // 게임 종료. 
            // 플레이어 캐릭터 무적 해제
            
            TutorialCmdHelper.Get.PlayerGodMode(false);
            // 튜토리얼 폭탄은 튜토리얼이 준 것 (RemainBombCount): 정산(FINISH) 없이 끝나므로 보유 아이템에서 쓴 수로 빼지 않는다
            Global.Player.GameInfo.UseBombCount = 0;
            
            // Uses the loading view's LoadingPop when a UILoadingView object exists; otherwise the
            // lobby scene is loaded directly.
            GameObject loadingViewObj   = GameObject.Find("UILoadingView");
            UILoadingView loadingView   = (null != loadingViewObj) ? loadingViewObj.GetComponent<UILoadingView>() : null;
            if(null != loadingView)
            {
                loadingView.LoadingPop("RenewalLobbyScene");
            }
            else
            {
                Application.LoadLevel("RenewalLobbyScene");
            }
        }
        else
        {
            ChangeMission(m_listMission[idx]);
        }
    }

    // 미션 바꾸기
    public void ChangeMission(TutorialMissionBase missionObj)
    {
        // Setting null stops Update and all event forwarding, because every forwarder checks
        // m_CurMissionObj first.
        m_CurMissionObj = missionObj;
        if(m_CurMissionObj != null)
        {
            m_CurMissionObj.Action();
        }
    }

    // 아이템 획득했을때
    public void OnGetItem()
    {
        if(m_CurMissionObj != null)
        {
            m_CurMissionObj.OnGetItem();
        }
    }

    // 유닛 파괴
    public void OnEnemyDestroy(GameObject targetObj)
    {
        // The destroyed object is not passed on; missions only learn that a kill happened.
        if(m_CurMissionObj != null)
        {
            m_CurMissionObj.OnEnemyDestroy();
        }
    }

    // 보스 파괴
    public void OnBossDestroy(GameObject targetObj)
    {
        if(m_CurMissionObj != null)
        {
            m_CurMissionObj.OnBossDestroy();
        }
    }

    // 폭탄 사용
    public void OnUseBoom()
    {
        if(m_CurMissionObj != null)
        {
            m_CurMissionObj.OnUseBoom();
        }
    }

    // 리스크 모드 돌입
    public void OnBeginRiskShot()
    {
        if(m_CurMissionObj != null)
        {
            m_CurMissionObj.OnBeginRiskShot();
        }
    }

    // 딜레이 조정
    public void OnDelayTime()
    {
        if(m_CurMissionObj != null)
        {
            m_CurMissionObj.OnDelayTime();
        }
    }
}
