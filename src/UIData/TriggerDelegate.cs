/*
 * Forwards trigger enter, trigger stay and bullet-clear events from this collider to the delegator
 * object through SendMessage, using method names set in the inspector.
 */
using UnityEngine;

public class TriggerDelegate : MonoBehaviour {
	
  public GameObject delegator;
  public string onTriggerEnterMethod;
  public string onTriggerStayMethod;

  void OnTriggerEnter(Collider other) 
  {
    // Nothing is forwarded while the delegator is missing or inactive.
    if (null == delegator || false == delegator.active)
    {
      return;
    }

    // An empty method name turns off forwarding for that event.
    if (0 < onTriggerEnterMethod.Length)
    {
      delegator.SendMessage(onTriggerEnterMethod, other);
    }
  }

  void OnTriggerStay(Collider other) 
  {
    if (null == delegator || false == delegator.active)
    {
      return;
    }

    if (0 < onTriggerStayMethod.Length)
    {
      delegator.SendMessage(onTriggerStayMethod, other);
    }
  }

  void OnClearBullet()
  {
    if (null == delegator || false == delegator.active)
    {
      return;
    }
  
    delegator.SendMessage("OnClearBullet");
  }
}
