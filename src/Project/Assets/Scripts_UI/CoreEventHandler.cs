/*
 * Shows Global.Player.Core on the child named Label, rewriting the text only when the value
 * differs from the last one shown. A click opens the resource panel and hides the purchase panel.
 */
using UnityEngine;

public class CoreEventHandler : MonoBehaviour
{
    public GameObject m_GameResourcePanel;
    public GameObject m_ResourcePurchasePanel;

    int currentCoreValue = 0;

    void Start()
    {
        UpdateCoreLabel();
    }

    void Update()
    {
        if (Global.Player.Core != currentCoreValue)
        {
            UpdateCoreLabel();
        }
    }

    void UpdateCoreLabel()
    {
        // FindChild returns null when no child is named Label, so that child and its UILabel are
        // required.
        Transform trans = gameObject.transform.FindChild("Label");
        UILabel labelClass = trans.GetComponent<UILabel>();

        labelClass.text = Global.Player.Core.ToString();

        currentCoreValue = Global.Player.Core;
    }

    void OnClick()
    {
        NGUITools.SetActive(m_GameResourcePanel, true);

        NGUITools.SetActive(m_ResourcePurchasePanel, false);
    }
}
