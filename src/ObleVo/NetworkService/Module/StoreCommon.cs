/*
 * Start checks the IAP manager's init flag, with no effect either way.
 */
using UnityEngine;

public class PurchaseEventListener  : MonoBehaviour
{
	string m_event = null;
	bool m_clickable;


	// Use this for initialization
	void Start ()
	{
		if ( Global.m_iapManager.m_bInit == true )
		{
		}
	}
}
