/*
 * Builds a scrollable list of reward entries from a mission confirmation response. For each of
 * core, crystal and ticket count where the response value exceeds the player's current amount,
 * Init instantiates a reward item prefab under the grid, sets its icon and formatted gain text,
 * and then refreshes the layout. Unlike the single-line reward view, every positive gain gets its
 * own entry, while equal or lower values produce nothing.
 */
using UnityEngine;

public class MissionSystemRewardType2 : MonoBehaviour 
{
    public UIPanel panel;
    public UIDraggablePanel draggablePanel;
    public UIGrid grid;

    private void Start () 
    {
	
	}
	
	private void Update () 
    {
	
	}

    private void UpdateGrid()
    {
        // The panel is refreshed, then the drag position reset, then the grid repositioned, so the
        // new children are laid out and the list starts from its first entry.
        panel.Refresh();
        draggablePanel.ResetPosition();
        grid.Reposition();
    }

    public void Init(RES_MISSIONCONFIRM data)
    {
        // Example: response Core 120 and player Core 100 give 20, so a gold entry showing 20 is
        // added; zero or a negative difference adds nothing.
        int core = data.Core - Global.Player.Core;
        if (0 < core)
        {
            // Assumes the text entry exists, since its Context is read without a check.
            QDataUIText dataUIText = GaldeVioDataMgr.Get.FindUIText(eUIText.UI_TEXT_InformationText1);
            AddItem("SHOP_POP_ICO_GOLD4", string.Format(dataUIText.Context, data.Core - Global.Player.Core));
        }
        int crystal = data.Crystal - Global.Player.Crystal;
        if (0 < crystal)
        {
            QDataUIText dataUIText = GaldeVioDataMgr.Get.FindUIText(eUIText.UI_TEXT_InformationText2);
            AddItem("NON_EFFECT_CRYSTAL", string.Format(dataUIText.Context, data.Crystal - Global.Player.Crystal));
        }
        int star = data.Star - Global.Player.GameTicket.TickCount;
        if (0 < star)
        {
            QDataUIText dataUIText = GaldeVioDataMgr.Get.FindUIText(eUIText.UI_TEXT_InformationText3);
            AddItem("SHOP_POP_ICO_STAR2", string.Format(dataUIText.Context, data.Star - Global.Player.GameTicket.TickCount));
        }
        // Earlier items are not removed, so a second Init call appends more entries to the grid.
        UpdateGrid();
    }

    private void AddItem(string spriteName, string context)
    {
        string path = "Prefabs/UI/MissionSystem/MissionRewardItem";
        GameObject gameObject = Instantiate(Resources.Load(path, typeof(GameObject))) as GameObject;
        if (null == gameObject)
            return;
        gameObject.transform.parent = grid.transform;
        // The local transform is reset after parenting so the item takes the grid's space at unit
        // scale, slightly in front at z -1; Reposition later sets its place in the grid.
        gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
        gameObject.transform.localRotation = Quaternion.identity;
        gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        // Without this component the instantiated item stays in the grid but keeps the prefab's
        // own image and text.
        MissionSystemRewardItemInfo info = gameObject.GetComponent<MissionSystemRewardItemInfo>();
        if(null == info)
            return;
        info.m_Image.spriteName = spriteName;
        info.m_Desc.text = context;
    }

    /// <summary>
    /// Returns text only for the first differing count in core, crystal, ticket order, and an empty
    /// string when all are equal or the text entry is missing.
    /// </summary>
    private string GetContext(RES_MISSIONCONFIRM data)
    {
        if (Global.Player.Core != data.Core)
        {
            QDataUIText dataUIText = GaldeVioDataMgr.Get.FindUIText(eUIText.UI_TEXT_InformationText1);
            if (dataUIText == null)
                return string.Empty;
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
}
