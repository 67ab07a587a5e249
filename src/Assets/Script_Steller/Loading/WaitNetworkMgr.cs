/*
 * Creates one wait overlay on first use and keeps it through scene loads, guarding it with a
 * string key so that one caller owns it at a time. Show claims the key and fades the overlay in
 * through PanelAlphaHelper. Hide releases it only for the matching key, and HideForce releases it
 * whatever the key. On iPhone and Android a clashing call is only logged and then goes ahead; on
 * other platforms it throws, so the mismatch stops the editor or desktop run.
 */
using System;
using UnityEngine;

public class WaitNetworkMgr
{
    private static WaitNetworkMgr m_This = null;
    private GameObject m_prefabInstance = null;
    private PanelAlphaHelper m_panelAlpha = null;
    private string m_sKey;
    private WaitNetworkScript m_WaitNetScript;

    /// <summary>
    /// Init runs on first access, so the prefab is instantiated the first time any caller reads
    /// Ins.
    /// </summary>
    public static WaitNetworkMgr Ins
    {
        get
        {
            if (m_This == null)
            {
                m_This = new WaitNetworkMgr();
                m_This.Init();
            }
            return m_This;
        }
    }

    public void Init()
    {
        // 대기 UI Load
        m_prefabInstance = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/UI/Common/WaitNetworkUI"));
        NGUITools.SetActive(m_prefabInstance, true);
        // The overlay outlives scene changes, so the singleton's references to it stay usable
        // after a level load.
        GameObject.DontDestroyOnLoad(m_prefabInstance);
        m_panelAlpha = m_prefabInstance.AddComponent<PanelAlphaHelper>();

        m_WaitNetScript = m_prefabInstance.GetComponentInChildren<WaitNetworkScript>(); 
    }

    public string GetKey()
    {
        return m_sKey;
    }

    public void Show(string key, bool isBuy = false)
    {
        // A non-empty key means another caller still holds the overlay; on mobile the new key
        // simply overwrites the old one.
        if (!String.IsNullOrEmpty(m_sKey))
        {
            string str = string.Format("WaitNetworkMgr : already used. Current[{0}] Req[{1}]", m_sKey, key);
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                Debug.Log(str);
            }
            else
            {
                throw new Exception(str);
            }
        }

        m_sKey = key;
        m_panelAlpha.Show();
        // Looked up again in case Init found no WaitNetworkScript among the children.
        if( m_WaitNetScript == null )
            m_WaitNetScript = m_prefabInstance.GetComponentInChildren<WaitNetworkScript>();

        m_WaitNetScript.ResetTime();
        m_WaitNetScript.showTitle = isBuy;
    }

    private void Clear()
    {
        m_sKey = string.Empty;
        m_panelAlpha.Hide();
    }

    public void Hide(string key)
    {
        // Hiding while nothing is shown does nothing, so an extra Hide call returns quietly.
        if (String.IsNullOrEmpty(m_sKey))
        {
            return;
        }

        if (key != m_sKey)
        {
            string str = string.Format("WaitNetworkMgr : not equal key. Current[{0}] Req[{1}]", m_sKey, key);
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                Debug.Log(str);
            }
            else
            {
                throw new Exception(str);
            }

        }

        Clear();
    }

    public void HideForce()
    {
        Clear();
    }

    /// <summary>
    /// Plain equality: the key is null before the first Show and empty after Clear, so IsUse(null)
    /// and IsUse("") give different answers depending on that history.
    /// </summary>
    public bool IsUse(string key)
    {
        if (m_sKey == key)
            return true;

        return false;
    }
}
