/*
 * Makes a button inside a message box hide that box and report its configured bool to the box's
 * callback. Start fills the button label from the UI text table. A check button only works while
 * the box is in OK_MODE.
 */
using UnityEngine;

public class CommonMessageBoxBtn : MonoBehaviour
{
    // check button message box
    public bool checkBtn = false;
    /// <summary>
    /// The value this button passes to CommonMessageBox.Receive.
    /// </summary>
    public bool callbackValue = false;
    public eUIText m_UITextType;
    public GameObject m_OwnerPanel;    

	// Use this for initialization
	void Start () 
    {
        if (m_OwnerPanel == null)
        {
            // Defaults to the direct parent, so a button nested deeper must have the owner set
            // explicitly.
            m_OwnerPanel = gameObject.transform.parent.gameObject;
        }
        UILabel label = gameObject.GetComponentInChildren<UILabel>();

        if (null != label)
        {
            label.text = GaldeVioDataMgr.Get.FindUIText(m_UITextType).Context;
        }
	}    
	
    // 버튼 클릭시 호출.
    void OnClick()
    {
        if (m_OwnerPanel != null)
        {
            CommonMessageBox MessageBoxControl = m_OwnerPanel.GetComponent<CommonMessageBox>();
            if (null == MessageBoxControl)
            {
                return;
            }

            // With checkBtn set, clicks are ignored unless the box is in OK_MODE.
            if (checkBtn == true)
            {
                if (MessageBoxControl.messageType != CommonMessageBox.MessageType.OK_MODE)
                {
                    return;
                }
            }
            // MessageBox 비활성화.
            NGUITools.SetActive(m_OwnerPanel, false);

            //콜백 등록시에 등록된 함수 호출.
            if (MessageBoxControl != null )
            {
                // The box is hidden before the callback runs, so a callback that reopens the box
                // is not hidden again afterwards.
                MessageBoxControl.Receive(callbackValue);
            }
        }
    }
}
