using UnityEngine;

/// <summary>
/// Holds the image and description widgets for one reward entry; it has no behaviour of its own.
/// </summary>
public class MissionSystemRewardItemInfo : MonoBehaviour
{
	
	public UISprite m_Image;
	public UILabel m_Desc;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
