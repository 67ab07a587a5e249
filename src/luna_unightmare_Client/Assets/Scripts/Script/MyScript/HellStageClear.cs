/*
 * Fills the hell-mode clear screen. Start sets fixed captions from the UI text table and then
 * calls Show, which writes the play time, total score and total core count from
 * Global.Player.GameInfo. Every label is optional and skipped when unassigned. Show also reformats
 * the stage-level caption with HellModeCurrentLevel, replacing the plain caption Start set.
 */
using UnityEngine;

public class HellStageClear : MonoBehaviour 
{	
	public UILabel labHellClearTitle;
	public UILabel labHellClearStageLevel;
	public UILabel labHellClearStage;
	public UILabel labHellClearScore;
	public UILabel labHellClearResultTitle;
	public UILabel labHellClearCoreCount;
	public UILabel labHellClearCoreCountTxt;
	public UILabel labHellClearResultScore;
	public UILabel labHellClearResultScoreTxt;
	// Use this for initialization
	void Start () 
	{
		if (labHellClearStageLevel != null)
			labHellClearStageLevel.text = GaldeVioDataMgr.Get.FindUIText(482).Context;

		if (labHellClearCoreCountTxt != null)
			labHellClearCoreCountTxt.text = GaldeVioDataMgr.Get.FindUIText(483).Context;

		if (labHellClearResultTitle != null)
			labHellClearResultTitle.text = GaldeVioDataMgr.Get.FindUIText(484).Context;

		if (labHellClearResultScoreTxt != null)
			labHellClearResultScoreTxt.text = GaldeVioDataMgr.Get.FindUIText(485).Context;

		if (labHellClearTitle != null)
			labHellClearTitle.text = GaldeVioDataMgr.Get.FindUIText(486).Context;

		Show ();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void Show ()
	{
		if (labHellClearScore != null)
			labHellClearScore.text = string.Format("{0:n0}", Global.Player.GameInfo.GameTime);

		
		if (labHellClearResultScore != null)
			labHellClearResultScore.text = string.Format("{0:n0}", Global.Player.GameInfo.CalculateTotalScore());

		if (labHellClearCoreCount != null)
			labHellClearCoreCount.text = string.Format("{0:n0}", Global.Player.GameInfo.CalculateTotalCore());

		if (labHellClearStage != null)
			labHellClearStage.text = GetTime(Global.Player.GameInfo.GameTime);
		
		if (labHellClearStageLevel != null)
			labHellClearStageLevel.text = string.Format(GaldeVioDataMgr.Get.FindUIText(482).Context, Global.Player.HellModeCurrentLevel);
	}

	/// <summary>
	/// Formats seconds as minutes:seconds. For example, 170 gives 2.83 minutes, which "N0" rounds
	/// to 3. Since 180 is more than 170, minutes drop to 2 and seconds become 50, giving "2:50".
	/// </summary>
	private	string	GetTime(float time)
	{
		float fMinute = time / 60;
		fMinute = float.Parse(fMinute.ToString("N0"));

		// 분이 60초 계산된 상태
		if (fMinute * 60 > time)
			--fMinute;

		float fSec = time - fMinute * 60;
		fSec = float.Parse(fSec.ToString("N0"));

		string strDisplay = "{0}:{1}";
		strDisplay = "{0}:{1}";
		strDisplay = string.Format(strDisplay, fMinute, fSec);
		return strDisplay;
	}
}
