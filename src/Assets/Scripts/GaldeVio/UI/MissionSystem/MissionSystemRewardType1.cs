/*
 * Shows one reward line for a mission confirmation response by comparing the player's current
 * core, crystal and ticket counts with the values in the response. Awake looks up the child label
 * named "Context" and the child sprite named "Ico", replacing any assigned reference when a match
 * is found. Init then uses the first count that differs, checked in that order, to pick the icon
 * and build the text.
 */
using UnityEngine;

public class MissionSystemRewardType1 : MonoBehaviour 
{
    public UISprite icoSprite;
    public UILabel contextLabel;

    private void Awake()
    {
        // If several children share a name, the last one found is kept; if none matches, the field
        // keeps whatever was assigned in the inspector.
        UILabel[] array = GetComponentsInChildren<UILabel>();
        foreach(UILabel label in array)
        {
            switch(label.name)
            {
            case "Context":
                contextLabel = label;
                break;
            }
        }
        UISprite[] array1 = GetComponentsInChildren<UISprite>();
        foreach(UISprite sprite in array1)
        {
            switch(sprite.name)
            {
            case "Ico":
                icoSprite = sprite;
                break;
            }
        }
    }

	private void Start () 
    {
	
	}
	
	private void Update () 
    {
	
	}

    /// <summary>
    /// Only the first differing count matters, so a change in crystals is ignored whenever core
    /// also changed; all counts equal gives an empty sprite name.
    /// </summary>
    private string GetSprite(RES_MISSIONCONFIRM data)
    {
        if (Global.Player.Core != data.Core)
            return "SHOP_POP_ICO_GOLD4";
        if (Global.Player.Crystal != data.Crystal)
            return "NON_EFFECT_CRYSTAL";
        if (Global.Player.GameTicket.TickCount != data.Star)
            return "SHOP_POP_ICO_STAR2";
        return string.Empty;
    }

    private string GetContext(RES_MISSIONCONFIRM data)
    {
        if (Global.Player.Core != data.Core)
        {
            QDataUIText dataUIText = GaldeVioDataMgr.Get.FindUIText(eUIText.UI_TEXT_InformationText1);
            // A missing text entry gives an empty string rather than a thrown exception.
            if (dataUIText == null)
                return string.Empty;
            // Example: response Core 150 and player Core 100 give 50 in the text; since only
            // inequality is tested, a lower response value yields a negative number.
            return string.Format(dataUIText.Context, data.Core - Global.Player.Core);
        }
        if (Global.Player.Crystal != data.Crystal)
        {
            QDataUIText dataUIText = GaldeVioDataMgr.Get.FindUIText(eUIText.UI_TEXT_InformationText2);
            if (dataUIText == null)
                return string.Empty;
            return string.Format(dataUIText.Context, data.Crystal - Global.Player.Crystal);
        }
        if (Global.Player.GameTicket.TickCount != data.Star)
        {
            QDataUIText dataUIText = GaldeVioDataMgr.Get.FindUIText(eUIText.UI_TEXT_InformationText3);
            if (dataUIText == null)
                return string.Empty;
            return string.Format(dataUIText.Context, data.Star - Global.Player.GameTicket.TickCount);
        }
        return string.Empty;
    }

    public void Init(RES_MISSIONCONFIRM data)
    {
        // Each widget is updated only if its reference is set, so a widget that was never found is
        // simply left alone.
        if (null != icoSprite)
            icoSprite.spriteName = GetSprite(data);
        if (null != contextLabel)
            contextLabel.text = GetContext(data);
    }
}
