/*
 * Sets a parts-slot button's icon from the player's current main ship: the disabled icon past the
 * ship's slot count, the empty icon past the installed parts, and otherwise the part's own icon or
 * a low-version marker.
 */
using UnityEngine;
using System.Collections;

public class InstalledPartsButton : MonoBehaviour {
	public int _Index;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

    void BackgroundChange() {
		UIButton btn = gameObject.GetComponent<UIButton>();
		btn.isEnabled = true;
		GameObject icon = btn.mChild;
		int parts_slot_num = Global.Player.mainShipInfo.FindPlaneAbilityData.MaxParts;
		ArrayList   PartsInstalled = Global.Player.mainShipInfo.arSetParts;

		// _Index is zero-based: with MaxParts 2, index 2 gives 2 < 3 and shows the disabled icon.
		if (parts_slot_num < _Index + 1) {
			icon.GetComponent<UISprite>().spriteName = "PARTS_SLOT_DISABLE";

		} else if (PartsInstalled.Count < _Index + 1) {
			icon.GetComponent<UISprite>().spriteName = "PARTS_SLOT_EMPTY";

		} else {
			PartsAbilityInfo parts = (PartsAbilityInfo)PartsInstalled[_Index];
			if (parts.Unsupported) {
				icon.GetComponent<UISprite>().spriteName = "PARTS_SLOT_LOWVERSION";
			} else {
				icon.GetComponent<UISprite>().spriteName = parts.partsData.IconResource;
			}
		}
		
		icon.transform.localScale = new Vector3(69, 69, 1);
    }

    /// <summary>
    /// Redraws on each enable as well as when HangarUIManager sends BackgroundChange.
    /// </summary>
    void OnEnable( )
    {
		BackgroundChange();
    }
}
