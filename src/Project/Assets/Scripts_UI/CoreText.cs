/*
 * Copies Global.Player.Core into the UILabel on the same object on every frame without checking
 * for a change; number's starting value shows only from Start until the first Update. Setting
 * color or text goes straight to that label, so it has to be present.
 */
using UnityEngine;

public class CoreText : MonoBehaviour
{
    private UILabel m_Text = null;
    public int number = 999999;

    void Awake()
    {
        m_Text = GetComponent<UILabel>();

        if (m_Text == null)
        {
            Debug.LogError("Could not find the UILabel for the floating text.");
        }
    }

    void Start () {
        text = string.Empty + number;
	}
	
	void Update () {
        number = Global.Player.Core;
        text = string.Empty + number;
	}

    public Color color
    {
        set 
        { 
            m_Text.color = value; 
        }
        get 
        { 
            return m_Text.color; 
        }
    }

    public string text
    {
        set 
        { 
            m_Text.text = value; 
        }
        get 
        { 
            return m_Text.text; 
        }
    }
}
