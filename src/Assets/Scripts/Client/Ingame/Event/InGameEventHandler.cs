/*
 * Routes clicks on the in-game warp popup to a warp start, warp cancel or back action. OnClick
 * sends a message named after the Type value, so the handler with that name on a component of the
 * same GameObject runs, and the enum member names must match the handler names exactly. Warp start
 * and warp cancel both disable the buttons first, so later clicks are ignored, and then ask the
 * result panel to send a start packet with true or false. Back hides the popup and restores the
 * result panel's buttons.
 */
using UnityEngine;

public class InGameEventHandler : MonoBehaviour
{
    public UIButton warpButton;
    public UIButton cancelButton;
    public enum InGameEvent
    {
        OnWarpStart,
        OnWarpCancle,
        OnBack,
    }

    public InGameEvent Type;

    /// <summary>
    /// The ticket count overrides isEnable: with a count of zero or less, both buttons end up off.
    /// For example, SetButtonEnabled(true) with TickCount 0 leaves both disabled.
    /// </summary>
    public void SetButtonEnabled(bool isEnable)
    {
        cancelButton.isEnabled = isEnable;
        warpButton.isEnabled = isEnable;

        if (Global.Player.GameTicket.TickCount <= 0)
        {
            cancelButton.isEnabled = false;
            warpButton.isEnabled = false;
        }
    }
    void OnClick()
    {
        // DontRequireReceiver lets a Type with no matching method pass without an error.
        base.SendMessage(Type.ToString(), SendMessageOptions.DontRequireReceiver);
    }
    void OnWarpStart()
    {
        // Within this class both buttons are always switched together, so either one shows whether
        // a click is still accepted. A second click after SetButtonEnabled(false) returns here.
        if (!cancelButton.isEnabled)
            return;

        SetButtonEnabled(false);
        // On this path the buttons stay disabled after the message box is shown.
        if (Global.Util.IsWarpRestTime())
        {
            CommonMessageBox.Instance.SendMsg(eMessage.MSG_WarpDisable, CommonMessageBox.MessageType.OK_MODE, null);
            return;
        }
       
        ResultPanelHandler resultPanel = Global.Util.GetChild_AtMainGame("IngameResultPanel").GetComponent<ResultPanelHandler>();
        if (null != resultPanel)
        {
            resultPanel.SendStartPacket(true);
        }

    }
    void OnWarpCancle()
    {
        if (!warpButton.isEnabled)
            return;

        SetButtonEnabled(false);
        ResultPanelHandler resultPanel = Global.Util.GetChild_AtMainGame("IngameResultPanel").GetComponent<ResultPanelHandler>();
        if (null != resultPanel)
        {
            resultPanel.SendStartPacket(false);
        }
        GameObject loadingObj = Global.Util.GetChild_AtMainGame("UILoadingView");
        if (null != loadingObj)
        {
            UILoadingView loading = loadingObj.GetComponent<UILoadingView>();
            if (null != loading)
            {
                loading.LoadingPop("");
            }
        }
        GameObject popupPanel = Global.Util.GetChild_AtMainGame("InGameWarpModePanel");
        if (null != popupPanel)
        {
            NGUITools.SetActive(popupPanel, false);
        }
    }
    void OnBack()
    {
        GameObject popupPanel = Global.Util.GetChild_AtMainGame("InGameWarpModePanel");
        if (null != popupPanel)
        {
            NGUITools.SetActive(popupPanel, false);
        }
        ResultPanelHandler resultPanel = Global.Util.GetChild_AtMainGame("IngameResultPanel").GetComponent<ResultPanelHandler>();
        if (null != resultPanel)
        {
            // Re-activating the whole panel also turns on its sub-panels. The next three lines
            // switch the reset, stage info and booster panels back off before the result buttons
            // are enabled.
            resultPanel.gameObject.SetActiveRecursively(true);
            resultPanel.ResetButtonPanel.SetActiveRecursively(false);
            resultPanel.StageInfoPanel.SetActiveRecursively(false);
            resultPanel.BoosterButtonPanel.SetActiveRecursively(false);
            resultPanel.ResultButtonEnable(true);

        }
    }
}
