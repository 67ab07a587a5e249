using UnityEngine;

public class PartsEquip_Ani : MonoBehaviour {

	public UILabel lblTitleDesc;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void BackgroundChange()
	{
		UIButton btn = gameObject.GetComponent<UIButton>();
		
		btn.isEnabled = true;
		
		lblTitleDesc.text = GaldeVioDataMgr.Get.FindUIText(eUIText.EUI_ApplyShotParts).Context;
	}

	/// <summary>
	/// This runs on every enable, so the button is re-enabled and the title text reloaded each time
	/// the object is shown.
	/// </summary>
	void OnEnable()
	{
		BackgroundChange();
	}
}
