/*
 * Fills a party battle result popup from a RES_GROUP_RESULT. SetData finds the child sprites,
 * labels and gauges by name, then picks win, lose or draw by comparing Score with EnemyScore. It
 * then sets the result sprites, the name and score labels, the record lines and the point gauges.
 * Text goes through SetLabelText, which either writes raw text or fills a UI text template looked
 * up by eUIText id. SetData is the only entry point, and every call repeats the child lookups.
 */
using UnityEngine;

public class PartyResultPopup : MonoBehaviour
{
    private UISprite imgWinMain;
    private UISprite imgTeamResult;
    private UISprite imgEnemyResult;
    private CustomGauge gigMyParty;
    private CustomGauge gigMine;
    private CustomGauge gigRival;
    private UILabel labelPointPanelPartyName;
    private UILabel labelPointPanelRivalName;
    private UILabel labelPointPanelPartyKeepWin;
    private UILabel labelPointPanelRivalKeepWin;
    private UILabel labelPointPanelPartyPoint;
    private UILabel labelPointPanelRivalPoint;
    private UILabel labelInfoPanelPartyWinCount;
    private UILabel labelInfoPanelPartyWiningCount;
    private UILabel labelInfoPanelPartyBestScore;
    private UILabel labelInfoPanelPartyAceName;

    private enum GROUP_RESULT_STATE { WIN, LOSE, DRAW }

    /// <summary>
    /// Returns null when no child has that name, so the caller gets null rather than an exception;
    /// GetLabel and GetGauge follow the same pattern.
    /// </summary>
    private UISprite GetSprite(string name)
    {
        GameObject obj = Global.Util.GetChild(gameObject, name);
        if (obj == null) return null;
        return obj.GetComponent<UISprite>();
    }

    private UILabel GetLabel(string name)
    {
        GameObject obj = Global.Util.GetChild(gameObject, name);
        if (obj == null) return null;
        return obj.GetComponent<UILabel>();
    }

    private CustomGauge GetGauge(string name)
    {
        GameObject obj = Global.Util.GetChild(gameObject, name);
        if (obj == null) return null;
        return obj.GetComponent<CustomGauge>();
    }

    /// <summary>
    /// A child missing from the prefab leaves its field null, and SetLabelText and SetSprite then
    /// skip that control.
    /// </summary>
    private void FindControl()
    {
        this.imgWinMain = GetSprite("ImgWinMain");
        this.imgTeamResult = GetSprite("ImgTeamResult");
        this.imgEnemyResult = GetSprite("ImgEnemyResult");
        this.gigMyParty = GetGauge("Gauge_MyParty");
        this.gigMine = GetGauge("Gauge_Mine");
        this.gigRival = GetGauge("Gauge_Rival");
        this.labelPointPanelPartyName = GetLabel("Label_PointPanelPartyName");
        this.labelPointPanelRivalName = GetLabel("Label_PointPanelRivalName");
        this.labelPointPanelPartyKeepWin = GetLabel("Label_PointPanelPartyKeepWin");
        this.labelPointPanelRivalKeepWin = GetLabel("Label_PointPanelRivalKeepWin");
        this.labelPointPanelPartyPoint = GetLabel("Label_PointPanelPartyPoint");
        this.labelPointPanelRivalPoint = GetLabel("Label_PointPanelRivalPoint");
        this.labelInfoPanelPartyWinCount = GetLabel("Label_InfoPanelPartyWinCount");
        this.labelInfoPanelPartyWiningCount = GetLabel("Label_InfoPanelPartyWiningCount");
        this.labelInfoPanelPartyBestScore = GetLabel("Label_InfoPanelPartyBestScore");
        this.labelInfoPanelPartyAceName = GetLabel("Label_InfoPanelPartyAceName");
    }

    /// <summary>
    /// A uiText of 0 writes text unchanged. Any other id loads that template: a missing template
    /// blanks the label, empty text shows the template as is, and otherwise text fills its {0}. For
    /// example, WinScore 3 with ID_FIND_PARTY_58 puts "3" into that template.
    /// </summary>
    private void SetLabelText(UILabel label, string text, eUIText uiText = 0)
    {
        if (label == null)
            return;

        if (uiText != 0)
        {
            QDataUIText textData = Global.GameData.FindUIText(uiText);
            if (textData == null)
            {
                label.text = string.Empty;
                return;
            }
            if (string.IsNullOrEmpty(text))
                label.text = textData.Context;
            else
                label.text = string.Format(textData.Context, text);
        }
        else
            label.text = text;
    }

    private void SetSprite(UISprite sprite, string spriteName)
    {
        if (sprite == null)
            return;
        sprite.spriteName = spriteName;
    }

