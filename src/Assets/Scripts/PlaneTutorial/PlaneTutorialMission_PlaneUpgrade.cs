/*
 * Walks the player through upgrading a plane as a linear state machine driven by ChangeState.
 * Action caches five named child buttons of the tutorial object and enters BeginPopup. From there
 * each state either sends a CommonMessageBox whose OK callback shows the next button and moves on,
 * or waits for OnButtonEvent (relayed from PlaneTutorialMain) to hide the buttons and open the
 * next popup. UpgradeWeaponBtn1 is the one state left by polling: Update waits until the weapon
 * reaches max upgrade. The last popup's callback returns from the hangar, clears the tutorial
 * flag, checks the ranking tab and ends the mission.
 */
using UnityEngine;
/// <summary>
/// 
/// 로비 튜토리얼 기본 미션 기체 업그레이드 튜토리얼
/// 
/// </summary>
public class PlaneTutorialMission_PlaneUpgrade : PlaneTutorialMissionBase
{
    /// <summary>
    /// Begin is only the initial value here, and Max is not passed to ChangeState in this class.
    /// Popup states move on through their message box callback, while the Btn and Touch states wait
    /// for a click.
    /// </summary>
    public enum eState
    {
        Begin,
        BeginPopup,
        GiftBtn,
        GiftPopup,
        UpgradeBtn,
        UpgradePopup,
        UpgradeButtonBtn,
        UpgradeButtonPopup,
        UpgradeButtonTouch,
        PlaneWeaponPopup,
        PlaneChangePopup,
        UpgradeWeaponPopup,
        UpgradeWeaponBtn1,
        UpgradeWeaponBtn2,
        UpgradeWeaponBtn3,
        Max
    };

    /// <summary>
    /// These are filled on the first Action by FindChildButton. Each stays null if its child is
    /// missing, and ButtonActive skips null ones.
    /// </summary>
    Transform    m_btnObjAllGet;
    Transform    m_btnObjPlaneInvite;
    Transform    m_btnObjPlane;
    Transform    m_btnObjUpgrade;
    Transform    m_btnObjUpgradeMax;

    eState           m_eState    = eState.Begin;

    /// <summary>
    /// Passed as the second SendMsg argument for every message box in this mission.
    /// </summary>
    float           m_fMessyageYPos = -525;

    public override void Action()
    {
        base.Action();
        FindChildButton();
        ChangeState(eState.BeginPopup);
    }

    /// <summary>
    /// The argument order differs from the field order: the invite flag comes first, then the
    /// AllGet flag.
    /// </summary>
    void ButtonActive (bool isInvite, bool isBtnAllGet, bool isPlane, bool isUpgrade, bool isUpgradeMax)
    {
        if(null != m_btnObjAllGet)
        {
            NGUITools.SetActive(m_btnObjAllGet.gameObject, isBtnAllGet);
        }

        if(null != m_btnObjPlaneInvite)
        {
            NGUITools.SetActive(m_btnObjPlaneInvite.gameObject, isInvite);
        }

        if(null != m_btnObjPlane)
        {
            NGUITools.SetActive(m_btnObjPlane.gameObject, isPlane);
        }

        if(null != m_btnObjUpgrade)
        {
            NGUITools.SetActive(m_btnObjUpgrade.gameObject, isUpgrade);
        }

        if (null != m_btnObjUpgradeMax)
        {
            NGUITools.SetActive(m_btnObjUpgradeMax.gameObject, isUpgradeMax);
        }
    }

    void FindChildButton ()
    {
        // Only fields that are still null are searched, so later Action calls keep the earlier
        // results.
        if(null == m_btnObjAllGet)
        {
            m_btnObjAllGet = FindButton("BtnAllGet");
        }

        if(null == m_btnObjPlaneInvite)
        {
            m_btnObjPlaneInvite = FindButton("InviteButton");
        }

        if(null == m_btnObjPlane)
        {
            m_btnObjPlane = FindButton("PlaneButton");
        }

        if(null == m_btnObjUpgrade)
        {
            m_btnObjUpgrade = FindButton("UpgradeButton");
        }

        if(null == m_btnObjUpgradeMax)
        {
            m_btnObjUpgradeMax = FindButton("UpgradeMaxButton");
        }
    }

