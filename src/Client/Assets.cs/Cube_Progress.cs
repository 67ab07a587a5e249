/*
 * Toggles a two-sprite gauge. GuageOnOff(true) shows the back sprite and hides the front one, and
 * false does the reverse, so the two sprites found are always set to opposite states. Start caches
 * both sprites and calls it with false.
 */
using UnityEngine;

public class Cube_Progress : MonoBehaviour
{
    public GameObject m_BackGuage;
    public GameObject m_Guage;

    UISprite m_UISpriteBack;
    UISprite m_UISpriteFront;

    // Use this for initialization
	void Start () 
    {
        m_UISpriteBack = m_BackGuage.GetComponent<UISprite>();
        m_UISpriteFront = m_Guage.GetComponent<UISprite>();

        GuageOnOff(false);
	}
	
	// Update is called once per frame
	void Update () 
    {
        
	}

    public void GuageOnOff(bool bOnOff)
    {
        // A missing sprite is skipped, and the other one is still toggled.
        if (m_UISpriteBack != (UISprite)null)
        {
            NGUITools.SetActive(m_UISpriteBack.gameObject, bOnOff);
        }

        if (m_UISpriteFront != (UISprite)null)
        {
            NGUITools.SetActive(m_UISpriteFront.gameObject, !bOnOff);
        }
    }
}
