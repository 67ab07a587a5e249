/*
 * Shows one shared modal box in one of two layouts. EmptyMessageBox is used for OK_MODE and hides
 * itself after m_DestoryTime seconds; MBMessageBox is used for the other types. SendMsg resolves
 * or takes the text, activates the right layout, sets the type and stores a single callback. It
 * then puts the box at a fixed z depth. Setting messageType, and the box becoming enabled, both
 * call ResetButtonPosition to show the buttons and input for that type. A CommonMessageBoxBtn
 * click hides the box and calls Receive, which runs the stored callback once.
 */
using UnityEngine;
using System;

// 메시지 박스의 콜백 함수.
// EmptyMessageBox : Ok 버튼만 있는 메시지 함.
// MessageBox : Ok, Cancel 버튼이 있는 메시지 함.

public class CommonMessageBox : MonoBehaviour
{
    /// <summary>
    /// isOk carries the clicked button's value to whoever opened the box.
    /// </summary>
    public delegate void OnDelegateEvenHandler(bool isOk);
    // 콜백 함수에 대한것. (상속 받아서 다수의 Receive 함수 처리 불가능함.)
    private OnDelegateEvenHandler m_OnDelegateEvenHandler;

    //표시해줄 타입 변수
    public enum MessageType
    {
        OK_MODE = 0,
        OK_MESSAGE_MODE = 1,
        CANCLE_MODE = 2,
        INPUT_MODE = 3,
    }

    /// <summary>
    /// Time.time when the box was last shown or enabled; Update measures the auto-hide delay from
    /// it.
    /// </summary>
    private float m_Elapse;
    /// <summary>
    /// Seconds before an OK_MODE box hides itself; 0 turns auto-hide off.
    /// </summary>
    public float m_DestoryTime = 2.0f;

    private GameObject m_OkButton;
    private GameObject m_CancleButton;
    private GameObject m_MbOkButton;
    private GameObject m_EmptyMessageBox;
    private GameObject m_MessageBox;
    private MessageType m_MessageType; // 타입

    public MessageType messageType
    {
        set
        {
            m_MessageType = value;

            ResetButtonPosition();
        }
        get
        {
            return m_MessageType;
        }
    }

    // Input Control
    public GameObject m_Input = null;
    public UILabel m_InputLabel = null;
    public UIInput m_UIInput =null; 

    /// <summary>
    /// Found once by tag and cached; while no CommonPanel object exists, Instance returns null and
    /// the lookup is retried on the next call.
    /// </summary>
    private static CommonMessageBox m_CommonMessageBox = null;
    public static CommonMessageBox Instance
    {
        get
        {
            if (null == m_CommonMessageBox)
            {
                GameObject commonPanelPrefab = GameObject.FindWithTag("CommonPanel");
                if (null != commonPanelPrefab)
                {
                    GameObject commonMessageObject = Global.Util.GetChild(commonPanelPrefab, "CommonMessageBox");
                    m_CommonMessageBox = commonMessageObject.GetComponent<CommonMessageBox>();
                }
            }
            return m_CommonMessageBox;
        }
    }

    /// <summary>
    /// The named children must exist, since .gameObject is read directly from each FindChild
    /// result.
    /// </summary>
    private void init()
    {        
        //자식객체 얻어서 캐싱
        m_MessageBox = gameObject.transform.FindChild("MBMessageBox").gameObject;
        m_EmptyMessageBox = gameObject.transform.FindChild("EmptyMessageBox").gameObject;

        m_OkButton = m_MessageBox.transform.FindChild("MBOkButton").gameObject;
        m_CancleButton = m_MessageBox.transform.FindChild("MBCancleButton").gameObject;
        m_MbOkButton = m_MessageBox.transform.FindChild("OkButton").gameObject;

        m_Input = Global.Util.GetChild(gameObject, "Input");
        m_UIInput = m_Input.GetComponent<UIInput>();
        m_InputLabel = m_Input.GetComponentInChildren<UILabel>();
    }

    void Start()
    {
        init();
    }

    // Update is called once per frame
    void Update()
    {
        // Only the OK-only layout closes by itself; the other layouts wait for a button.
        if (messageType != MessageType.OK_MODE)
        {
            return;
        }

        if (m_DestoryTime == 0.0f)
        {
            return;
        }

        // For example, a box shown at Time.time 10 with m_DestoryTime 2 hides on the first frame
        // after 12 seconds.
        if (Time.time - m_Elapse > m_DestoryTime)
        {
            NGUITools.SetActive(gameObject, false);
        }
    }

    /// <summary>
    /// The string overload sets z to -1030, and the following line then overrides it with
    /// fZLocalPos.
    /// </summary>
    public void SendMsg(eMessage msgID, float fZLocalPos = -1030.0f, MessageType msgType = MessageType.OK_MODE, Action<bool> ReceiveFun = null)
    {
        QDataMessage data =
            GaldeVioDataMgr.Get.FindMessage((int)msgID);
        // An unknown id logs and returns, so no box opens and ReceiveFun is never registered or
        // called.
        if (data == null)
        {
            Debug.Log("not find QDataMessage " + msgID);
            return;
        }

        SendMsg(data.Context, msgType, ReceiveFun);
        SetLocalPosition(fZLocalPos);        
    }

