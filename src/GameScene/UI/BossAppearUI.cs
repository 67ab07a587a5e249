/*
 * Fills in a boss banner and slides it in and back out. Init writes the stage text and the boss
 * name with a level string, tweens the object 500 units left over one second, and schedules
 * DisAppearBossInfo three seconds later to tween it 500 units right, back where it began.
 */
using UnityEngine;
using System.Collections;

public class BossAppearUI : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void Init(string Stage, string bossName, int bossLevel)
	{
		GameObject StageLabelUI = Global.Util.GetChild(gameObject, "StageLabel");
		if(null != StageLabelUI)
		{
			UILabel StageLabel = StageLabelUI.GetComponent<UILabel>();
			if(null != StageLabel)
			{
				StageLabel.text = Stage;
			}
		}
		
		GameObject BossLabelUI = Global.Util.GetChild(gameObject, "BossLabel");
		if(null != BossLabelUI)
		{
			UILabel BossLabel = BossLabelUI.GetComponent<UILabel>();
			if(null != BossLabel)
			{
				// The level goes in as the first format argument of the template's Context text.
				QDataUIText ui_text = GaldeVioDataMgr.Get.FindUIText(eUIText.BossLevelfmt);
				string strLevel = string.Format(ui_text.Context, bossLevel.ToString());
				
				BossLabel.text = bossName + " " + strLevel;
			}
		}
		
		Vector3 destPos = gameObject.transform.localPosition + new Vector3(-500.0f, 0, 0);
		Hashtable moveParams = new Hashtable();
		moveParams["time"] = 1.0f;		
		moveParams["position"] = destPos;
		moveParams["islocal"] = true;

		iTween.MoveTo(gameObject,  moveParams);
		
		
		Invoke("DisAppearBossInfo", 3.0f);
	}
	
	void DisAppearBossInfo()
	{
		// The offset is taken from the position when this runs, after the one-second slide-in has
		// ended.
		Vector3 destPos = gameObject.transform.localPosition + new Vector3(500.0f, 0, 0);
		Hashtable moveParams = new Hashtable();
		moveParams["time"] = 1.0f;		
		moveParams["position"] = destPos;
		moveParams["islocal"] = true;
		
		iTween.MoveTo(gameObject,  moveParams);
	}
}
