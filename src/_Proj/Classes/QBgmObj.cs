/*
 * Wraps one AudioSource on its own GameObject and runs a linear volume fade that its owner must
 * tick through Update. FadeAudio sets the start and target values, and Update steps the volume
 * toward the target each frame. Stop with fade-out keeps the object alive for the fade length
 * before it is destroyed.
 */
using UnityEngine;

public class QBgmObj
{
    GameObject m_AudioObj = null;

    float m_FadeFrom;
    float m_FadeTo = 1.0f;
    /// <summary>
    /// Nothing in the class changes this, so every fade takes one second. m_volTime is its
    /// reciprocal, the fade speed per second.
    /// </summary>
    float m_FadeTime = 1.0f;

    float m_volFrom, m_volTime = 1.0f;
    bool m_isFading = false;

    public bool IsEqualAudio(AudioClip clip)
    {
        return clip == GetAudioClip();
    }

    AudioSource GetAudioSource()
    {
        if (null == m_AudioObj)
            return null;

        return m_AudioObj.GetComponent<AudioSource>();
    }

    AudioClip GetAudioClip()
    {
        AudioSource audioSource = GetAudioSource();
        if (null == audioSource)
            return null;
        return audioSource.clip;
    }

    public bool Play(AudioClip audioClip, bool isLoop, bool isFadeIn)
    {
        if (null == audioClip)
        {
            return false;
        }

        // The same clip returns at once so it is not restarted.
        if (audioClip == GetAudioClip())
            return true;

        m_AudioObj = new GameObject("Audio: " + audioClip.ToString());
        AudioSource audioSource = m_AudioObj.AddComponent<AudioSource>();
        audioSource.clip = audioClip;
        audioSource.loop = isLoop;

        audioSource.Play();
        
        if (isFadeIn)
        {
            FadeAudio(true);
        }
        
        // Looping tracks survive scene loads, and one-shot tracks are destroyed once the clip
        // length has elapsed.
        if (isLoop)
        {
            GameObject.DontDestroyOnLoad(m_AudioObj);
        }
        else
        {
            GameObject.Destroy(m_AudioObj, audioClip.length);
        }
        return true;
    }

    public void Stop(bool isFadeOut)
    {
        if (isFadeOut)
        {
            FadeAudio(false);
            // Destroy waits for the fade length so the fade-out can finish.
            GameObject.Destroy(m_AudioObj, m_FadeTime);
        }
        else
        {
            GameObject.Destroy(m_AudioObj);
        }

    }
    public void Pause()
    {
        AudioSource audioSource = GetAudioSource();
        if (null != audioSource)
        {
            audioSource.Pause();
        }
    }



    public bool IsSafeObj()
    {
        return GetAudioClip() != null;
    }
    
    public void Update()
    {
        // Once the GameObject is destroyed, Unity's null comparison makes the lookup return null,
        // so Update stops quietly.
        if (!IsSafeObj())
            return;

        if (m_isFading)
        {
            // At 60 fps the step is about 0.017, so a one-second fade takes about 60 frames.
            float fStep = m_volTime * Time.deltaTime;
            if (m_FadeTo > m_FadeFrom)
            {
                m_volFrom += fStep;
                if (m_volFrom > m_FadeTo)
                    m_isFading = false;
            }
            else
            {
                m_volFrom -= fStep;
                if (m_volFrom < m_FadeTo)
                    m_isFading = false;
            }
            // Lerp clamps its factor, so stepping past 0 or 1 still gives a volume in range.
            GetAudioSource().volume = Mathf.Lerp(0.0f, 1.0f, m_volFrom);
        }
    }


    void FadeAudio(bool isFadeIn)
    {
        
        m_FadeFrom = (isFadeIn == true) ? 0.0f : 1.0f;
        m_FadeTo = (isFadeIn == true) ? 1.0f : 0.0f;
        
        m_volFrom = m_FadeFrom;
        
        m_volTime = 1.0f / m_FadeTime;
        
        m_isFading = true;
    }
}
