/*
 * Drives a waiting indicator. Each frame it spins a child sprite, and once a countdown runs out it
 * shows a network message taken from the UI text table. Awake finds the spinner, the message
 * label, the package label and the package background among the children by object name, then
 * fills in their text. The showTitle setter swaps the message label for the package label and
 * background. While showTitle is true, Update still spins the sprite but skips the countdown.
 * ResetTime restarts the countdown, which delays the message again.
 */
using UnityEngine;

public class WaitNetworkScript : MonoBehaviour
{

    UISprite loopSprite;
    UILabel ctx_message;
    string systemMessage;

    /// <summary>
    /// The setter uses ctx_message, packageLabel and packageSprite, so Awake must have found all
    /// three children; a missing child makes this throw.
    /// </summary>
    public bool showTitle
    {
        set
        {
            showVal = value;
            if (showVal)
            {
                NGUITools.SetActive(ctx_message.gameObject, false);
                NGUITools.SetActive(packageLabel.gameObject, true);
                NGUITools.SetActive(packageSprite.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(ctx_message.gameObject, true);
                NGUITools.SetActive(packageLabel.gameObject, false);
                NGUITools.SetActive(packageSprite.gameObject, false);
            }
        }
        get
        {
            return showVal;
        }
    }

    UILabel packageLabel;
    UISprite packageSprite;

    bool showVal = false;


    /// <summary>
    /// Degrees per second for the spinner, so one full turn per second; at 60 fps each frame turns
    /// it about 6 degrees.
    /// </summary>
    float maxRotateTime = 360.0f;
    public void ResetTime()
    {
        rotationTime = 5.0f;
    }
    /// <summary>
    /// Seconds left before the message appears. Only IsWaitTime counts it down.
    /// </summary>
    float rotationTime = 5.0f;
    void Awake()
    {
                
        UISprite[] list_sp = this.GetComponentsInChildren<UISprite>();
        foreach (UISprite sp in list_sp)
        {
            if (sp.name == "SpriteLoop")
            {
                loopSprite = sp;
                break;
            }
        }

        UILabel[] list_label = this.GetComponentsInChildren<UILabel>();
        foreach (UILabel label in list_label)
        {
            if (label.name == "Context")
            {
                ctx_message = label;
            }
            else if(label.name == "PackageItemLabel")
            {
                packageLabel = label;
            }
        }

        UISlicedSprite[] list_ssp = this.GetComponentsInChildren<UISlicedSprite>();
        foreach(UISlicedSprite tSp in list_ssp)
        {
            if(tSp.name == "PackageItemBG")
            {
                packageSprite = tSp;
                break;
            }
        }

        // If the table has no such entry, systemMessage stays null and the label shows nothing.
        QDataUIText table = GaldeVioDataMgr.Get.FindUIText(eUIText.INFO_NETWORK_MSG);
        if (null != table)
        {
            systemMessage = table.Context;
        }

        table = GaldeVioDataMgr.Get.FindUIText(eUIText.MENU_WAKEUP_PACKAGE);
        if (null != table)
        {
            if (null != packageLabel)
            {
                packageLabel.text = table.Context;
            }
        }
    }
	
	void Start () {
        
	}

	void Update () {
        if (null == loopSprite)
            return;

        Transform tr_loop = loopSprite.gameObject.transform;
        tr_loop.Rotate(0.0f, 0.0f, -maxRotateTime * Time.deltaTime);

        if (showTitle)
        {
            return;
        }
        

        if (IsWaitTime())
        {
            ctx_message.text = systemMessage;
        }
        else
        {
            ctx_message.text = string.Empty;
        }
	}

    /// <summary>
    /// Subtracts the frame time while rotationTime is above zero and returns true only once it is
    /// at or below zero. The call that crosses zero still returns false. For example, 5.0 s at 0.02
    /// s per frame stays false for about 250 frames.
    /// </summary>
    bool IsWaitTime()
    {
        float elapsedTime = Time.deltaTime;
        bool bRes = false;
        if (rotationTime > 0.0f)
        {
            rotationTime -= elapsedTime;
        }
        else
        {
            bRes = true;
        }
        return bRes;
    }
}
