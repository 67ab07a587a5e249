/*
 * Shows one randomly chosen today-mission entry for two seconds, starting two seconds after Start.
 * Start hides the children, picks missionIndex from the size of the eTodayMission table and
 * schedules TodayMissionPop. TodayMissionPop shows the children, fills the labels through
 * SetLabelData and schedules CloseTodayMission, which hides the children again.
 */
using UnityEngine;
using LitJson;

public class TodayMissionPanelHandler : MonoBehaviour
{
	public UILabel titleLabel;
	public UILabel missionLabel;
	private int missionIndex;
	private SUBJECT_TYPE subjectType;
	private int subjectValue;
	private string subjectKey;

	// Use this for initialization
	void Start ()
	{
		subjectType = SUBJECT_TYPE.SUBJECT_NONE;
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;

		int max = 1;
		DataTableType dataTable = GaldeVioDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eTodayMission);
		if(dataTable != null)
		{
			max = dataTable.Count;
		}
		// Random.Range with ints excludes the upper bound, so a table of 5 rows gives 1 to 5; a
		// missing table leaves max at 1 and always picks 1.
		missionIndex = UnityEngine.Random.Range(1, max + 1);
		Invoke("TodayMissionPop", 2f);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	private void SetSubjectType(string subjecttype)
	{
		// Every listed name maps to SUBJECT_SCORE_LIMIT; any other string leaves subjectType
		// unchanged.
		switch (subjecttype)
		{
		case "Score":
			subjectType = SUBJECT_TYPE.SUBJECT_SCORE_LIMIT;
			break;
		case "EnemyKill":
			subjectType = SUBJECT_TYPE.SUBJECT_SCORE_LIMIT;
			break;
		case "BossKill":
			subjectType = SUBJECT_TYPE.SUBJECT_SCORE_LIMIT;
			break;
		case "MaxCombo":
			subjectType = SUBJECT_TYPE.SUBJECT_SCORE_LIMIT;
			break;
		case "GetCore":
			subjectType = SUBJECT_TYPE.SUBJECT_SCORE_LIMIT;
			break;
		case "UseBomb":
			subjectType = SUBJECT_TYPE.SUBJECT_SCORE_LIMIT;
			break;
		}
	}

	public void TodayMissionPop()
	{
		gameObject.SetActiveRecursively(true);
		SetLabelData();
		Invoke("CloseTodayMission", 2f);
	}

	void CloseTodayMission()
	{
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;
	}

	private void SetLabelData()
	{
		Color cityColor = new Color32(255, 130, 110, 255);
		titleLabel.color = cityColor;
		
		QDataTodayMission mission = GaldeVioDataMgr.Get.FindTodayMission(missionIndex);
		missionLabel.text = string.Format(mission.Script);

		cityColor = new Color32(255, 205, 35, 255);
		missionLabel.color = cityColor;
	}
}
