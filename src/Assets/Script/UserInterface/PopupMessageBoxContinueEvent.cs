using UnityEngine;

public class PopupMessageBoxContinueEvent : MonoBehaviour {
	public string m_PopupName;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnClick() {
		if( m_PopupName != null ) {
			UnityEngine.GameObject popup = Global.Util.GetChild_AtLobby( m_PopupName );
			if( null != popup ) {
				NGUITools.SetActive( popup, true );
			}
		}
		// The parent is hidden on every click, even when no popup name is set or the named popup
		// is not found.
		NGUITools.SetActive( transform.parent.gameObject, false );
	}
}
