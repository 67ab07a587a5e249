/*
 * Confirmation popup for sending a wake-up to a friend. ShowContents stores the friend's score
 * info and a callback, and formats the text from the friend's name, reward ticket name and count.
 * OnSend shows the wait indicator under the key REQ_WAKEUP and sends the request. res_WakeUp hides
 * the indicator with the same key, closes the popup and passes the response to the stored
 * callback.
 */
using UnityEngine;

public class WakeUpSendMessage : MonoBehaviour {

    UILabel lbMessage;

    UserScoreInfo userScoreInfo;
    System.Action<RES_WAKEUP> wakeUpCallBack;

    public void Init()
    {
        UILabel [] lbList = GetComponentsInChildren<UILabel>();
        foreach(UILabel lb in lbList)
        {
            if(lb.name == "Label_Message")
            {
                lbMessage = lb;
                break;
            }
        }
        NGUITools.SetActive(this.gameObject, false);
    }

    public void ShowContents(UserScoreInfo info, System.Action<RES_WAKEUP> callBack)
    {
        userScoreInfo = info;
        wakeUpCallBack = callBack;

        string friendName = info.friend.m_Name;
        string getItemName = string.Empty;
        int getItemCount = info.friend.RewardItem.ItemCount;

        // Any reward type other than GoldCubeTicket gets the clear cube ticket name.
        if ("GoldCubeTicket" == info.friend.RewardItem.ItemType)
        {
            getItemName = GaldeVioDataMgr.Get.FindUIText(eUIText.MENU_GOLD_CUBE_TICKET).Context;
            
        }
        else
        {
            getItemName = GaldeVioDataMgr.Get.FindUIText(eUIText.MENU_CLEAR_CUBE_TICKET).Context;
        }

        // The arguments fill the message placeholders in order: {0} friend name, {1} ticket name,
        // {2} count.
        var Message = string.Format(Global.GameData.FindMessageString(eMessage.MSG_WAKEUP_SEND), friendName, getItemName, getItemCount);
        lbMessage.text = Message;

        NGUITools.SetActive(this.gameObject, true);
    }

    public void OnClose()
    {
        NGUITools.SetActive(this.gameObject, false);
    }

    public void OnSend()
    {
        // The key must match the one passed to Hide in res_WakeUp, or the indicator stays up.
        WaitNetworkMgr.Ins.Show("REQ_WAKEUP", false);

        REQ_WAKEUP req = new REQ_WAKEUP();
        req.userid = Global.Player.UserID;
        req.friendid = userScoreInfo.GetUserID();
        req.accesstoken = Global.Account.AccessToken;

        QUseNetworkHelper.Get.SendWakeUp(req,res_WakeUp);
    }

    public void res_WakeUp(RES_WAKEUP data)
    {
        WaitNetworkMgr.Ins.Hide("REQ_WAKEUP");
        NGUITools.SetActive(this.gameObject, false);

        // Hands the server response back to whoever opened the popup through ShowSendMessagePopup.
        wakeUpCallBack(data);
    }
}
