/*
 * Copies the assigned text asset into this object's UILabel at start.
 */
using UnityEngine;

public class TermsAndConditionsLabel : MonoBehaviour {

	public TextAsset termsText;
	
	// Use this for initialization
	void Start () {
		if(null != termsText)
		{
			this.gameObject.GetComponent<UILabel>().text = termsText.text;
		}
	}
}
