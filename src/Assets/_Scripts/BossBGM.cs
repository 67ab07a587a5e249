/*
 * Plays a boss-arrival sound, waits m_PlayingTime seconds, and then starts the boss music clip.
 * ChangeState runs each state's action once, when the state is entered.
 */
using UnityEngine;

public class BossBGM : MonoBehaviour
{
    private const float RETARD_TIME = 2f;

    enum eBgmState
    {
        eWaitState,
        eBossAppear,
        eStartBGM,
        ePlayingBGM,
        eStageClear,
    }

    /// <summary>
    /// The field starts as eWaitState, the enum default, so the first switch to eBossAppear is not
    /// skipped.
    /// </summary>
    eBgmState m_State;

    public float m_PlayingTime = RETARD_TIME;
    float m_Time;

    public AudioClip bgmStartUpClip;

    void PlayBGM()
    {
        if (null != bgmStartUpClip)
        {
            bool isPlay = QBgmMgr.Get.Play(bgmStartUpClip);
        }

        ChangeState(eBgmState.ePlayingBGM);
    }

    void Start()
    {
        ChangeState(eBgmState.eBossAppear);
    }

    void OnSpawned()
    {
        ChangeState(eBgmState.eBossAppear); 
    }

    void Update()
    {
        if (m_State == eBgmState.eBossAppear)
        {
            m_Time += Time.deltaTime;
            // Only eBossAppear is timed. With the default of 2, the music starts on the first
            // frame after more than 2 seconds have built up.
            if (m_PlayingTime < m_Time)
            {
                ChangeState(eBgmState.eStartBGM);
            }
        }
    }

    void ChangeState(eBgmState state)
    {
        // A repeated request for the current state does nothing, so a second eBossAppear does not
        // replay the arrival sound.
        if (m_State == state)
        {
            return;
        }
                
        m_State = state;

        switch (m_State)
        {
            case eBgmState.eBossAppear:// 보스 출몰 효과음 재생
                if (SetupDataInfo.Get.IsBgmEnable())// 보스 BGM 설정이 끄기는 아닌경우만 BGM종료
                {
                    QBgmMgr.Get.Stop(true);  // 이전에 플레이되던 BGM을 종료
                }
                GameObject missileBoom = QSoundMgr.instance.Play("Sound/Sound/BossCome_Obj");
                break;
            case eBgmState.eStartBGM:// 보스 배경 음악 출력
                // When music is disabled the state stays eStartBGM and nothing further happens.
                if (SetupDataInfo.Get.IsBgmEnable())// 보스 BGM 설정이 끄기는 아닌경우만 BGM 재생
                {
                    PlayBGM();
                }
                break;
        }
    }
}
