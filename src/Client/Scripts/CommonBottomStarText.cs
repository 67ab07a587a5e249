using UnityEngine;

/// <summary>
/// Label showing the countdown to the next star, or "MAX" or "+n" once the count reaches the centre
/// value.
/// </summary>
public class CommonBottomStarText : MonoBehaviour
{
    //스타 타입에 관하여
    public enum StarTextType
    {
        NORMAL = 0,
        MAX,
        CHANGE,
    }    

    // Floating 텍스트를 추가하는 이벤트 핸들러
    public delegate void AddStarEventHandler();
    public AddStarEventHandler addStarEvent;//해당 이벤트 핸들러

    private StarTextType m_StarTextType = StarTextType.NORMAL;//스타 텍스트의 타입 지정.
    /// <summary>
    /// The setter writes the text at once for MAX and CHANGE; NORMAL leaves the text to the
    /// countdown in Update.
    /// </summary>
    public StarTextType starTextType
    {
        get
        {
            return m_StarTextType;
        }
        set
        {            
            m_StarTextType = value;
            switch (m_StarTextType)
            {
                case StarTextType.MAX:
                    m_StarText.text = "MAX";
                    //star의 Max 치에 도달했을때, 해당값을 출력해줍니다.
                    break;
                case StarTextType.CHANGE:
                    //중앙값보다 실제적으로 증가된 (+ or -) 숫자를 표시함.
                    m_StarText.text = "+" + (m_TotalCnt - m_CenterCnt).ToString();
                    break;
                default:
                    break;
            }
        }
    }

    private string m_BaseString = string.Empty;//시간 처리를 위한.


    private System.DateTime m_NextUpdate; //다음 업데이트 시간

    public int m_TotalCnt = 0; // 전체 슬롯 갯수
    public int m_CenterCnt = 5; // 중앙 슬롯값 // STAR 중앙 개수는 5개를 기준으로 합니다.

    //text ui
    private UILabel m_StarText;
    //-----------------------------------------Function-----------------------------------------

    void Awake()
    {
        //옆 라벨 얻어오기
        m_StarText = GetComponent<UILabel>();

        if (m_StarText == null)
        {
            Debug.LogError("Could not find the UILabel for the floating text.");
        }
    }
    // 5분당 한개씩 업데이트 됩니다.
    void Start()
    {
        SetNextUpdate();
    }

    // Update is called once per frame
    void Update()
    {
        // The countdown runs only in NORMAL, so MAX or "+n" text is not overwritten.
        if (starTextType != StarTextType.NORMAL)
        {
            return;
        }

        System.TimeSpan remainTime = m_NextUpdate - System.DateTime.Now;
        // Only the minute and second components are used, so hours are dropped. Example: 4 min 7 s
        // shows "4:07".
        int remainMinute = remainTime.Minutes;
        int remainSecond = remainTime.Seconds;

        string finalBaseStr = string.Empty;
        //초가 10보다 작으면 앞에 0을 붙인다.
        if (remainSecond < 10)
        {
            finalBaseStr = remainMinute + ":0" + remainSecond + m_BaseString;
        }
        else
        {
            finalBaseStr = remainMinute + ":" + remainSecond + m_BaseString;
        }

        m_StarText.text = finalBaseStr;

        // 다음 업데이트 시간.
        if (m_NextUpdate <= System.DateTime.Now)
        {
            // 5분당 한개의 스타를 제공합니다.
            m_NextUpdate = System.DateTime.Now.AddSeconds(300);

            //add star send server (ask to star count) per call
            if (Global.Player.UserID != "0")
            {
                REQ_STARTICK msg = new REQ_STARTICK();
                msg.userid = Global.Player.UserID;
                msg.accesstoken = Global.Account.AccessToken;
                QUseNetworkHelper.Get.SendStarTick(msg);
            }
        }
    }

    // Setting Star
    public void SetStar(int star)
    {
        m_TotalCnt = star; //star 값 받기.
        UpdateStarState(); //m_StarText에 대한 업데이트 처리.
    }

    //다음 업데이트 시간 지정
    public void SetNextUpdate()
    {
        m_NextUpdate = Global.Player.GameTicket.mRefillTime; //다음 타임 업데이트 정보는 server에서 받아와서 처리합니다.
    }

    //SetStar를 통한 StarState에 대한~_m_StarText 갱신
    private void UpdateStarState()
    {
        // Equal to the centre shows MAX, below it shows the countdown, above it shows "+n".
        if (m_CenterCnt == m_TotalCnt)
        {
            starTextType = StarTextType.MAX;
            return;
        }

        if (m_CenterCnt > m_TotalCnt)
        {
            starTextType = StarTextType.NORMAL;
        }
        else if (m_CenterCnt < m_TotalCnt)
        {
            starTextType = StarTextType.CHANGE;
        }
    }
}
