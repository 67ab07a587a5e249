/*
 * Runs the lobby tutorial as an ordered list of missions. Start registers three missions, starts
 * the first, and routes the global tutorial button event to the current mission. Update ticks only
 * the current mission, and each mission calls OnMissionEnd to move on to the next one. After the
 * last mission this object is deactivated.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LobbyTutorialMain : MonoBehaviour {

	public TutorialShowTooltipScript tutorialTip = null;

  public GameObject trMsgBox;
  public GameObject trMsgBoxRoot;
  public GameObject trMsgBoxBack;
  public GameObject m_StartLevelButton;
  public GameObject m_ReturnHangarButton;

  private List<LobbyTutorialMissionBase> listMissionBase = new List<LobbyTutorialMissionBase>();
  private LobbyTutorialMissionBase missionObj = null;

  void Start () {

    AddMission(new LobbyTutorialMission_Start());
    AddMission(new LobbyTutorialMission_GameStart());
    AddMission(new LobbyTutorialMission_End());

    ChangeMission(listMissionBase[0]);

    // Plain assignment replaces any handler that Global.m_TutorialButtonEvent held before.
    Global.m_TutorialButtonEvent = OnButtonEvent;
	}

  void AddMission(LobbyTutorialMissionBase missionObj)
  {
    // Init has to run before a mission's tooltip and end helpers can reach this object; those
    // helpers do nothing while main is null.
    missionObj.Init(this);
    listMissionBase.Add(missionObj);
  }


	
	// Update is called once per frame
	void Update ()
  {
    if (null != missionObj)
    {
      missionObj.Update();
    }
  }

  public void ShowTooltip(eUIText msgID, float showTime = 5f)
  {
    if (null != this.tutorialTip)
    {
      QDataUIText pData = GaldeVioDataMgr.Get.FindUIText(msgID);
      if (null != pData)
      {
        this.tutorialTip.ShowTooltip(pData.Context, showTime);
      }
      else
      {
        // A missing text id still shows a placeholder tooltip rather than nothing.
        this.tutorialTip.ShowTooltip("not find tooptip data!", showTime);
      }
    }
  }

  public void HideTooltip()
  {
    if (null != this.tutorialTip)
    {
      this.tutorialTip.Hide();
    }
  }

  public void OnMissionEnd(LobbyTutorialMissionBase missionObj)
  {
    // A mission that is not in the list is logged and ignored, leaving the current mission
    // running.
    int index = listMissionBase.IndexOf(missionObj);

    if (-1 == index)
    {
      Debug.Log("tutorial mission find fail!");
      return;
    }

    index++;

    // Past the last mission the current mission is cleared, so Update stops ticking, and this
    // object is deactivated.
    if (listMissionBase.Count <= index)
    {
      ChangeMission(null);

      NGUITools.SetActive(this.gameObject,false);
      Debug.Log("misooin count index : " + index.ToString());
    }
    else
    {
		ChangeMission(listMissionBase[index]); 	
		Debug.Log("ChangeMission count index : " + index.ToString() );
    }

  }

  public void ChangeMission(LobbyTutorialMissionBase missionObj)
  {
    this.missionObj = missionObj;

    if (null != this.missionObj)
    {
      // Action runs at once on the new mission, before its first Update.
      this.missionObj.Action();
    }
  }

  //---------------------------------------------------------------------

  public void OnButtonEvent()
  {
    if(null != missionObj)
    {
      missionObj.OnButtonEvent();
    }
  }

  public void AllActive(bool isActive)
  {
    for (int i = 0; i < this.transform.childCount; i++)
    {
      Transform child = transform.GetChild(i);
      NGUITools.SetActive(child.gameObject, isActive);

    }
  }

}
