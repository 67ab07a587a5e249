/*
 * Pause button that is shown and hidden by GameInfo events; clicking it opens the pause dialog,
 * dims the background and stops game time.
 */
using UnityEngine;

public class PauseEventHandler : MonoBehaviour
{
    public PauseDialog _pauseDialog;

	// Use this for initialization
	void Start ()
    {
        Global.Player.GameInfo.OnPauseActive += OnActivePauseButton;
        Global.Player.GameInfo.OnPauseDeactive += OnDeactivePauseButton;
        gameObject.SetActiveRecursively(false);
	}

    void OnClick()
    {
        /* 게임을 멈추고 Dim 처리 */
        _pauseDialog.gameObject.SetActiveRecursively(true);

        if (Global.Player.GameInfo.OnBGDim != null)
        {
            Global.Player.GameInfo.OnBGDim(true);
        }

        Time.timeScale = 0;
    }

    void OnActivePauseButton()
    {
        gameObject.SetActiveRecursively(true);
    }

    void OnDeactivePauseButton()
    {
        gameObject.SetActiveRecursively(false);
    }

    void OnApplicationPause(bool focused)
    {
        // Unity passes true when the application is being paused, so leaving the app opens the
        // pause dialog as if the button were clicked.
        if (focused == true)
        {
            OnClick();
        }
    }
}
