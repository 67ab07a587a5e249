using UnityEngine;

/// <summary>
/// Only holds the Boom reference; Start and Update do nothing.
/// </summary>
public class BoomTexture : MonoBehaviour {
	
	public GameObject Boom;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
}
