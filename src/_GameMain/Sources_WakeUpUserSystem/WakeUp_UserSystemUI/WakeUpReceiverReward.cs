/*
 * Popup for a wake-up receiver's reward. Init finds the message label and product sprite by child
 * name and hides the popup, so it must run before ShowContents. ShowContents fills the label from
 * the message table, sets the box sprite and shows the popup; OnClose hides it.
 */
using UnityEngine;

public class WakeUpReceiverReward : MonoBehaviour {
    UILabel lbMessage;
    UISlicedSprite spProduct;

    public void Init()
    {
        UILabel[] lbList = GetComponentsInChildren<UILabel>();
        foreach(UILabel lb in lbList)
        {
            if(lb.name == "Label_Message")
            {
                lbMessage = lb;
                break;
            }
        }

        UISlicedSprite[] spSlicedList = GetComponentsInChildren<UISlicedSprite>();
        foreach (UISlicedSprite sps in spSlicedList)
        {
            if (sps.name == "Sprite_Product")
            {
                spProduct = sps;
                break;
            }
        }
        NGUITools.SetActive(this.gameObject, false);
    }

    public void ShowContents()
    {
        lbMessage.text = Global.GameData.FindMessageString(eMessage.MSG_WAKEUP_RECEIVE_GET);
        spProduct.spriteName = "WAKEUP_RECEIVE_REWARDS_BOX";

        NGUITools.SetActive(this.gameObject, true);
    }

    public void OnClose()
    {
        NGUITools.SetActive(this.gameObject, false);
    }
}
