/*
 * Drives one buy/upgrade button from an event type. Setting EventType shows the object for any
 * type but NONE, hides it for NONE, and then calls BackgroundChange. That method disables the
 * button for the three MAX types, pulses the alpha effect for the buy types, and chooses the
 * sprite and label. OnEnable repeats BackgroundChange so a re-enabled object redraws from the
 * stored type.
 */
using UnityEngine;

public class Event_BuyAndUpgrade : MonoBehaviour {
    public enum BuyAndUpgrade {
        NONE,
        MAIN_UPGRADE,
        MAIN_UPGRADE_MAX,
        MAIN_BUY,
        MAIN_BUY_MAX,
        SUB_BUY,
        SUB_UPGRADE_MAX,
        CLASS_UP,           // 클래스 업 기체 구매
    }

    private BuyAndUpgrade eventType = BuyAndUpgrade.NONE;
    public UILabel EventTitle;
    public AlphaTween alphaEffect;

    public BuyAndUpgrade EventType {
        get { return eventType; }
        set {
            eventType = value;

            bool bActive = eventType != BuyAndUpgrade.NONE;
            // Checking the current active flag avoids calling SetActive when the visibility would
            // not change.
            if (gameObject.active != bActive) {
                NGUITools.SetActive(gameObject, bActive);
            }
            
            BackgroundChange();
        }
    }

	// Use this for initialization
    void Start() {
  
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void BackgroundChange() { 
        UIButton    uiButton = gameObject.GetComponent<UIButton>();
        GameObject  target = uiButton.defaultSprite;

        // Without a default sprite the method returns before the enabled state, the pulse or the
        // label are touched.
        if (null == target)
        {
            return;
        }

        // For example, MAIN_UPGRADE_MAX makes IsEnable true and IsDisable false, so the button is
        // disabled and greyed, yet it still gets the green sprite and upgrade label below.
        bool IsEnable = eventType == BuyAndUpgrade.MAIN_BUY_MAX ||
                        eventType == BuyAndUpgrade.SUB_UPGRADE_MAX ||
                        eventType == BuyAndUpgrade.MAIN_UPGRADE_MAX;

        bool IsDisable = IsEnable == false;

        // 경우에 따라서 비활성화
        uiButton.enabled = IsDisable;

        uiButton.UpdateColor(IsDisable);

        string Sprite_Name = string.Empty;
        string label = string.Empty;

        // The pulse is turned off first so that it runs only for MAIN_BUY, SUB_BUY and CLASS_UP.
        alphaEffect.SetPlay(false);

        // 구매 상태인지 업그레이드 상태인지 체크
        switch (eventType)
        { 
            case BuyAndUpgrade.MAIN_BUY:
            case BuyAndUpgrade.SUB_BUY:
            case BuyAndUpgrade.CLASS_UP:
                alphaEffect.SetPlay(true);
                break;
        }

        // 현재 상태에 따라 색상과 라벨을 변경
        switch (eventType)
        { 
            // 일반(그린)
            case BuyAndUpgrade.MAIN_UPGRADE:         // 본기 업그레이드
            case BuyAndUpgrade.MAIN_UPGRADE_MAX:
                Sprite_Name = "COM_BTN_SKYGREEN_LARGE";
                label = GaldeVioDataMgr.Get.FindUIText(eUIText.TextAtID151).Context;//  "업그레이드";
                break;
            
            // 구매(퍼플)
            case BuyAndUpgrade.MAIN_BUY:             // 본기 구매
            case BuyAndUpgrade.MAIN_BUY_MAX:
            case BuyAndUpgrade.CLASS_UP:             // 클래스 업 기체 구매
                Sprite_Name = "COM_BTN_PURPLE_LARGE";
                label = GaldeVioDataMgr.Get.FindUIText(eUIText.TextAtID150).Context; //"구매";
                break;

            // 서브 구매(퍼플)
            case BuyAndUpgrade.SUB_BUY:         // 서브기 구매
            case BuyAndUpgrade.SUB_UPGRADE_MAX:

                Sprite_Name = "COM_BTN_PURPLE_LARGE"; // 서브 구매랑 색상이 동일함.
                label = GaldeVioDataMgr.Get.FindUIText(eUIText.TextAtID125).Context; //"업그레이드";
                break;
        }
        // NONE matches no case, so the sprite name and label are both set empty.
        target.GetComponent<UISprite>().spriteName = Sprite_Name;
        EventTitle.text = label;
   }

    void OnEnable() {
        BackgroundChange();
    }
}
