using UnityEngine;


public class HangarPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void OnTabActive() {
        HangarUIManager.Instance.UI_MODE = HangarUIManager.Instance.UI_MODE;
        HangarUIManager.Instance.upgradeSubPanel.GetComponent<SubPartsUpgradePanel>().DisableContent = false;
        HangarUIManager.Instance.mainPanel.GetComponent<PartsUpgradePanel>().DisableContent = false;
    }
}
