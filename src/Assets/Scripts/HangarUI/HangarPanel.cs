using UnityEngine;


public class HangarPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Entering this tab always takes both upgrade panels out of preview mode.
    /// </summary>
    private void OnTabActive() {
        HangarUIManager.Get._PlaneType = HangarUIManager.Get._PlaneType;
        HangarUIManager.Get._ObjSubUpgradePanel.GetComponent<SubPartsUpgradePanel>().IsPreview = false;
        HangarUIManager.Get._ObjMainUpgradePanel.GetComponent<PartsUpgradePanel>().IsPreview = false;
    }
}
