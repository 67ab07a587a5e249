/*
 * Shows the player's rank, progress percent and progress bar from Global.Player.HighScore, using
 * three children of Ranking named Exp, Level and ExpGauge. Awake binds those two labels and the
 * slider and shows the inspector defaults; Update recomputes everything from the rank table each
 * frame.
 */
using UnityEngine;

public class LevelInfo : MonoBehaviour
{
    public GameObject Ranking;
    private UILabel m_ExpInfo = null;
    private UILabel m_LevelInfo = null;
    private UISlider m_ExpGauge = null;

    public int number = 99;
    public int level = 99;

    void Awake()
    {
        Transform trans = Ranking.transform.FindChild("Exp");
        m_ExpInfo = trans.GetComponent<UILabel>();

        trans = Ranking.transform.FindChild("Level");
        m_LevelInfo = trans.GetComponent<UILabel>();

        trans = Ranking.transform.FindChild("ExpGauge");
        m_ExpGauge = trans.GetComponent<UISlider>();

        ExpInfo = number.ToString() + "%";
        LevelText = level.ToString();
        ExpGauge = number / 100.0f;
    }

    void Start()
    {
    }

    void Update()
    {
        foreach (QDataPlayerRank rank in GaldeVioDataMgr.Get.GetDataTable(GAME_DATA_TYPE.ePlayerRank).Values)
            if (Global.Player.HighScore >= rank.MinScore)	// the ranks run from the highest down
            {
                level = rank.RankID;
                // Integer percent of the way through the rank's score range, counting both ends.
                // With MinScore 1000, MaxScore 1999 and HighScore 1500, 500*100/1000 gives 50,
                // shown as 50% and a 0.5 gauge; the +1 keeps MaxScore itself at 99.
                number = (int)((Global.Player.HighScore - rank.MinScore) * 100 / (rank.MaxScore - rank.MinScore + 1));
                break;
            }
        // When no rank matches, level and number keep their previous values.
        ExpInfo = number.ToString() + "%";
        LevelText = level.ToString();
        ExpGauge = number / 100.0f;
    }
  
    public string ExpInfo
    {
        set
        {
            m_ExpInfo.text = value;
        }
        get
        {
            return m_ExpInfo.text;
        }
    }

    public string LevelText
    {
        set
        {
            m_LevelInfo.text = value;
        }
        get
        {
            return m_LevelInfo.text;
        }
    }

    public float ExpGauge
    {
        set
        {
            m_ExpGauge.sliderValue = value;
        }
        get
        {
            return m_ExpGauge.sliderValue;
        }
    }
}
