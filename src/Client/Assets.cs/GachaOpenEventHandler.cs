/*
 * Keeps this button disabled for its first three seconds and then enables it. A click while
 * enabled activates the EasyGachaResult object and its children.
 */
using UnityEngine;

public class GachaOpenEventHandler : MonoBehaviour
{
    public GameObject EasyGachaResult;
    private float m_Time;
    UIButton UiControl;

	// Use this for initialization
	void Start () 
    {
        UiControl = gameObject.GetComponent<UIButton>();

        if (UiControl != (UIButton)null)
        {
            UiControl.isEnabled = false;
        }
	}

    // Update is called once per frame
    void Update()
    {
        // m_Time stops growing just past 3 s. From then on the button is re-enabled every frame.
        if (m_Time <= 3.0f)
            m_Time += Time.deltaTime;

        // ЙіЦА Ш°МКШ­
        if (m_Time >= 3.0f)
        {
            if (UiControl != (UIButton)null)
            {
                UiControl.isEnabled = true;
            }
        }        
    }

    void Awake()
    {
    }

    void OnClick()
    {
        if (EasyGachaResult != (GameObject)null)
        {
            // A click during the first three seconds does nothing, because the button is still
            // disabled.
            if (UiControl.isEnabled)
            {
                EasyGachaResult.SetActiveRecursively(true);
            }
        }
    }
}
