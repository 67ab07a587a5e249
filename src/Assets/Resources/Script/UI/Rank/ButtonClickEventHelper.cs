/*
 * Forwards each click to the parent as an OnEventClick message carrying this object, unless
 * SetEnable(false) has switched forwarding off.
 */
using UnityEngine;

public class ButtonClickEventHelper : MonoBehaviour {
	
    private bool _enable = true;
    void SetEnable(bool isEnable)
    {
        _enable = isEnable;
    }

    void OnClick () 
    {
        if(_enable)
        {
            transform.parent.SendMessage("OnEventClick", gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }
}
