/*
 * Keeps the device screen from sleeping while the app runs.
 */
using UnityEngine;

public class SystemSetting : MonoBehaviour {		
	
	// Use this for initialization
	//************************
	void Awake () {

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
