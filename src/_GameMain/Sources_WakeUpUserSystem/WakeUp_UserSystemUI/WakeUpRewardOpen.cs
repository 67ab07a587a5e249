/*
 * Popup showing a reward box before it is opened. Init caches the label, product sprite and open
 * button by child name, then hides the popup. ShowContents sets the text and box sprite, places
 * and sizes the sprite, and shows the popup. Closing it asks the wake-up manager for the
 * open-result popup, which reads the message data the manager stored earlier.
 */
using UnityEngine;

public class WakeUpRewardOpen : MonoBehaviour {

    UILabel lbMessage;
    UISlicedSprite spProduct;
    GameObject btnOpen;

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

        UISlicedSprite[] spSlicedList = GetComponentsInChildren<UISlicedSprite>();
        foreach (UISlicedSprite sps in spSlicedList)
        {
            if (sps.name == "Sprite_Product")
            {
                spProduct = sps;
                break;
            }
        }

        UIButton[] buttonList = GetComponentsInChildren<UIButton>();
        foreach (UIButton btn in buttonList)
        {
            if (btn.name == "OpenButton")
            {
                btnOpen = btn.gameObject;
                break;
            }
        }
        NGUITools.SetActive(this.gameObject, false);
    }

    public void ShowContents()
    {
        lbMessage.text = Global.GameData.FindMessageString(eMessage.MSG_WAKEUP_RECEIVE_REWARDS_OPEN);

        spProduct.spriteName = "WAKEUP_RECEIVE_REWARDS_BOX";
        // Sets the sprite's position and scale every time, since the result popup's layout is
        // separate; the scale gives a 184 by 184 box.
        spProduct.gameObject.transform.localPosition = new Vector3(0.0f, 3.0f, -1.0f);
        spProduct.gameObject.transform.localScale = new Vector3(184.0f, 184.0f, 1.0f);

        NGUITools.SetActive(this.gameObject, true);
    }

    /// <summary>
    /// Hides this popup before the result popup opens, so the two never show together.
    /// </summary>
    public void OnClose()
    {
        NGUITools.SetActive(this.gameObject, false);
        QUseNetworkHelper.Get.WakeUpUserSystemMgr().ShowWakeUpRewardOpenResultPopup();
    }
}
