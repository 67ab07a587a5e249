/*
 * Copies Global.Player.Core, passed through Global.Util.AddComaString, into the UILabel on the
 * child named "label" at Start and on every enable; a missing child, label or player leaves the
 * text as it was.
 */
using UnityEngine;

public class StoreCoreView : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		UpdateCore();
	}

	void OnEnable()
	{
		UpdateCore();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void UpdateCore()
	{
		GameObject core_label_obj = Global.Util.GetChild(this.gameObject, "label");
		
		if( null == core_label_obj )
			return;
			
		UILabel label = core_label_obj.GetComponent<UILabel>();
		
		if( null == label )
			return;

		if( null != Global.Player ) {
			label.text = Global.Util.AddComaString( Global.Player.Core );
		}
	}
}
