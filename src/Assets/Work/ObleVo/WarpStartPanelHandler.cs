/*
 * Shows the warp-start panel for about three seconds. ShowWarpStart activates the children, plays
 * the warp sound, starts stream mode on the background and broadcasts StartAnimation. Update hides
 * the children again once the timer runs out.
 */
using LitJson;
using UnityEngine;

public class WarpStartPanelHandler : MonoBehaviour {
    public bool m_IsWarpMode = false;
    bool m_IsAppearWarpText = false;
    float m_TempTime = 3.0f;
    float m_TimeDelta;
    void Start()
    {
        m_IsWarpMode = false;
        gameObject.SetActiveRecursively(false);
        gameObject.active = true;
        m_IsAppearWarpText = false;
        m_TimeDelta = m_TempTime;
    }

    public void ShowWarpStart()
    {
        // Nothing here clears m_IsWarpMode after it is set, so only the first call after Start
        // takes effect.
        if ( m_IsWarpMode == true )
        {
            return;
        }

        m_IsWarpMode = true;
        m_IsAppearWarpText = true;
        gameObject.SetActiveRecursively(true);
        GameObject objTemp = QSoundMgr.instance.Play("Sound/Sound/WarpMode_Obj", false);
        BackGroundControlMgr.Get.StartStreamMode(true);
        BroadcastMessage("StartAnimation", SendMessageOptions.DontRequireReceiver);
    }

    void Update()
    {
        if ( m_IsAppearWarpText )
        {
            m_TimeDelta -= Time.smoothDeltaTime;
            if (m_TimeDelta < 0)
            {
                m_IsAppearWarpText = false;
                m_TimeDelta = m_TempTime;
                gameObject.SetActiveRecursively(false);
                gameObject.active = true;
            }
        }
    }
}
