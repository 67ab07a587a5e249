/*
 * Fills the next hell-stage panel on Start with captions from the UI text table, the next level
 * number, and the PlayerCore_Rate for level HellModeCurrentLevel + 1. If no leveling row exists
 * for that level, the whole panel is deactivated.
 */
using UnityEngine;

public class HellNextStagePanel : MonoBehaviour 
{	
	public UILabel lblNext;
	public UILabel lblLevelRate;
	public UILabel lblPriceTxtRate;
	public UILabel lblPriceLevel;
	public UILabel lblLevelRateTxt;

	// Use this for initialization
	void Start () 
	{
		lblPriceLevel.text = string.Format(GaldeVioDataMgr.Get.FindUIText(487).Context, Global.Player.HellModeCurrentLevel + 1);
		lblLevelRateTxt.text = GaldeVioDataMgr.Get.FindUIText(475).Context;
		lblPriceTxtRate.text = GaldeVioDataMgr.Get.FindUIText(474).Context;
		lblNext.text = GaldeVioDataMgr.Get.FindUIText(347).Context;

		QDataStageLeveling data = GaldeVioDataMgr.Get.FindHellStageLeveling(Global.Player.HellModeCurrentLevel + 1);
		if (data == null)
		{
			gameObject.SetActiveRecursively(false);
			return;
		}

		// A rate of 15, for example, is shown as "15%".
		lblLevelRate.text = string.Format("{0}%", data.PlayerCore_Rate);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
