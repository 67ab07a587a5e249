using UnityEngine;
/// <summary>
/// 
/// 튜토리얼 툴팁
/// 문구를 보여주고 표시 시간이 지나면 감춘다
/// 
/// </summary>
public class TutorialShowTooltipScript : MonoBehaviour
{
    public UILabel  m_Label;            // 툴팁 문구

    float           m_fShowTime;        // 남은 표시 시간

    void Update ()
    {
        if(m_fShowTime > 0.0f)
        {
            m_fShowTime -= Time.deltaTime;
            if(m_fShowTime <= 0.0f)
            {
                Hide();
            }
        }
    }

    // 툴팁 보이기
    public void ShowTooltip(string text, float showTime)
    {
        m_Label.text    = text;
        m_fShowTime     = showTime;

        NGUITools.SetActive(gameObject, true);
    }

    // 툴팁 감추기
    public void Hide()
    {
        m_fShowTime     = 0.0f;

        NGUITools.SetActive(gameObject, false);
    }
}
