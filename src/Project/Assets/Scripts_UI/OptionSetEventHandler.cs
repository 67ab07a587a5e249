/*
 * On click, activates the assigned settings object and sends it ShowSetupPanel; with nothing
 * assigned, the click does nothing.
 */
using UnityEngine;

public class OptionSetEventHandler : MonoBehaviour
{
    public GameObject m_Setting;

    void Start()
    {
    }

    void Update()
    {
    }

    void OnClick()
    {
        if(m_Setting != null)
        {
            NGUITools.SetActive(m_Setting, true);
            m_Setting.SendMessage("ShowSetupPanel");
        }
    }
}
