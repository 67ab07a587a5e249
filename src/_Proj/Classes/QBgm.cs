/*
 * Picks the background clip on Awake: in MainGameScene with mode level 2 it plays bgmBossRushClip,
 * otherwise bgmClip.
 */
using UnityEngine;

public class QBgm : MonoBehaviour
{
    public AudioClip bgmClip;
    public AudioClip bgmBossRushClip;

    public QBgm()
    {
    }

    public void Play()
    {
        if(Application.loadedLevelName == "MainGameScene")
        {
            if(SetupDataInfo.Get.i_ModeLevel == 2)
                PlayAudio(bgmBossRushClip);
            else
                PlayAudio(bgmClip);
        }
        else
        {
            PlayAudio(bgmClip);
            
        }
    }

    /// <summary>
    /// An unassigned clip fades out whatever is playing instead.
    /// </summary>
    void PlayAudio(AudioClip audioClip)
    {
        if (audioClip)
            QBgmMgr.Get.Play(audioClip);
        else
            QBgmMgr.Get.Stop(true);
    }

    void Awake()
    {
        Play();
    }
}
