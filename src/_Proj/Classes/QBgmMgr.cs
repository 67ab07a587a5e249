/*
 * Keeps one persistent background-music owner that holds the current QBgmObj, forwards play, stop
 * and pause to it, and ticks its fade from Update. Play swaps in a new QBgmObj for a different
 * clip and fades out the old one. SetEnable replays the last requested clip when music is turned
 * back on.
 */
using UnityEngine;



public class QBgmMgr : MonoBehaviour
{
    private static QBgmMgr s_Instance = null;

    /// <summary>
    /// Every constructed instance becomes the singleton, so a component placed in a scene replaces
    /// one created lazily.
    /// </summary>
    public QBgmMgr()
    {
        s_Instance = this;
    }

    public static QBgmMgr Get
    {
        get
        {
            if (null == s_Instance)
            {
                GameObject obj = new GameObject("QBgmMgr");
                s_Instance = obj.AddComponent<QBgmMgr>();
                DontDestroyOnLoad(obj);
            }
            return s_Instance;
        }
    }

    public void OnApplicationQuit()
    {
        s_Instance = null;
    }

    QBgmObj m_BgmObj = null;
    AudioClip m_BgmClip = null;


    /// <summary>
    /// QBgmObj is not a component, so its fade advances only through this call.
    /// </summary>
    void Update()
    {
        if (m_BgmObj != null)
        {
            m_BgmObj.Update();
        }
    }

    public void PlayGameBGM()
    {
        GameObject cam = GameObject.FindWithTag("MainCamera");
        if(null != cam)
        {
            QBgm bgm = cam.GetComponent<QBgm>();
            bgm.Play();
        }
    }

    public bool Play(AudioClip audioClip)
    {
        // The clip is stored before the null check, so a failed call also clears what SetEnable
        // would replay.
        m_BgmClip = audioClip;

        if (null == audioClip)
        {
            Debug.Log("sound resource load fail audioClip == null");
            return false;
        }

        if (m_BgmObj != null)
        {
            // Requesting the clip that is already playing keeps it going without a restart.
            if (m_BgmObj.IsEqualAudio(audioClip))
                return true;
        }

        QBgmObj nextObj = m_BgmObj;
        m_BgmObj = new QBgmObj();
        // With music disabled the new QBgmObj stays empty, and SetEnable(true) later starts the
        // stored clip on it.
        if (SetupDataInfo.Get.IsBgmEnable())
        {
            m_BgmObj.Play(audioClip, true, true);
        }
        if (nextObj != null)
        {
            // The old track fades out while the new one fades in.
            nextObj.Stop(true);
        }

        return true;
    }

    public bool Play(string strSoundResName)
    {
        AudioClip pAudio = Resources.Load(strSoundResName) as AudioClip;
        if (null == pAudio)
        {
            Debug.Log("sound resource load fail " + strSoundResName);
            return false;
        }
        return Play(pAudio);
    }


    public void Stop(bool isFadeOut)
    {
        if (m_BgmObj != null)
        {
            m_BgmObj.Stop(isFadeOut);
        }
    }

    public void Stop()
    {
        Stop(false);
    }
    public void Pause()
    {
        if (m_BgmObj != null)
        {
            m_BgmObj.Pause();
        }
    }

    public void SetEnable(bool isEnable)
    {
        if (isEnable)
        {
            if (null != m_BgmClip && m_BgmObj != null)
            {
                m_BgmObj.Play(m_BgmClip, true, true);
            }
        }
        else
        {
            Stop(false);
        }
    }

}
