/*
 * Redraws the score label only when Global.Player.GameInfo.Score changes, formatting it with
 * Global.Util.AddComaString.
 */
using UnityEngine;

public class UIScoreView : MonoBehaviour
{
    private tk2dTextMesh m_lable;

    private long m_CurScore;

    // Use this for initialization
    void Start()
    {
        // A start value of -1 forces a redraw on the first Update, unless the score is itself -1.
        m_CurScore = -1;
        m_lable = GetComponent<tk2dTextMesh>();
    }

    // Update is called once per frame
    void Update()
    {
        if (m_CurScore == Global.Player.GameInfo.Score)
        {
            return;
        }

        if (m_lable)
        {
            m_lable.text = string.Format("{0}", Global.Util.AddComaString(Global.Player.GameInfo.Score));

            m_lable.Commit();

            m_CurScore = Global.Player.GameInfo.Score;
        }
    }
}
