/*
 * Guides the player through the lobby start controls as a state machine driven by ChangeState.
 * Action marks the tutorial as playing, caches the start and hangar buttons from main, shows the
 * first message and checks the ranking tab. Each popup state sends a CommonMessageBox whose
 * callback moves to a button state, and a click in that state (OnButtonEvent) opens the next
 * popup. This repeats through the start, hangar and radar steps to eShortcut, where a click ends
 * the mission. Meanwhile Update keeps the start button's mode in step with the current lobby panel
 * every frame.
 */
using UnityEngine;

public class LobbyTutorialMission_GameStart : LobbyTutorialMissionBase
{
    /// <summary>
    /// eIntro is only the starting value; popup states move on through their message box callback,
    /// while button states wait for OnButtonEvent.
    /// </summary>
    public enum eState
    {
        eIntro, 
        eIntroPopup, 
        eStartButton, 
        eStartPopup, 
        eHangerButton, 
        eHangerPopup, 
        eRadarButton, 
        eRadarPopup, 
        eShortcut, 
        eEnd, 
        eMax 
    }

    Transform m_StartButtonTransform;
    Transform m_HanggarButtonTransform;

    eState m_eState = eState.eIntro;
    /// <summary>
    /// Passed as the second SendMsg argument for each message box below.
    /// </summary>
    float   m_fMessyageYPos = -525.0f;
    
    public override void Action()
    {
        base.Action();
        // Set at the start of the lobby tutorial; the plane upgrade mission clears it in
        // OnComplete.
        Global.Player.IsTutorialPlay = true;

        // Read from main before ChangeState, so ButtonActive in eIntroPopup has transforms to
        // toggle.
        m_StartButtonTransform  = main.m_StartLevelButton.transform;
        m_HanggarButtonTransform    = main.m_ReturnHangarButton.transform;

        ChangeState(eState.eIntroPopup);

        // Runs after the first popup has been sent.
        MoveRanking();
    }

    public override void Update()
    {
        // Re-read every frame, so the start button reference follows whatever main currently
        // holds.
        FindButton();

        EventStartAndReady eraButton = m_StartButtonTransform.GetComponent<EventStartAndReady>();

        if (eraButton != null)
        {
            // Maps the current lobby panel to the start button's mode; panel types not listed
            // leave the mode as it is.
            switch (Global.LobbyPanelType)
            {
                case TopMenuEvent.TopMenuPanelType.MODE_HANGER: 
                case TopMenuEvent.TopMenuPanelType.MODE_LEVEL: 
                case TopMenuEvent.TopMenuPanelType.SKILL: 
                    eraButton.SetBtnState(EventStartAndReady.BtnState.START);   break;

                case TopMenuEvent.TopMenuPanelType.MODE_STORE: 
                    eraButton.SetBtnState(EventStartAndReady.BtnState.SUPPLY); break;

                case TopMenuEvent.TopMenuPanelType.MODE_RANKING: 
                    eraButton.SetBtnState(EventStartAndReady.BtnState.READY);   break;
            }
        }
    }
    
    public void ChangeState(eState state)
    {
        m_eState = state;

        switch (state)
        {
            // Shows the start button and hides the hangar button before the first message.
            case eState.eIntroPopup     :   ButtonActive(true, false);
                                            CommonMessageBox.Instance.SendMsg(
                                                eMessage.MSG_LobbyTutorialHelp1, 
                                                m_fMessyageYPos,
                                                CommonMessageBox.MessageType.OK_MESSAGE_MODE,
                                                OnMSG_LobbyTutorialHelp1);
                break;

            case eState.eStartPopup     :   CommonMessageBox.Instance.SendMsg(
                                                eMessage.MSG_LobbyTutorialHelp2, 
                                                m_fMessyageYPos,
                                                CommonMessageBox.MessageType.OK_MESSAGE_MODE,
                                                OnMSG_LobbyTutorialHelp2);
                break;

            case eState.eHangerPopup    :   CommonMessageBox.Instance.SendMsg(
                                                eMessage.MSG_LobbyTutorialHelp3, 
                                                m_fMessyageYPos,
                                                CommonMessageBox.MessageType.OK_MESSAGE_MODE,
                                                OnMSG_LobbyTutorialHelp3);
                break;

            case eState.eRadarPopup     :   CommonMessageBox.Instance.SendMsg(
                                                eMessage.MSG_LobbyTutorialHelp12, 
                                                m_fMessyageYPos,
                                                CommonMessageBox.MessageType.OK_MESSAGE_MODE,
                                                OnMSG_LobbyTutorialHelp12);
                break;

            case eState.eEnd            :   MissionEnd();
                break;

            default                     :
                break;
        }
    }

