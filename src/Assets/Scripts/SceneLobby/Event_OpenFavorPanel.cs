/// @brief 즐겨찾기 설정 UI를 연다 - 풀 팝업
using UnityEngine;

public class Event_OpenFavorPanel : MonoBehaviour {

    public GameObject FavorPanel;
    private UICheckbox m_CheckBox;

	// Use this for initialization
	void Start () {
        // The checkbox is only fetched and logged here.
        m_CheckBox = gameObject.GetComponent<UICheckbox>();
        if (null == m_CheckBox)
        {
            Debug.LogError("check box null");
        }
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    /// <summary>
    /// Always opens. The panel's setter rebuilds its whole list on every open.
    /// </summary>
    void OnClick()
    {
        if (null != FavorPanel)
        {
            FavorPanel.GetComponent<FavorPanel>().ActiveFavorPanel = true;
        }        
    }
}