    public override void Update()
    {
        // Only UpgradeWeaponBtn1 needs per-frame work. Once the weapon is at max level the state
        // moves on, so the check and the message it triggers happen only once.
        switch (m_eState)
        {
        case eState.UpgradeWeaponBtn1 :
            {
                // 감지
                if(TutorialCmdHelper.Get.IsWeaponMaxLevel() == true)
                {
                    ChangeState(eState.UpgradeWeaponBtn2);
                }
            }
            break;
        }
    }

    public void ChangeState(eState state)
    {
        // The state is stored before the switch, so nested ChangeState calls and later clicks see
        // the newest state.
        m_eState = state;

        switch (state)
        {
        case eState.BeginPopup          : 
            ButtonActive(true, false, false, false, false);
            // BeginPopup sends no message. It shows only the invite button and passes straight to
            // GiftBtn, which waits for a click.
            ChangeState(eState.GiftBtn);
            break;

        case eState.GiftPopup           : 
            CommonMessageBox.Instance.SendMsg(
                eMessage.MSG_LobbyTutorialHelp5, 
                m_fMessyageYPos,
                CommonMessageBox.MessageType.OK_MESSAGE_MODE,
                OnGiftPopup); 
            break;

        case eState.UpgradePopup        :  
            CommonMessageBox.Instance.SendMsg(
                eMessage.MSG_LobbyTutorialHelp6, 
                m_fMessyageYPos,
                CommonMessageBox.MessageType.OK_MESSAGE_MODE,
                OnPlaneUpgradePopup); 
            break;

        case eState.UpgradeButtonPopup        :  
            CommonMessageBox.Instance.SendMsg(
                eMessage.MSG_LobbyTutorialHelp7, 
                m_fMessyageYPos,
                CommonMessageBox.MessageType.OK_MESSAGE_MODE,
                OnPlaneUpgradeButtonPopup); 
            break;

        case eState.PlaneWeaponPopup    :
            CommonMessageBox.Instance.SendMsg(
                eMessage.MSG_LobbyTutorialHelp8, 
                m_fMessyageYPos,
                CommonMessageBox.MessageType.OK_MESSAGE_MODE,
                OnPlaneWeaponPopup); 
            break;

        case eState.PlaneChangePopup    :
            CommonMessageBox.Instance.SendMsg(
                eMessage.MSG_LobbyTutorialHelp9, 
                m_fMessyageYPos,
                CommonMessageBox.MessageType.OK_MESSAGE_MODE,
                OnPlaneChangePopup); 
            break;

        case eState.UpgradeWeaponPopup  :
            CommonMessageBox.Instance.SendMsg(
                eMessage.MSG_LobbyTutorialHelp10, 
                m_fMessyageYPos,
                CommonMessageBox.MessageType.OK_MESSAGE_MODE,
                OnWeaponUpgradePopup); 
            break;

        case eState.UpgradeWeaponBtn2   : 
            CommonMessageBox.Instance.SendMsg(
                eMessage.MSG_LobbyTutorialHelp11, 
                m_fMessyageYPos,
                CommonMessageBox.MessageType.OK_MESSAGE_MODE,
                OnComplete); 
            break;

        case eState.UpgradeWeaponBtn3   :
            // Reached from OnComplete. This checks the ranking tab and then hands control back to
            // PlaneTutorialMain, which activates the End mission.
            MoveRanking();
            MissionEnd();
            break;

        default                         :
            break;
        }
    }

