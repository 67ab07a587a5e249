/*
 * On click, hides this dialog and its children, lifts the background dim through OnBGDim if it is
 * set, and restores time scale 1.
 */
using UnityEngine;

public class PauseDialog : MonoBehaviour
{
    void OnClick()
    {
        /* 게임을 다시 진행하고 Dim 해제 */
        gameObject.SetActiveRecursively(false);

        if (Global.Player.GameInfo.OnBGDim != null)
        {
            Global.Player.GameInfo.OnBGDim(false);
        }

        Time.timeScale = 1;
    }
}
