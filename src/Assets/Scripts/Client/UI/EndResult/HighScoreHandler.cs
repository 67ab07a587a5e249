/*
 * Shows the end-of-game high score window and decides whether the latest score counts as a high
 * score. Start fills the labels and hides the window's children while keeping the root active, so
 * messages still reach this component. CheckHighScore compares the player's recent score with the
 * value cached at its previous call and with the stored best score. HighScoreWindowPop refreshes
 * the labels and shows everything, and pressing OK hides the window again and then either opens
 * the rank change window or re-enables the result panel buttons.
 */
using UnityEngine;
using DataTable;

public class HighScoreHandler : MonoBehaviour
{
    public UILabel newHighScoreLabel;
    public UILabel recentScoreLabel;
    public UILabel highScoreLabal;
    public UILabel okLabel;
    public UILabel updateInfoLabel;

    /// <summary>
    /// Holds the recent score seen at the last Start or CheckHighScore call; whether it has changed
    /// since then picks the branch in CheckHighScore.
    /// </summary>
    private long attributeInfo = 0;
    public bool bIsHighScore = false;

    void Start()
    {
        SetLabelData();
        base.gameObject.SetActiveRecursively(false);
        base.gameObject.active = true;
        attributeInfo = Global.Player.RecentScore;
    }

    void Update()
    {
    }
    /// <summary>
    /// Example: with a cached 500, a recent 800 and a best of 800, the changed branch runs and
    /// returns true, because 800 is not below 800. Calling again right away takes the unchanged
    /// branch and returns false. Each result is also stored in bIsHighScore.
    /// </summary>
    public bool CheckHighScore()
    {
        long recentInfo = attributeInfo;
        attributeInfo = Global.Player.RecentScore;
        
        if(attributeInfo != recentInfo)
        {
            //지난 점수보다 낮음
            if(attributeInfo < Global.Player.GameInfo.BestScore)
            {
                return bIsHighScore = false;
            }
            else
            {
                return bIsHighScore = true;
            }
        }
        else
        {
            //지난 점수보다 높은 하이스코어
            if(attributeInfo < Global.Player.GameInfo.BestScore)
            {
                return bIsHighScore = true;
            }
            else
            {
                return bIsHighScore = false;
            }
        }
    }

    public void HighScoreWindowPop()
    {
        SetLabelData();
        base.gameObject.SetActiveRecursively(true);
    }
   
    void SetUITextMsg(eUIText msg, UILabel label)
    {
        // A missing text entry leaves the label empty. Otherwise Context is used as a format
        // string with no arguments, so a {0}-style placeholder in it would throw a
        // FormatException.
        QDataUIText a = GaldeVioDataMgr.Get.FindUIText(msg);
        if (null == a)
            label.text = string.Format("");
        else
            label.text = string.Format(a.Context);
    }

    void SetLabelData()
    {
        SetUITextMsg(eUIText.UITEXT_RESULT_HIGHSCORE, newHighScoreLabel);
        SetUITextMsg(eUIText.UITEXT_RESULT_CURRENT, recentScoreLabel);
        recentScoreLabel.color = Color.cyan;

        if (null != Global.Player.GameInfo.BestScore)
        {
            highScoreLabal.text = string.Format("{0}", Global.Util.AddComaString(Global.Player.GameInfo.BestScore));
        }
        else
        {
            highScoreLabal.text = string.Format("{0}", Global.Util.AddComaString(Global.Player.RecentScore));
        }
        SetUITextMsg(eUIText.UITEXT_INGAME_PAUSE_YES, okLabel);
        SetUITextMsg(eUIText.UITEXT_SEARCH_TEXT, updateInfoLabel);
    }

    void OnOK()
    {
        base.gameObject.SetActiveRecursively(false);
        base.gameObject.active = true;
        ResultPanelHandler resultPanel = GameObject.Find("IngameResultPanel").GetComponent<ResultPanelHandler>();
        
        if (SetupDataInfo.Get.eSetupGame != SetupDataInfo.Game.Tutorial)
        {
            RankChangeHandler rankupPanel = GameObject.Find("IngameRankChangePanel").GetComponent<RankChangeHandler>();
            if (null != rankupPanel)
            {
                // When the rank has changed, the rank change window is shown instead and the
                // result buttons are not enabled here.
                if (rankupPanel.IsRankChange())
                {
                    rankupPanel.RankChangeWindowPop();
                    return;
                }
            }

            if (null != resultPanel)
            {
                resultPanel.ResultButtonEnable(true);
            }   
        }
        else
        {
            if (null != resultPanel)
            {
                resultPanel.ResultButtonEnable(true);
            }
        }

    }
}
