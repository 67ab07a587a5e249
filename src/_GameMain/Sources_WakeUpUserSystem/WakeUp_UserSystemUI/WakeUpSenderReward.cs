/*
 * Popup for the reward the sender of a wake-up gets. Init caches the label and product sprite by
 * child name and hides the popup. ShowContents returns without showing anything for None.
 * Otherwise it sets the message, picks the product sprite for GoldCubeTicket, AllCubeTicket or
 * Cubes, and shows the popup.
 */
using UnityEngine;

public class WakeUpSenderReward : MonoBehaviour 
{
    UILabel lbMessage;
    UISlicedSprite spProduct;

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
        NGUITools.SetActive(this.gameObject, false);
    }
    public void ShowContents(WAKE_UP_SENDER senderRewardType)
    {
        if (WAKE_UP_SENDER.None == senderRewardType)
            return;

        lbMessage.text = Global.GameData.FindMessageString(eMessage.MSG_WAKEUP_SEND_REWARDS);
        
  
        // Any other non-None value keeps the sprite left by the prefab or an earlier call, and the
        // popup still opens.
        switch (senderRewardType)
        {
            case WAKE_UP_SENDER.GoldCubeTicket:
                spProduct.spriteName = "WAKEUP_REWARDS_GOLDCUBETICKET";
                break;
            case WAKE_UP_SENDER.AllCubeTicket:
                spProduct.spriteName = "WAKEUP_REWARDS_ALLCUBETICKET";
                break;
            case WAKE_UP_SENDER.Cubes:
                spProduct.spriteName = "WAKEUP_REWARDS_MIXCUBETICKET";
                break;
        }
        NGUITools.SetActive(this.gameObject, true);
    }

    public void OnClose()
    {
        NGUITools.SetActive(this.gameObject, false);
    }
}
