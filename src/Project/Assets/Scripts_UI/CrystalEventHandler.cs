/*
 * Keeps the child named Label showing Global.Player.Crystal, rewriting it only when the value
 * differs from the last one written. A click opens the resource panel and hides the purchase
 * panel. Nothing happens when the resource panel is unassigned, and the purchase panel is touched
 * only when it is assigned.
 */
using UnityEngine;

public class CrystalEventHandler : MonoBehaviour
{
    public GameObject m_GameResourcePanel;
    public GameObject m_ResourcePurchasePanel;

    int m_CurrentCrystalValue = 0;

    void Start()
    {
        UpdateCrystalLabel();
    }

    void Update()
    {
        if (Global.Player.Crystal != m_CurrentCrystalValue)
        {
            UpdateCrystalLabel();
        }
    }

    void UpdateCrystalLabel()
    {
        Transform trans = gameObject.transform.FindChild("Label");
        UILabel labelClass = trans.GetComponent<UILabel>();

        labelClass.text = Global.Player.Crystal.ToString();

        m_CurrentCrystalValue = Global.Player.Crystal;
    }

    void OnClick()
    {
        if (m_GameResourcePanel != null)
        {
            NGUITools.SetActive(m_GameResourcePanel, true);

            if (null != m_ResourcePurchasePanel)
            {
                NGUITools.SetActive(m_ResourcePurchasePanel, false);
            }
        }
    }
}
