/*
 * Shows a perfect-clear bonus popup: awards a leveled bonus score, updates the text and plays
 * child animations.
 */
using UnityEngine;

public class PerfectClearHandler : MonoBehaviour
{
    #region 멤버 변수들
    public tk2dTextMesh BonusScoreText;
    public UISlicedSprite BonusPopSprite;
    public UISlicedSprite BossBonusPopSprite;
    int BonusScore = 5000;
    #endregion

    #region 상속 함수들
    void Start()
    {
        // Hides all children, then re-activates only this root, so the panel is invisible but the
        // object itself stays active.
        gameObject.SetActiveRecursively(false);
        gameObject.active = true;
    }

    void Update()
    {
    }
    #endregion

    #region 구현 함수들
    public void PerfectClearScorePop()
    {
        int BonusScoreValue = SpawnEnemyMgr.Instance._YSpawnStageLeveling.AddLevelingScore(BonusScore);
        Global.Player.GameInfo.Score += BonusScoreValue;
        BonusScoreText.text = string.Format("{0}\n", BonusScoreValue.ToString());
        BonusScoreText.Commit();

        //오버 보스 롤백
        Global.Player.GameInfo.Promotion_Boss += (BonusScoreValue - BonusScore);

        gameObject.SetActiveRecursively(true);
        BroadcastMessage("StartAnimation", SendMessageOptions.DontRequireReceiver);
    }

    void DisappearPanel()
    {
        gameObject.SetActiveRecursively(false);
        gameObject.active = true;
    }
    #endregion
}
