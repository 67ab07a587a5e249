using UnityEngine;

/// <summary>
/// Shows up to m_SlotMaxCnt star icons using five child objects named StarSlot1 to StarSlot5.
/// </summary>
public class CommonBottomStarSlot : MonoBehaviour
{
    public GameObject m_ObjectSlotMGR; //오브젝트를 가지고 있는 부모.


    private int m_TotalCnt = 0; //전체 슬롯 갯수
    public int m_SlotMaxCnt = 5; //입력 받아 5개의 오브젝트를 적용합니다.
    /// <summary>
    /// Fixed at five, so m_SlotMaxCnt must not exceed 5 or SetStarItem indexes past the array.
    /// </summary>
    private GameObject[] m_StarSlot = new GameObject[5]; //오브젝트 최대치


    // Use this for initialization
    void Start()
    {
        // Start may also be called directly from UpdateDelAllItem; this guard keeps the lookup
        // from running twice.
        if (m_StarSlot[0] != null)
        {
            return;
        }
        //초기.
        for (int i = 0; i < 5; ++i)
        {
            // 객체 찾아오기.
            Transform obj = m_ObjectSlotMGR.
                transform.FindChild("StarSlot" + (i + 1).ToString());

            //배열.넣기
            m_StarSlot[i] = obj.gameObject;
            // 슬롯을 비활성화 시킴
            NGUITools.SetActive(m_StarSlot[i], false);            
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    //별 개수 세팅해 주기.
    public void SetStarItem(int value)
    {
        // 모든 별 슬롯을 비활성화
        UpdateDelAllItem();

        // 갯수 추가
        int loopCnt = Mathf.Min(value,m_SlotMaxCnt);
        
        // Example: value 7 with max 5 lights 5 slots while m_TotalCnt keeps 7; zero or a negative
        // value lights none.
        for (int i = 0; i < loopCnt; ++i)
        {
            // 별 슬롯을 활성화
            NGUITools.SetActive(m_StarSlot[i], true);
        }

        // 전체 갯수 저장
        m_TotalCnt = value;        
    }

    //아이템 +1추가해 주기
    public void AddItem()
    {
        m_TotalCnt++;
        SetStarItem(m_TotalCnt);
    }

    //별 슬롯의 개수 -1
    public void DelItem()
    {
        m_TotalCnt--;
        // Clamped so the count never goes below zero.
        if (m_TotalCnt < 0)
        {
            m_TotalCnt = 0;
        }
        SetStarItem(m_TotalCnt);
    }

    //add star 처리 루틴
    private void UpdateAddStar()
    {
    }

    //remove star 처리 루틴
    private void UpdateDelItem()
    {
    }

    //all remove star 처리 루틴
    private void UpdateDelAllItem()
    {
        // Initialises lazily when called before Unity has run Start.
        if (m_StarSlot[0] == null)
        {
            Start();
        }
        for (int i = 0; i < 5; ++i)
        {
            if (m_StarSlot[i].active == true)
            {
                // 별 슬롯을 비활성화
                NGUITools.SetActive(m_StarSlot[i], false);
            }
        }
    }
}
