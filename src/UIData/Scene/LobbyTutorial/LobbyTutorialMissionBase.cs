/*
 * Base class for lobby tutorial missions: LobbyTutorialMain calls the virtual Action, Update and
 * OnButtonEvent methods, and the helpers forward tooltip and end requests back to it.
 */
using UnityEngine;

public class LobbyTutorialMissionBase  {


  public LobbyTutorialMain main = null;

  public virtual void Action()
  {
    HideTooltip();
  }

  public virtual void Update()
  {
    
  }

  public virtual void OnButtonEvent()
  {

  }

  public void Init(LobbyTutorialMain parentObj)
  {
    main = parentObj;
  }
  
  protected void ShowTooptip(eUIText msgID, float showTime = 5f)
  {
    if(null != main)
    {
      main.ShowTooltip(msgID, showTime);
    }
  }
  
  protected void HideTooltip()
  {
    if(null != main)
    {
      main.HideTooltip();
    }
  }
 
  protected void MissionEnd()
  {
    if(null != main)
    {
      main.OnMissionEnd(this);
    }
  }
  
  

}

//--------------------------------------------------------------------

public class LobbyTutorialMission_End : LobbyTutorialMissionBase
{

  bool isTouched = false;


  public override void Action()
  {
    // base.Action hides any tooltip left by the previous mission.
    base.Action();

    isTouched = true;

  }

  public void OnResultMsgBox(bool bYes)
  {
	isTouched = true;
  }

  public override void Update()
  {
    // Action already sets isTouched, so this mission ends on its first Update; as the last one
    // registered, it makes the main clear the current mission.
    if (isTouched)
    {
      MissionEnd();
    }
  }
}