    public override void OnButtonEvent()
    {
        // Clicks in popup states fall to default and are ignored.
        switch (m_eState)
        {
            case eState.eStartButton    :   ChangeState(eState.eStartPopup);
                break;

            case eState.eHangerButton   :   ChangeState(eState.eHangerPopup);
                break;

            // The radar popup is sent first, then the buttons swap: the start button is hidden and
            // the hangar button shown.
            case eState.eRadarButton    :   ChangeState(eState.eRadarPopup);
                ButtonActive(false, true);
                break;

            // A click in eShortcut reaches eEnd, which calls MissionEnd.
            case eState.eShortcut       :   ChangeState(eState.eEnd);
                break;

            default                     :
                break;
        }
    }

    void OnMSG_LobbyTutorialHelp1(bool isYes)
    {
        // Set when the first message is confirmed, before the start-button step.
        Global.Player.IsLobbyTutorial   = true;

        ChangeState(eState.eStartButton);
    }

    void OnMSG_LobbyTutorialHelp2(bool isYes)
    {
        ChangeState(eState.eHangerButton);
    }

    void OnMSG_LobbyTutorialHelp3(bool isYes)
    {
        ChangeState(eState.eRadarButton);
    }

    void OnMSG_LobbyTutorialHelp12(bool isYes)
    {
        // Each link of main, tutorialTip and SelectModeLevel is checked; the state still moves to
        // eShortcut if one is missing.
        if(null != main)
        {
            if(null != main.tutorialTip)
            {
                SelectModeLevel selectmode = main.tutorialTip.GetComponent<SelectModeLevel>();
                if(null != selectmode)
                {
                    selectmode.SetEasyModeStart();
                }
            }
        }

        ChangeState(eState.eShortcut);
    }

    void FindButton ()
    {
        m_StartButtonTransform  = main.m_StartLevelButton.transform;
        m_HanggarButtonTransform    = main.m_ReturnHangarButton.transform;
    }

    void MoveRanking()
    {
        // Same ranking-tab lookup as in the plane upgrade mission; any missing link leaves the
        // checkbox unchanged.
        GameObject objcetTopMenu = GameObject.FindWithTag("TopMenuPanel");
        if(null != objcetTopMenu)
        {
            Transform controlGrid = objcetTopMenu.transform.FindChild("ControlGrid");
            if(null != controlGrid)
            {
                Transform rankingObj = controlGrid.FindChild("00_Ranking");
                if (null != rankingObj)
                {
                    UICheckbox ranking = rankingObj.GetComponent<UICheckbox>();
                    if (null != ranking)
                    {
                        ranking.isStartChecked  = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The first flag toggles the start button and the second the hangar button; null transforms
    /// are skipped.
    /// </summary>
    void ButtonActive( bool isStartAndHangar, bool isNormalStart)
    {
        if (null != m_StartButtonTransform)
        {
            NGUITools.SetActive(m_StartButtonTransform.gameObject, isStartAndHangar);
        }

        if (null != m_HanggarButtonTransform)
        {
            NGUITools.SetActive(m_HanggarButtonTransform.gameObject, isNormalStart);
        }
    }
}
