using UnityEngine;

public class CloseEventHandle : MonoBehaviour {

	public GameObject m_HideObject;
    // Use this for initialization
	void Start () 
    {
	
	}

    // Update is called once per frame
	void Update () 
    {
	
	}

    /// <summary>
    /// On click, deactivates the assigned object and all of its children.
    /// </summary>
    void OnClick()
    {
		m_HideObject.SetActiveRecursively(false);
    }
}
