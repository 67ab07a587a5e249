/// @brief 즐겨찾기 UI En/Dis Event Handler
using UnityEngine;

public class Event_PlaneFavor : MonoBehaviour {
    public GameObject FavorPanel;
    private UICheckbox m_CheckBox;


	// Use this for initialization
	void Start () {
        m_CheckBox = gameObject.GetComponent<UICheckbox>();
        if(null == m_CheckBox)
        {
            Debug.LogError("check box null");
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The favorite panel opens only on the main plane tab. On any other tab the checkbox is forced
    /// back to unchecked.
    /// </summary>
    void OnActivate(bool isOk)
    {
        if (HangarUIManager.Get._PlaneType != HangarUIManager.UI_PLANETYPE.PLANE_MAIN)
        {
            m_CheckBox.isChecked = false;
            return;
        }

        if (null != FavorPanel)
        {
            FavorPanel.GetComponent<FavorPanel>().ActiveFavorPanel = isOk;
        }

    }
}
