/*
 * Forwards a click on its object to the assigned reward popup, calling AllActive(true) when a
 * PartyRewardPopup component is found there.
 */
using UnityEngine;

public class PartyResultPopupCheckReward : MonoBehaviour {

    public GameObject partyRewardPopup;

    void Start() { 
    
    }

    void Update()
    {
    
    }

    void OnClick()
    {
        if(partyRewardPopup != null)
        {
            PartyRewardPopup rewardPopup =partyRewardPopup.GetComponent<PartyRewardPopup>();

            if(rewardPopup!=null) rewardPopup.AllActive(true);
        }
    }

}
