/*
 * Shows a message in the LabelMsg child label and activates the whole object. A message that is
 * entirely a number is treated as a system message id and replaced by that row's text with the
 * number appended.
 */
using UnityEngine;

using System;

public class SysMessage : MonoBehaviour {

    private UILabel label = null;

    // Use this for initialization
    void Awake()
    {
        if (label == null)
        {
            Transform target = this.gameObject.transform.FindChild("LabelMsg");

            if (target != null)
                label = target.GetComponent<UILabel>();

        }
    }

    // Use this for initialization
	void Start () 
    {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ErrorMassage( string message )
    {
        int num = 0;
        // E.g. "1024" with a matching row shows "<row text> [1024]"; non-numeric text, or an id
        // with no row, is shown as given.
        if( Int32.TryParse(message, out num ))
        {
          QDataSysMessage msg = GaldeVioDataMgr.Get.FindSysMessage(num);
          if (msg != null)
          {
             message = msg.Context + " [" +num.ToString() +"]";
          }
        }
        // Looked up again here because Awake does not run on an inactive object, so ErrorMassage
        // can be called before the label is cached.
        if (label == null)
        {
            Transform target = this.gameObject.transform.FindChild("LabelMsg");

            if (target != null)
                label = target.GetComponent<UILabel>();

        }
        // If the label cannot be found, nothing is shown and the object stays as it was.
        if (label != null)
        {
            label.text = message;
            this.gameObject.SetActiveRecursively(true);
        }
    }
}
