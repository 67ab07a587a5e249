/*
 * Shows and hides a quit dialog made of this object's children when Escape is pressed, pausing or
 * resuming the game with it through Time.timeScale. The loo property is the switch: it stores the
 * visibility flag and, in MainGameScene, also notifies OnTogglePlay unless a pause panel is
 * already open. Before toggling, Update lets an open web notice take the Escape press first, then
 * checks for a visible terms popup. ApplicationQuitButtonEvent closes the dialog by calling
 * AllActive(false) and then setting loo to false.
 */
using UnityEngine;

public class ApplicationQuit : MonoBehaviour
{
    // 종료 대화상자가 출력되는지 여부
    bool quitgui;

    public GameObject QuitPanel;
    public GameObject QuitNotice;
    public GameObject QuitDiscription;
    public GameObject FlyingPandaDescription;
    public GameObject SkyBangbangDescription;
    public GameObject QuitSubDescription;

    /// <summary>
    /// Set in Start and overwritten by each IsVisibleWebNotice call with the current search result.
    /// </summary>
    private GameObject obj = null;
    private bool bPausePanel = false;

    /// <summary>
    /// Setting loo changes Time.timeScale but not the children's visibility, so callers still call
    /// AllActive to show or hide the dialog.
    /// </summary>
    public bool loo
    {
        set
        {
            quitgui = value;

            // In the main game, an active PausePanel means the game is already paused, so toggling
            // leaves Time.timeScale as it is and OnTogglePlay is not called.
            if (Application.loadedLevelName == "MainGameScene")
            {
                bPausePanel = false;

                GameObject objPausePanel = GameObject.FindWithTag("PausePanel");

                if (objPausePanel != null)
                {
                    if (objPausePanel.active == true)
                    {
                        bPausePanel = true;
                    }
                }

                // This order keeps time running while OnTogglePlay runs: on close, timeScale goes
                // back to 1 before the call, and on open it drops to 0 after it.
                if (bPausePanel == false)
                {
                    if(quitgui == false)
                    {
                        Time.timeScale = 1f;
                    }

                    if(Global.Player.GameInfo.OnTogglePlay != null)
                    {
                        Global.Player.GameInfo.OnTogglePlay.Invoke(quitgui);
                    }

                    if (quitgui == true)
                    {
                        Time.timeScale = 0f;
                    }
                }
            }
            else
            {
                if (quitgui == true)
                {
                    Time.timeScale = 0f;
                }
                else
                {
                    Time.timeScale = 1f;
                }
            }
        }

        get
        {
            return quitgui;
        }
    }

    void Awake ()
    {
        // quitgui starts false, so every child of the dialog is hidden at load.
        this.AllActive(quitgui);

        SetUITextMsg(eUIText.uiWindow_Quit_Ment_Message, QuitNotice);
        SetUITextMsg(eUIText.uiWindow_Quit_CMs_Message, QuitDiscription);
        SetUITextMsg(eUIText.uiWindow_Quit_FlyingPanda_Message, FlyingPandaDescription);
        SetUITextMsg(eUIText.uiWindow_Quit_SkyBangbang_Message, SkyBangbangDescription);
        SetUITextMsg(eUIText.uiWindow_Quit_Sub_Message, QuitSubDescription);
        SetUITextMsg(eUIText.uiWindow_Quit_QuitGame, QuitPanel);
    }
 
    void Start ()
    {
        obj = GameObject.FindWithTag("WebNotice");
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // IsVisibleWebNotice also closes any notice it finds; when it returns true, this press
            // only closes the notice and leaves the dialog as it was.
            if(false == this.IsVisibleWebNotice())
            {
                loo = !loo;
                AllActive(quitgui);
            }

            // Runs after the first toggle. For example, with the dialog closed, no web notice and
            // the terms popup visible, loo goes to true and back to false, the terms popup is
            // hidden, and the dialog stays closed.
            if (this.IsVisibleTermsNotice() == true)
            {
                loo = !loo;
                TermsAllActive(loo);
                AllActive(quitgui);
            }
        }
    }

    private bool IsVisibleTermsNotice()
    {
        GameObject obj = Global.Util.GetChild_AtLobby("TermsNoticePopup");

        if (obj != null)
        {
            TermsNoticePopup component = obj.GetComponent<TermsNoticePopup>();

            if (component != null)
            {
                return component.IsVisible();
            }
        }

        return false;
    }

    private void TermsAllActive(bool active)
    {
        GameObject obj = Global.Util.GetChild_AtLobby("TermsNoticePopup");

        if (obj != null)
        {
            TermsNoticePopup component = obj.GetComponent<TermsNoticePopup>();

            if (component != null)
            {
                bool bCheck = component.DeactivateWebView();
                component.gameObject.SetActiveRecursively(active);
            }
        }
    }

    private bool IsVisibleWebNotice()
    {
        // 웹 공지 화면이 출력되었는지 여부를 확인합니다.
        obj = GameObject.FindWithTag("WebNotice");
        // FindWithTag only returns an active object, so a hidden notice counts as not shown. The
        // result is whatever DeactivateWebView returns; the first popup type checked also has its
        // object hidden before the call.
        if (obj != null)
        {
            if (obj.GetComponent<CyronexNoticePopup>() != null)
            {
                NGUITools.SetActive(obj, false);
                return obj.GetComponent<CyronexNoticePopup>().DeactivateWebView();
            }

            if (obj.GetComponent<WebNoticePopup>() != null)
            {
                return obj.GetComponent<WebNoticePopup>().DeactivateWebView();
            }
        }

        return false;
    }

    public void AllActive(bool isActive)
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            Transform targetTransform = this.transform.GetChild(i);
            NGUITools.SetActive(targetTransform.gameObject, isActive);
        }
    }

    /// <summary>
    /// Flips quitgui directly rather than through loo, so a click shows or hides the dialog without
    /// changing Time.timeScale or calling OnTogglePlay.
    /// </summary>
    public void OnClick()
    {
        quitgui = !quitgui;
        AllActive(quitgui);
    }

    /// <summary>
    /// A missing object or label leaves the label untouched, while a missing text entry clears it.
    /// </summary>
    private void SetUITextMsg(eUIText msg, GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        UILabel text = obj.GetComponent<UILabel>();
        if (text == null)
        {
            return;
        }

        QDataUIText ui = GaldeVioDataMgr.Get.FindUIText(msg);
        if (ui == null)
        {
            text.text = string.Format(string.Empty);
        }
        else
        {
            // Context is used as a format string with no arguments, so any literal brace in it
            // must be doubled.
            text.text = string.Format(ui.Context);
        }
    }
}
