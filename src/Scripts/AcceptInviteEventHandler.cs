/*
 * Forwards a click on this object to the scene object named InvitePanelPrefab, which is looked up
 * once at Start, and passes this game object as the message argument. If no such object was found,
 * the click does nothing.
 */
using UnityEngine;
using System.Collections.Generic; // Dictonary를 위하여
using System.Xml; // XML 파서를 위하여

public class AcceptInviteEventHandler : MonoBehaviour
{

	public FriendData friendData = new FriendData();
	private GameObject m_InvitePanelPrefab;
	// Use this for initialization
	void Start ()
	{
		m_InvitePanelPrefab = GameObject.Find("InvitePanelPrefab");
	}
	
	void Update ()
	{
		
	}

	void OnClick ()
	{
		if (null != m_InvitePanelPrefab)
			m_InvitePanelPrefab.SendMessage("OnInvitelickEvent", gameObject);
	}
}
