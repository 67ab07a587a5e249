/*
 * Sets the label once at start to the reset explanation text, formatted with the whole days left
 * until the player's reset date and clamped to 0–30; a missing label or text entry leaves it as
 * is.
 */
using UnityEngine;

public class ResetDatePanelScript : MonoBehaviour 
{
	public UILabel m_labelDesc;
	
	void Start () 
    {
        UpdateText();
	}
	
    void UpdateText()
    {
        if(null == m_labelDesc)
            return;


        QDataUIText uitext38 = GaldeVioDataMgr.Get.FindUIText(eUIText.UI_Week_ResetExplain);
        if(uitext38 == null)
            return;

        System.TimeSpan resetDate = Global.Player.ResetDate - System.DateTime.Now;

        int nday = Mathf.Clamp(resetDate.Days, 0, 30);

        m_labelDesc.text = string.Format(uitext38.Context, nday);
    }
}
