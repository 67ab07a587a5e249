using UnityEngine;
using System.Collections.Generic; // Dictonary를 위하여
using System.Xml; // XML 파서를 위하여

public class BattleAlarm : MonoBehaviour
{
		
	// Use this for initialization
	void Start ()
	{
	}
}
