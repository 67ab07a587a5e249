/*
 * Flashes the current stage number for 1.5 seconds. Start hides the children and subscribes
 * ShowStageInfo to StreamModeEndEvent. ShowStageInfo, which can also be called directly or after a
 * delay, refreshes the HUD stage info, writes its stage into stageText, shows the children and
 * broadcasts StartAnimation before scheduling CloseStageInfo.
 */
using UnityEngine;

public class ShowStageStartHandler : MonoBehaviour
{
	public tk2dTextMesh stageText;
	
		// Use this for initialization
	void Start ()
	{
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;
		Global.Player.GameInfo.StreamModeEndEvent += ShowStageInfo;	// 스트림 모드(부스터)가 끝나면 다음 스테이지 시작
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void SetStageInfo()
	{
		GameObject InGameStageInfo_obj = Global.Util.GetChild_AtMainGame("StageInfoPanel");
		// Without the StageInfoPanel or its handler, the text keeps its old value, but the panel
		// still shows.
		if( null != InGameStageInfo_obj ) {
			HUDStageInfoHandler hud_stageinfo = InGameStageInfo_obj.GetComponent<HUDStageInfoHandler>();
			if( hud_stageinfo != null ) {
				hud_stageinfo.UpdateCurrentStageInfo();
				stageText.text = string.Format("{0}", 
					hud_stageinfo.GetCurrentStage()
				);
				stageText.Commit();
			}
		}
	}
	
	public void ShowStageInfoDelay(float delay)
	{
		Invoke("ShowStageInfo", delay);
	}
	
	public void ShowStageInfo()
	{
		SetStageInfo();
		
		gameObject.SetActiveRecursively(true);
		
		BroadcastMessage("StartAnimation", SendMessageOptions.DontRequireReceiver);
		Invoke("CloseStageInfo", 1.5f);
	}

	void CloseStageInfo()
	{
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;
	}
}
