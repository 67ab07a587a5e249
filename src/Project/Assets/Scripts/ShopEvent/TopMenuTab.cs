using UnityEngine;

public class TopMenuTab : MonoBehaviour {

	/// <summary>
	/// TopMenuEvent.OnActivate reads this to map the checked tab to its panel.
	/// </summary>
	public TopMenuEvent.TopMenuPanelType tabType;
	// Use this for initialization
	void Start ()
	{
	
	}
	
}
