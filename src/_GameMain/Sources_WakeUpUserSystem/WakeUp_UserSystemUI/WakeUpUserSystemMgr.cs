/*
 * Entry point for the wake-up popups. Awake activates its own object, takes each popup component
 * from its inspector-assigned object and runs its Init, which hides that popup. Each Show method
 * forwards to one popup. The reward-open flow shares savedMessageData across two steps:
 * ShowWakeUpRewardOpenPopup stores the message, and the result popup, opened when the open popup
 * closes, reads its reward items and message id.
 */
using UnityEngine;

public class WakeUpUserSystemMgr : MonoBehaviour {

    public GameObject rewardObject;
    public GameObject receiveObject;
    public GameObject messageObject;
    public GameObject rewardOpenObject;
    public GameObject rewardOpenResultObject;
    public GameObject welcomeObject;

    WakeUpSenderReward senderReward;
    WakeUpReceiverReward receiverReward;
    WakeUpSendMessage sendMessage;
    WakeUpWelcome receiveWelcome;
    WakeUpRewardOpen rewardOpen;
    WakeUpRewardOpenResult rewardOpenResult;

    /// <summary>
    /// Set only by ShowWakeUpRewardOpenPopup and read by the result popup step.
    /// </summary>
    MsgData savedMessageData;
         
    void Awake()
    {
        NGUITools.SetActive(this.gameObject, true);
        senderReward = rewardObject.GetComponent<WakeUpSenderReward>();
        senderReward.Init();

        receiverReward = receiveObject.GetComponent<WakeUpReceiverReward>();
        receiverReward.Init();

        sendMessage = messageObject.GetComponent<WakeUpSendMessage>();
        sendMessage.Init();

        receiveWelcome = welcomeObject.GetComponent<WakeUpWelcome>();
        receiveWelcome.Init();
        
        rewardOpen = rewardOpenObject.GetComponent<WakeUpRewardOpen>();
        rewardOpen.Init();


        rewardOpenResult = rewardOpenResultObject.GetComponent<WakeUpRewardOpenResult>();
        rewardOpenResult.Init();
    }

    public void ShowSenderRewardPopup(WAKE_UP_SENDER senderRewardType)
    {
        senderReward.ShowContents(senderRewardType);
    }

    public void ShowReceiverRewardPopup()
    {
        receiverReward.ShowContents();       
    }

    public void ShowSendMessagePopup(UserScoreInfo info, System.Action<RES_WAKEUP> callBack)
    {
        sendMessage.ShowContents(info, callBack);
    }

    public void ShowWelcomePopup()
    {
        receiveWelcome.ShowContents();
    }

    public void ShowWakeUpRewardOpenPopup(MsgData msgData)
    {
        savedMessageData = msgData;
        rewardOpen.ShowContents();
    }

    /// <summary>
    /// Needs ShowWakeUpRewardOpenPopup to have run first; otherwise savedMessageData is null.
    /// </summary>
    public void ShowWakeUpRewardOpenResultPopup()
    {
        rewardOpenResult.ShowContents(savedMessageData.RewardItem, savedMessageData.MsgID);
    }


}