    public void SetData(RES_GROUP_RESULT result)
    {
        FindControl();

        // Starts at DRAW so equal scores stay a draw: Score 120 against EnemyScore 80 gives WIN,
        // and 80 against 80 gives DRAW.
        GROUP_RESULT_STATE state = GROUP_RESULT_STATE.DRAW;

        if (result.Score > result.EnemyScore) state = GROUP_RESULT_STATE.WIN;
        else if (result.Score < result.EnemyScore) state = GROUP_RESULT_STATE.LOSE;

        // The win layout is written first and only DRAW and LOSE overwrite it, so the switch needs
        // no WIN case.
        this.SetSprite(this.imgWinMain, "FORMATION_RESULT_WIN");
        this.SetSprite(this.imgTeamResult, "FORMATION_ICO__RESLUT_WIN");
        this.SetSprite(this.imgEnemyResult, "FORMATION_ICO_RESULT_LOSE");

        switch (state)
        {
            case GROUP_RESULT_STATE.DRAW:
                this.SetSprite(this.imgWinMain, "FORMATION_RESULT_DRAW");
                this.SetSprite(this.imgTeamResult, "FORMATION_ICO_RESULT_DRAW");
                this.SetSprite(this.imgEnemyResult, "FORMATION_ICO_RESULT_DRAW");
                break;
            case GROUP_RESULT_STATE.LOSE:
                this.SetSprite(this.imgWinMain, "FORMATION_RESULT_LOSE");
                this.SetSprite(this.imgTeamResult, "FORMATION_ICO_RESULT_LOSE");
                this.SetSprite(this.imgEnemyResult, "FORMATION_ICO__RESLUT_WIN");
                break;
        }

        this.SetLabelText(this.labelPointPanelPartyName, result.Name);
        this.SetLabelText(this.labelPointPanelRivalName, result.EnemyName);
        // #,##0 adds group separators and always shows at least one digit. For example, 12345
        // becomes 12,345 in a culture that groups with commas, and 0 stays 0.
        this.SetLabelText(this.labelPointPanelPartyPoint, result.Score.ToString("#,##0"));
        this.SetLabelText(this.labelPointPanelRivalPoint, result.EnemyScore.ToString("#,##0"));

        // A WinScore of zero or less falls back to the ID_FIND_PARTY_41 template with no argument.
        if (result.WinScore > 0)
            this.SetLabelText(this.labelInfoPanelPartyWinCount, result.WinScore.ToString(), eUIText.ID_FIND_PARTY_58);
        else
            this.SetLabelText(this.labelInfoPanelPartyWinCount, string.Empty, eUIText.ID_FIND_PARTY_41);

        // The weekly streak appears only after a win; a loss or a draw shows the ID_FIND_PARTY_41
        // text even when WeekKeepWin is positive.
        if (result.WeekKeepWin > 0 && state == GROUP_RESULT_STATE.WIN)
            this.SetLabelText(this.labelInfoPanelPartyWiningCount, result.WeekKeepWin.ToString(), eUIText.ID_FIND_PARTY_59);
        else
            this.SetLabelText(this.labelInfoPanelPartyWiningCount, string.Empty, eUIText.ID_FIND_PARTY_41);

        if (result.HighScore > 0)
            this.SetLabelText(this.labelInfoPanelPartyBestScore, result.HighScore.ToString("#,##0"), eUIText.ID_FIND_PARTY_60);
        else
            this.SetLabelText(this.labelInfoPanelPartyBestScore, string.Empty, eUIText.ID_FIND_PARTY_26);

        // The name is looked up on every call but used only in the WIN branch. There, an empty
        // name falls back to the ID_FIND_PARTY_119 text.
        string userName = Global.Player.GetFriendName(result.AceUserID);

        if (state == GROUP_RESULT_STATE.WIN)
        {
            if (!string.IsNullOrEmpty(userName))
                this.SetLabelText(this.labelInfoPanelPartyAceName, userName);
            else
                this.SetLabelText(this.labelInfoPanelPartyAceName, string.Empty, eUIText.ID_FIND_PARTY_119);
        }
        else
            this.SetLabelText(this.labelInfoPanelPartyAceName, string.Empty, eUIText.ID_FIND_PARTY_41);

        // Gauge shares of the combined score: Score 300, EnemyScore 100 and MyScore 60 give sum
        // 400, ratio 0.75 and ratioMine 0.15. With a zero sum the party gauge sits at the midpoint
        // and the player's gauge keeps its 0.1 floor.
        float sum = result.Score + result.EnemyScore;
        float ratio = 0.5f;
        float ratioMine = 0.1f; // 최소 표시.
        if (sum > 0)
        {
            ratio = (float)result.Score / (float)sum;
            ratioMine = (float)result.MyScore / (float)sum;
        }
        this.gigMyParty.SetValue(ratio);
        this.gigMine.SetValue(ratioMine);
    }
}
