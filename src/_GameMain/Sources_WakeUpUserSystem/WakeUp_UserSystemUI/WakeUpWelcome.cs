/*
 * Welcome popup for a wake-up receiver. Init caches the message label by child name and hides the
 * popup, ShowContents fills the label from the message table and shows it, and OnClose hides it.
 */
using UnityEngine;

public class WakeUpWelcome : MonoBehaviour {

    UILabel lbMessage;

    public void Init()
    {
        UILabel[] lbList = GetComponentsInChildren<UILabel>();
        foreach (UILabel lb in lbList)
        {
            if (lb.name == "Label_Message")
            {
                lbMessage = lb;
                break;
            }
        }
        NGUITools.SetActive(this.gameObject, false);
    }
    public void ShowContents()
    {
        lbMessage.text = Global.GameData.FindMessageString(eMessage.MSG_WAKEUP_RECEIVE_WELCOME);
        NGUITools.SetActive(this.gameObject, true);
    }

    public void OnClose()
    {
        NGUITools.SetActive(this.gameObject, false);
    }
}
