/*
 * A hangar button whose sprite switches between change and remodel through eUdateState, and whose
 * UIButton is enabled or disabled through IsUpdate. A click closes both the main and the sub
 * upgrade panels. IsRestore only stores a flag in this class.
 */
using UnityEngine;

public class Event_ClassUpgrade : MonoBehaviour {
    public enum ButtonType { 
        Button_Change,
        Froup_Remodel,
    }

    private ButtonType      s_eButtonType;
    public ButtonType eUdateState {
        get { return s_eButtonType; }
        set { 
            s_eButtonType = value;
            // The sprite sits on the button's defaultSprite object, so that object must exist
            // before this setter runs.
            UISprite target = gameObject.GetComponent<UIButton>().defaultSprite.GetComponent<UISprite>();
            switch(s_eButtonType) {
                case ButtonType.Button_Change:
                    target.spriteName = "FIT_BTN_CHANGE";
                    break;

                case ButtonType.Froup_Remodel:
                    target.spriteName = "FIT_BTN_REMODEL";
                    break;
            }
        }
    }

    private bool    s_IsUpdate = true;
    public bool IsUpdate {
        get {return s_IsUpdate;}
        set {
            s_IsUpdate = value;
            UIButton target = gameObject.GetComponent<UIButton>();
            target.enabled = value;
        }
    }

    private bool s_restore = false;
    public bool IsRestore {
        get { return s_restore; }
        set { s_restore = value; }
    }

	// Use this for initialization
	void Start () {
        // Running the setter again pushes the stored flag, true by default, into UIButton.enabled
        // once the component starts.
        IsUpdate = s_IsUpdate;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    // 팝업이 Active되면 다른 쪽의 팝업을 구연히 끔.
    void OnClick() {
        HangarUIManager.Get.MainUpgradePanelOnOff(false);
        HangarUIManager.Get.SubUpgradePanelOnOff(false);
    }
}
