/*
 * Click relay: NGUI's OnClick message calls the shared Global.m_TutorialButtonEvent delegate when
 * one is set.
 */
using UnityEngine;

public class PlaneTutorial_EventHandler : MonoBehaviour
{
    void Start()
    {

    }
    
    void Update()
    {
        
    }

    void OnClick()
    {
        if (Global.m_TutorialButtonEvent != null)
        {
            Global.m_TutorialButtonEvent();
        }
    }
}
