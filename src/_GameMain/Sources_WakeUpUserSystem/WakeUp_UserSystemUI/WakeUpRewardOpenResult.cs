/*
 * Plays the reward-opening sequence for a wake-up message and shows what was received.
 * ShowContents stores the items, sends an accept request, resets the widgets, spawns particles
 * with a sound, and tweens the background wider over pSheakTime. When the tween ends, MoveEnd
 * starts ShowRewards. ShowRewards waits, lays out two or three item sprites, picks a message from
 * the first decisive item type, waits pSecondWait and destroys the particles. Init must run first
 * to cache the child widgets by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WakeUpRewardOpenResult : MonoBehaviour {
	
	UILabel lbMessage;
	UISlicedSprite spProduct_1st;
	UISlicedSprite spProduct_2nd;
	UISlicedSprite spProduct_3rd;
	UISlicedSprite spProductBg;
    UISprite spBox;
	/// <summary>
	/// Item sprites in slot order, left to right, so the item loop can index them by position;
	/// rebuilt on every ShowProductItem call.
	/// </summary>
	ArrayList sliceSprite;

    GameObject btnOpen;

    public GameObject loadingParticles;

    GameObject loadObject;

    public AudioClip audioClip;

    bool bSpin = false;
    bool bSpinDone = false;

    public float pFirstWait;
    /// <summary>
    /// The final wait before the particles are destroyed. It is also subtracted from the first
    /// wait, so the whole sequence lasts pScaleTime.
    /// </summary>
    public float pSecondWait;
    private List<ItemData> rewardItems;

    /// <summary>
    /// Message choice: ONE for a GoldCubeTicket. LEVEL2 or LEVEL3 follows the item count, with _1
    /// for Flight and _2 for Core.
    /// </summary>
    private enum REWARDS_LEVEL { NONE, ONE, LEVEL2_1, LEVEL2_2, LEVEL3_1, LEVEL3_2 };
    public float pScaleTime;
    public float pSheakTime;

    /// <summary>
    /// Fewest items ShowProductItem lays out. Exactly this many uses the two-slot layout; more uses
    /// three slots.
    /// </summary>
    private const int NORMAL_REWARDS = 2;

    private const string FIRST_IMAGE_NAME = "Sprite_Product1st";
    private const string SECOND_IMAGE_NAME = "Sprite_Product2nd";
    private const string THIRD_IMAGE_NAME = "Sprite_Product3rd";
    private const string BACKGROUND_IMAGE_NAME = "Sprite_ProductBg";
    private const string BUTTON_IMAGE_NAME = "OpenButton";

    /// <summary>
    /// Lookup tables shared by all instances and built on first use. They map child names and item
    /// type strings to switch indices.
    /// </summary>
    private static Dictionary<string, int> spImageDic;
    private static Dictionary<string, int> itemTypeDic;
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
            var name = sps.name;

            if (name != null)
            {
                // Name matching is exact and case-sensitive. Indices 0 to 3 choose which field
                // receives the sprite.
                if (spImageDic == null)
                    spImageDic = new Dictionary<string, int>(4) { { FIRST_IMAGE_NAME, 0 }, { SECOND_IMAGE_NAME, 1 }, { THIRD_IMAGE_NAME, 2 }, { BACKGROUND_IMAGE_NAME, 3 } };
                int spImageIndex;
                if (spImageDic.TryGetValue(name, out spImageIndex))
                {
                    switch (spImageIndex)
                    {
                        case 0:
                            spProduct_1st = sps;
                            break;
                        case 1:
                            spProduct_2nd = sps;
                            break;
                        case 2:
                            spProduct_3rd = sps;
                            break;
                        case 3:
                            spProductBg = sps;
                            break;
                    }
                }
            }
        }
        
        UISprite[] spBoxList = GetComponentsInChildren<UISprite>();
        foreach (UISprite box in spBoxList)
        {
            if (box.name == "Sprite_Box")
            {
                spBox = box;
                break;
            }
        }

        UIButton[] buttonList = GetComponentsInChildren<UIButton>();
        foreach (UIButton btn in buttonList)
        {
            if (btn.name == BUTTON_IMAGE_NAME)
            {
                btnOpen = btn.gameObject;
                break;
            }
        }
        NGUITools.SetActive(this.gameObject, false);
    }

    /// <summary>
    /// Parents the particle prefab copy to this popup at local (0, 120, -300) with identity
    /// rotation and unit scale, then plays audioClip at full volume and normal pitch.
    /// </summary>
    void ShowEffect()
    {     

        // The as cast gives null if the copy is not a GameObject, and the null check then skips
        // placement.
        loadObject = (GameObject.Instantiate(loadingParticles)) as GameObject;
        if (null != loadObject)
        {
            loadObject.transform.parent = this.transform;
            loadObject.transform.localPosition = new Vector3(0.0f, 120.0f, -300.0f);
            loadObject.transform.localRotation = Quaternion.identity;
            loadObject.transform.localScale = Vector3.one;
        }

        NGUITools.SetActive(loadObject, true);
        AudioSource audio = NGUITools.PlaySound(audioClip, 1.0f, 1.0f);
    }

    IEnumerator ShowRewards()
    {
    
        // Runs after the pSheakTime tween. For example, pScaleTime 3, pSheakTime 1 and pSecondWait
        // 0.5 give 1.5 s here, and the sequence ends at 3 s.
        yield return new WaitForSeconds(pScaleTime - pSheakTime - pSecondWait);
        ShowProductItem(rewardItems);

        bSpin = true;
        bSpinDone = true;

        REWARDS_LEVEL reward = REWARDS_LEVEL.NONE;
        // Scans in list order and stops at the first GoldCubeTicket, Flight or Core. For example,
        // [AllCubeTicket, Core] gives LEVEL2_2. With no such type, reward stays NONE and the label
        // stays empty.
        foreach (ItemData item in rewardItems)
        {
            if (item.ItemType == "GoldCubeTicket")
            {
                reward = REWARDS_LEVEL.ONE;
                break;
            }
            if (item.ItemType == "Flight")
            {
                // Any count other than 2 picks the level-3 message.
                reward = (rewardItems.Count == 2) ? REWARDS_LEVEL.LEVEL2_1 : REWARDS_LEVEL.LEVEL3_1;
                break;

            }
            if (item.ItemType == "Core")
            {
                reward = (rewardItems.Count == 2) ? REWARDS_LEVEL.LEVEL2_2 : REWARDS_LEVEL.LEVEL3_2;
                break;
            }
        }
       
        switch (reward)
        {
            case REWARDS_LEVEL.ONE:
                lbMessage.text = Global.GameData.FindMessageString(eMessage.MSG_WAKEUP_REWARDS_LV1_1);
                break;
            case REWARDS_LEVEL.LEVEL2_1:
                lbMessage.text = Global.GameData.FindMessageString(eMessage.MSG_WAKEUP_REWARDS_LV2_1);
                break;
            case REWARDS_LEVEL.LEVEL2_2:
                lbMessage.text = Global.GameData.FindMessageString(eMessage.MSG_WAKEUP_REWARDS_LV2_2);
                break;
            case REWARDS_LEVEL.LEVEL3_1:
                lbMessage.text = Global.GameData.FindMessageString(eMessage.MSG_WAKEUP_REWARDS_LV3_1);
                break;
            case REWARDS_LEVEL.LEVEL3_2:
                lbMessage.text = Global.GameData.FindMessageString(eMessage.MSG_WAKEUP_REWARDS_LV3_2);
                break;
        }
       
        yield return new WaitForSeconds(pSecondWait);

        // Removes the particle object that ShowEffect spawned.
        NGUITools.Destroy(loadObject);
    }

    void MoveEnd(UITweener tween)
    {
        // Continues the sequence once the background tween finishes; the tween argument is not
        // needed.
        Coroutine co = StartCoroutine("ShowRewards");
    }

    /// <summary>
    /// The accept request goes out as soon as the popup opens, before any animation.
    /// </summary>
    public void ShowContents(List<ItemData> rewardItem, string messageID)
    {
        rewardItems = rewardItem;
        SendAcceptMessage(messageID);
        
        NGUITools.SetActive(this.gameObject, true);

        // Hides all item slots and the button so a previous opening's items don't show during the
        // tween.
        NGUITools.SetActive(spProduct_1st.gameObject, false);
        NGUITools.SetActive(spProduct_2nd.gameObject, false);
        NGUITools.SetActive(spProduct_3rd.gameObject, false);
        NGUITools.SetActive(btnOpen, false);
        lbMessage.text = string.Empty;

        bSpin = false;
        bSpinDone = false;
        spBox.alpha = 1.0f;

        ShowEffect();

        // The background starts 184 wide and widens to 322 for two items or 467 for any other
        // count. This matches the slots at x ±60 for two items and -120, 0, 120 for three.
        spProductBg.transform.localScale = new Vector3(184, 184, 1);

        Vector3 finalScale;
        if (rewardItems.Count != 2)
            finalScale = new Vector3(467, 184, 1);
        else
            finalScale = new Vector3(322, 184, 1);

        TweenScale twnScale = TweenScale.Begin(spProductBg.gameObject, pSheakTime, finalScale);
        twnScale.method = UITweener.Method.EaseInOut;
        twnScale.onFinished = MoveEnd;
    }

    /// <summary>
    /// Returns without showing slots when the list is null or has fewer than two items. Otherwise
    /// it places the slots and gives each item's slot scale 85, alpha 0 and a sprite chosen by item
    /// type.
    /// </summary>
    void ShowProductItem(List<ItemData> rewardItem)
    {
        if (rewardItem == null || rewardItem.Count < NORMAL_REWARDS)
            return;

        sliceSprite = new ArrayList();

        var _1stSprite = sliceSprite.Add(spProduct_1st);
        var _2ndSprite = sliceSprite.Add(spProduct_2nd);
        NGUITools.SetActive(btnOpen, true);
        NGUITools.SetActive(spProduct_1st.gameObject, true);
        NGUITools.SetActive(spProduct_2nd.gameObject, true);

        if (rewardItem.Count == NORMAL_REWARDS)
        {
            spProduct_1st.transform.localPosition = new Vector3(-60, 0, -1);
            spProduct_2nd.transform.localPosition = new Vector3(60, 0, -1);
        }
        else
        {
            NGUITools.SetActive(spProduct_3rd.gameObject, true);
            var _3rdSprite = sliceSprite.Add(spProduct_3rd);

            spProduct_1st.transform.localPosition = new Vector3(-120, 0, -1);
            spProduct_2nd.transform.localPosition = new Vector3(0, 0, -1);
            spProduct_3rd.transform.localPosition = new Vector3(120, 0, -1);
        }

        int nCount = 0;

        foreach (ItemData item in rewardItem)
        {
           // nCount follows the item list, so the first item fills the leftmost slot.
           UISlicedSprite sps = sliceSprite[nCount] as UISlicedSprite;
            sps.transform.localScale = new Vector3(85, 85, 1);
            sps.alpha = 0.0f;

            string itemType = item.ItemType;
            if (itemType != null)
            {
                // An item type not in this table keeps the slot's current sprite name.
                if (itemTypeDic == null)
                    itemTypeDic = new Dictionary<string, int>(5) { { "GoldCubeTicket", 0 }, { "AllCubeTicket", 1 }, { "Core", 2 }, { "Flight", 3 }, { "Item", 4 } };

                int nType;

                if (itemTypeDic.TryGetValue(itemType, out nType))
                {
                    switch (nType)
                    {
                        case 0:
                            sps.spriteName = "WAKEUP_RECEIVE_REWARDS_GOLDCUBETICKET";
                            break;
                        case 1:
                            sps.spriteName = "WAKEUP_RECEIVE_REWARDS_ALLCUBETICKET";
                            break;
                        case 2:
                            sps.spriteName = "WAKEUP_RECEIVE_REWARDS_GOLD";
                            break;
                        case 3:
                            sps.spriteName = "WAKEUP_RECEIVE_REWARDS_VOLCANO";
                            break;
                        case 4:
                            sps.spriteName = "WAKEUP_RECEIVE_REWARDS_BOOM";
                            break;
                    }

                }
           
            }
            nCount++;
        }
    }

    public void OnClose()
    {
        NGUITools.SetActive(this.gameObject, false);
    }

    /// <summary>
    /// Builds the accept request from the message id, the current user id and the access token,
    /// then hands it to the network helper; no response is handled here.
    /// </summary>
    void SendAcceptMessage(string messageID)
    {
        REQ_ACCEPT_MSG kReq = new REQ_ACCEPT_MSG();
        kReq.msgid = messageID;
        kReq.userid = Global.Player.UserID;
        kReq.accesstoken = Global.Account.AccessToken;

        QUseNetworkHelper.Get.SendAcceptMsgWithWakeupPackage(kReq);
    }
}
