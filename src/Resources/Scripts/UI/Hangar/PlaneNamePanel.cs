/*
 * Fills the four labels at once; skillScript defaults to an empty string, so callers that pass no
 * skill text clear that label.
 */
using UnityEngine;

public class PlaneNamePanel : MonoBehaviour 
{
	public UILabel _PlaneName;
	public UILabel _PlaneClassName;
	public UILabel _PlaneScript;
	public UILabel _SkillScript;

	void Start () 
	{
	
	}

	public void SetName(string name, string script, string planeClass, string skillScript = "")
	{
		_PlaneName.text = name;
		_PlaneClassName.text = planeClass;
		_PlaneScript.text = script;
		_SkillScript.text = skillScript;
	}
					
}
