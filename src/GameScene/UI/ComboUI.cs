/*
 * Each frame writes the current combo, formatted by AddComaString, to the label; below one combo
 * the label is emptied and the panel disabled.
 */
using UnityEngine;

public class ComboUI : MonoBehaviour {
	
	tk2dTextMesh mComboLabel;
	UIPanel mUIPanel;
	
	// Use this for initialization
	void Start () {
		mComboLabel = transform.FindChild("ComboNumber").GetComponent<tk2dTextMesh>();
		mUIPanel = GetComponent<UIPanel>();
	}
	
	// Update is called once per frame
	void Update () {	
		int combo = Global.Player.GameInfo.CurrentCombo;
				
		if( combo < 1 )
		{
			mComboLabel.text = string.Empty;
			// Commit makes the tk2d text mesh rebuild with the new text.
			mComboLabel.Commit();
			
			mUIPanel.enabled = false;
			return;
		}
		
		mUIPanel.enabled = true;
		
		mComboLabel.text = Global.Util.AddComaString(Global.Player.GameInfo.CurrentCombo).ToString();
		mComboLabel.Commit();
	}
}
