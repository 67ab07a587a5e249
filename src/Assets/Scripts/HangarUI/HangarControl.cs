using UnityEngine;

public class HangarControl : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Toggles this object and every descendant, not only the root.
    /// </summary>
    public void AllActive(bool bActive) {
        gameObject.SetActiveRecursively(bActive);       
    }
}
