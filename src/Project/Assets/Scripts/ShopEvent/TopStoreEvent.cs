using UnityEngine;

public class TopStoreEvent : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		// Requires a UICheckbox on this same object.
		UICheckbox checkbox = this.gameObject.GetComponent<UICheckbox>();
		checkbox.onStateChange += new UICheckbox.OnStateChange(OnStateChange);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// The blinking plays only while the tab is not active.
	/// </summary>
	void OnStateChange(bool isActive)
	{
		AlphaTween alphaTween = this.gameObject.GetComponentInChildren<AlphaTween>();
		if(alphaTween)
		{
			alphaTween.SetPlay(!isActive);
		}
	}
}
