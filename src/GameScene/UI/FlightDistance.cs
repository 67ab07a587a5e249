/*
 * Writes the floored global flight distance to the text mesh only on frames where it changed; the
 * -1 start makes the first frame write for any real distance.
 */
using UnityEngine;

public class FlightDistance : MonoBehaviour {
	
	tk2dTextMesh mFlightDistanceLabel;
	
	private float mOldFlyDistance = -1;
	
	// Use this for initialization
	void Start () {
		mFlightDistanceLabel = GetComponent<tk2dTextMesh>();
		
		mOldFlyDistance = -1;
	}
	
	// Update is called once per frame
	void Update () {
		if(mOldFlyDistance == Global.FlyDistance)
			return;
		
		mFlightDistanceLabel.text = string.Format("{0}", Mathf.Floor(Global.FlyDistance));
		mFlightDistanceLabel.Commit();

		mOldFlyDistance = Global.FlyDistance;
	}
}
