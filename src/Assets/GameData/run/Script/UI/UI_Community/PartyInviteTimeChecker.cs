/*
 * Every frame, enables the invite's button while the message's end time is now or later and
 * disables it once that time has passed. A message whose EndDate is null leaves the button as it
 * is.
 */
using UnityEngine;

public class PartyInviteTimeChecker : MonoBehaviour {

    CommunityEventHandler   eventHandler;
    private UIButton        button;

	void Start () {
	}

    private void Init()
    {
        eventHandler = gameObject.GetComponent<CommunityEventHandler>();
        button = gameObject.GetComponentInChildren<UIButton>();
    }

    void Update()
    {
        // The components are looked up lazily, and Update does nothing while no
        // CommunityEventHandler is found on this object.
        if (null == eventHandler)
        {
            Init();
        }

        if (null == eventHandler)
        {
            return;
        }


        if (eventHandler.msgData.EndDate != null)
        {            
            if (eventHandler.msgData.EndDateTime < System.DateTime.Now)
            {
                button.isEnabled = false;
            }

            if (eventHandler.msgData.EndDateTime >= System.DateTime.Now)
            {
                button.isEnabled = true;
            }
        }

    }
}