    public void SendMsg(eMessage msgID, MessageType msgType = MessageType.OK_MODE, Action<bool> ReceiveFun = null)
    {        
        QDataMessage data =
            GaldeVioDataMgr.Get.FindMessage((int)msgID);
        if (data == null)
        {
            Debug.Log("not find QDataMessage " + msgID);
            return;
        }

        SendMsg(data.Context, msgType, ReceiveFun);
        SetLocalPosition(-1030.0f);


    }

    // MessageBox 에서 본함수 실행하면 됨.
    public void SendMsg(string msg, MessageType msgType = MessageType.OK_MODE, Action<bool> ReceiveFun = null)
    {
        Debug.Log("SendMsg");
        // Covers SendMsg being called before Start has run init.
        if (m_EmptyMessageBox == null)
        {
            init();
        }

        // Activating the box runs OnEnable, which resets the buttons for the previous type; the
        // messageType setter below resets them again for the new one.
        NGUITools.SetActive(gameObject, true);
        m_Elapse = Time.time;

        // 표시할 객체, 숨겨질 객체를 가지고 있음
        GameObject DisplayObject = null; //해당 Type에 따라 결정.
        GameObject HideObject = null;//해당 Type에 따라 결정

        //  타입에 따른 메시지 박스 선택
        switch (msgType)
        {
            case MessageType.OK_MODE:
                DisplayObject = m_EmptyMessageBox;
                HideObject = m_MessageBox;
                
                break;
            case MessageType.OK_MESSAGE_MODE:  
            case MessageType.CANCLE_MODE:
            case MessageType.INPUT_MODE:
                DisplayObject = m_MessageBox;
                HideObject = m_EmptyMessageBox;
                break;
        }

        // 해당 타입으로 출력 되도록 Active 설정 변경.
        NGUITools.SetActive(HideObject, false);   
        NGUITools.SetActive(DisplayObject, true);
        // The setter runs ResetButtonPosition now that the right layout is active.
        messageType = msgType;

        // 메시지 라벨 설정.
        UILabel label = DisplayObject.transform.FindChild("Message").GetComponent<UILabel>();
        label.text = msg;

        //콜백 설정.
        if (ReceiveFun != null)
        {
            // Only one callback is held, so opening a new box before the previous one was answered
            // drops the earlier callback.
            m_OnDelegateEvenHandler = new OnDelegateEvenHandler(ReceiveFun);
        }
        else
        {
            m_OnDelegateEvenHandler = null;
        }

        SetLocalPosition(-1030.0f);
    }

    private void ResetButtonPosition()
    {        
        // In OK_MODE, MBMessageBox is hidden, so its buttons are left as they are.
        if (messageType == MessageType.OK_MODE)
        {
            return;
        }

        bool setActiveOkCancle = false;
        bool setActiveMbOkButton = false;
        bool setActiveUIInput = false;
        switch (m_MessageType)
        {
            // OK_MESSAGE_MODE shows only the single OK button; CANCLE_MODE shows OK and Cancel;
            // INPUT_MODE shows OK, Cancel and the input field.
            case MessageType.OK_MESSAGE_MODE:
                setActiveMbOkButton = true;
                break;

            case MessageType.CANCLE_MODE:
                setActiveOkCancle = true;
                break;

            case MessageType.INPUT_MODE:
                setActiveOkCancle = true;
                setActiveUIInput = true;
                break;
        }
        //Button 처리
        if (m_OkButton != null)
            NGUITools.SetActive(m_OkButton, setActiveOkCancle);

        if (m_CancleButton != null)
            NGUITools.SetActive(m_CancleButton, setActiveOkCancle);

        if (m_Input != null)
            NGUITools.SetActive(m_Input, setActiveUIInput);

        if (m_MbOkButton != null)
            NGUITools.SetActive(m_MbOkButton, setActiveMbOkButton);
    }

    //Active가 바뀔때 호출(해당 객체가 활성화 될때 사용함.)
    void OnEnable()
    {
        // Re-enabling restarts the auto-hide timer.
        m_Elapse = Time.time;

        ResetButtonPosition();
    }

    public void SetInputString(string str)
    {
        if (null == m_InputLabel)
        {
            init();
        }
        m_InputLabel.text = str;
    }

    public string GetInputString()
    {
        if(null == m_InputLabel)
        {
            init();
        }
        return m_InputLabel.text;
    }

    public void SetInputMaxChar(int num)
    {
        if (null == m_UIInput)
        {
            init();
        }
        m_UIInput.characterLimit = num;
    }

    // 버튼 클릭시 CommonMessageBoxBtn 에서 호출 : 등록된 콜백 함수 실행.
    public void Receive(bool isOk)
    {
        // The callback is cleared before it runs, so a callback that opens another box keeps the
        // new callback instead of having it wiped afterwards.
        OnDelegateEvenHandler handler = m_OnDelegateEvenHandler;
        m_OnDelegateEvenHandler = null;
        if (handler != null)
        {
            handler(isOk);
        }
    }

    public void SetLocalPosition(float fZ)
    {
        // Only z changes; x and y keep their current values.
        transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, fZ);
    }
}