    void MoveRanking()
    {
        // Each link of the TopMenuPanel, ControlGrid, 00_Ranking, UICheckbox lookup is
        // null-checked; any missing link leaves the checkbox unchanged.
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

    public override void OnButtonEvent()
    {
        // Clicks in any other state are ignored, so clicking cannot skip a popup state.
        switch (m_eState)
        {
        // This needs Init to have run and m_ButtonInvite and m_MessageBox to be assigned on the
        // main object.
        case eState.GiftBtn     :   m_UIParerntObj.m_ButtonInvite.isStartChecked = true;
                                    NGUITools.SetActive(m_UIParerntObj.m_MessageBox, false);
                                    // All tutorial buttons are hidden while the popup is up; the
                                    // popup's OK callback reveals the next one.
                                    ButtonActive(false, false, false, false, false);
                                    ChangeState(eState.GiftPopup);
            break;

        case eState.UpgradeBtn  :   ButtonActive(false, false, false, false, false);
                                    ChangeState(eState.UpgradePopup);
            break;

        case eState.UpgradeButtonBtn:   m_UIParerntObj.m_ButtonUpgrade.isStartChecked   = true;
                                        ButtonActive(false, false, false, false, false);
                                        ChangeState(eState.UpgradeButtonPopup);
            break;

        case eState.UpgradeButtonTouch  :   ButtonActive(false, false, false, false, false);
                                            ChangeState(eState.PlaneWeaponPopup);
            break;
        }
    }

    /// <summary>
    /// Gives the same result as the BeginPopup case: only the invite button is shown, and the state
    /// is GiftBtn.
    /// </summary>
    public void OnBegin(bool isYes)
    {
        ButtonActive(true, false, false, false, false);
        ChangeState(eState.GiftBtn);
    }

    public void OnGiftPopup(bool isYes)
    {
        ButtonActive(false, true, false, false, false);
        ChangeState(eState.UpgradeBtn);
    }

    public void OnPlaneUpgradePopup(bool isYes)
    {
        ButtonActive(false, false, true, false, false);
        ChangeState(eState.UpgradeButtonBtn);
    }

    public void OnPlaneUpgradeButtonPopup(bool isYes)
    {
        ButtonActive(false, false, false, true, false);
        ChangeState(eState.UpgradeButtonTouch);
    }

    /// <summary>
    /// 튜토리얼 건텍스쳐 클릭시 Weapnon 정보창으로 이동됨
    /// </summary>
    /// <param name="isYes"></param>
    public void OnPlaneUpgradeButtonTouch(bool isYes)
    {
        ChangeState(eState.PlaneWeaponPopup);
    }

    public void OnPlaneWeaponPopup(bool isYes)
    {
        // PlaneWeaponPopup, PlaneChangePopup and UpgradeWeaponPopup are three message boxes in a
        // row, with no click step between them.
        ChangeState(eState.PlaneChangePopup);
    }

    public void OnPlaneChangePopup(bool isYes)
    {
        ChangeState(eState.UpgradeWeaponPopup);
    }

    public void OnWeaponUpgradePopup(bool isYes)
    {
        // Shows only the max-upgrade button; Update then polls TutorialCmdHelper.IsWeaponMaxLevel.
        ButtonActive(false, false, false, false, true);
        ChangeState(eState.UpgradeWeaponBtn1);
    }

    public void OnComplete(bool isYes)
    {
        // 미션 완료시 로비로 나감 


        if(null != m_UIParerntObj.m_HangarScene)
        {
            // The hangar's back event runs only when the scene object is assigned and carries a
            // HangarUIManager.
            HangarUIManager hangarUI = m_UIParerntObj.m_HangarScene.GetComponent<HangarUIManager>();
            if(null != hangarUI)
            {
                hangarUI.OnBackSceneEvent();
            }
        }

        // The flag is cleared before the final state change, which ends this mission within the
        // same call.
        Global.Player.IsTutorialPlay = false;
        ChangeState(eState.UpgradeWeaponBtn3);
    }

    // 버튼 찾기
    Transform FindButton(string objName)
    {
        // Looks up a child with this name under the main object's transform, and returns null
        // before Init.
        if(null != m_UIParerntObj)
        {
            return m_UIParerntObj.transform.FindChild(objName);
        }

        return null;
    }
}
