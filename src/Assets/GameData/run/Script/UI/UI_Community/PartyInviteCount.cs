using UnityEngine;

/// <summary>
/// Party Invite Count 처리
/// </summary>
public class PartyInviteCount : MonoBehaviour {


    private UILabel label_inviteCount;  // 초대자 수 라벨
    private GameObject backgroundObj;   // 초대자 수 배경
    private int oldCount;               // 이전 카운트

    public PartyInviteCount(){}

    // Use this for initialization
    void Start () {
	
	}

    /// <summary>
    /// 초기화
    /// </summary>
	void Init() {

        backgroundObj = Global.Util.GetChild(gameObject, "BackGround");

        label_inviteCount = GetComponentInChildren<UILabel>();
	}

    /// <summary>
    /// 새로 표시 합니다.
    /// </summary>
    public void UpdateString()
    {
        // Children are looked up on first use. If no label is found, nothing is shown or changed.
        if (null == label_inviteCount)
        {
            Init();
        }

        if (null != label_inviteCount)
        {
            NGUITools.SetActive(gameObject, true);

            // Zero hides the background and clears the text.
            if (Global.Player.GetPartyInviteCount() == 0)
            {
                if (backgroundObj != null) { NGUITools.SetActive(backgroundObj, false); }
                label_inviteCount.text = string.Empty;
            }
            else
            {
                if (backgroundObj != null) { NGUITools.SetActive(backgroundObj, true); }
                // Padded to two digits, e.g. 3 shows as "03".
                label_inviteCount.text = string.Format("{0:D2}", Global.Player.GetPartyInviteCount());
            }
        }
    }

	// Update is called once per frame
	void Update () 
    {        
        // oldCount starts at 0, so nothing is drawn until the count first differs from zero.
        if (oldCount != Global.Player.GetPartyInviteCount())
        {
            UpdateString();
            oldCount = Global.Player.GetPartyInviteCount();
        }
	}
}
