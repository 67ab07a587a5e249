using UnityEngine;

/// <summary>
/// Test loop for the wait UI. It shows for 3 s and hides for 3 s, starting 3 s after Start. Invoke
/// looks the methods up by name, so renaming them breaks the cycle.
/// </summary>
public class WaitNetworkTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Invoke("ShowUI", 3.0f);
	}

    void ShowUI()
    {
        WaitNetworkMgr.Ins.Show("test", false);
        Invoke("HideUI", 3.0f);
    }

    void HideUI()
    {
        WaitNetworkMgr.Ins.Hide("test");
        Invoke("ShowUI", 3.0f);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
