/*
 * On click, hides the direct children of the PartyRewardPopup on m_objRoot, doing nothing if
 * either is missing.
 */
using UnityEngine;

public class PartyRewardPopupCloseButton : MonoBehaviour {
	public UnityEngine.GameObject m_objRoot;
	
	void Start () {
		
	}
	
	void Update () {
		
	}	
	
	void OnClick() {
		if( null != m_objRoot ) {
			PartyRewardPopup popup = m_objRoot.GetComponent<PartyRewardPopup>() as PartyRewardPopup;
			if( null != popup ) {
				popup.AllActive( false );
			}
		}
	}
}
