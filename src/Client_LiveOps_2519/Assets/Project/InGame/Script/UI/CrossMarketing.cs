/*
 * Controls a cross-marketing panel whose children are shown or hidden together. Awake hides them
 * and fills the next and cancel labels from the UI text table. Either Open overload then reveals
 * the panel, and CrossMarketingButtonEvent hides it again.
 */
using UnityEngine;

public class CrossMarketing : MonoBehaviour
{
	public UnityEngine.GameObject TitleMessage;
	public UnityEngine.GameObject EventMessage;
	
	public UnityEngine.GameObject NextButtonLabel;
	public UnityEngine.GameObject CancelButtonLabel;

	/// <summary>
	/// Starts as a new object rather than null, so the next button's null check passes even before
	/// Open(info, depth) has supplied an event.
	/// </summary>
	public EventInfo EventInfomation = new EventInfo();

    public float DepthValue;

    // Use this for initialization
    void Awake ()
	{
		AllActive (false);
		
		// 다음
		SetUITextMsg(eUIText.Event_NextButtonLabel, NextButtonLabel);
		// 닫기
		SetUITextMsg(eUIText.Event_CancelButtonLabel, CancelButtonLabel);
	}
	
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void AllActive( bool isActive )
	{
		for( int iCount = 0; iCount < transform.childCount; ++iCount )
		{
			UnityEngine.Transform trTransform = transform.GetChild(iCount);
			NGUITools.SetActive(trTransform.gameObject, isActive);
		}
	}

	void SetUITextMsg(eUIText msg, UnityEngine.GameObject obj)
	{
		if( obj == null )
		{
			return;
		}
		UILabel labelMsg = obj.GetComponent<UILabel>();
		if( labelMsg == null )
		{
			return;
		}
		QDataUIText pDataUIText = GaldeVioDataMgr.Get.FindUIText(msg);
		if ( null == pDataUIText )
		{
			// A missing text entry blanks the label instead of leaving the prefab text.
			labelMsg.text = string.Format( "" );
			return;
		}			
		
		labelMsg.text = string.Format( pDataUIText.Context );	
	}

	void SetUITextMsg(string msg, UnityEngine.GameObject obj)
	{
		if( obj == null )
		{
			return;
		}
		UILabel labelMsg = obj.GetComponent<UILabel>();
		if( labelMsg == null )
		{
			return;
		}

		labelMsg.text = msg;	
	}
	
	public void Open()
	{
		// The panel stays hidden if WindRunnerReward is nonzero or IsCrossMarketingPlay is false.
		if (Global.Player.WindRunnerReward != 0)
		{
			return;
		}
		
		if (Global.Player.IsCrossMarketingPlay == false)
		{
			return;
		}
		
		AllActive (true);
	}

	public void Open(EventInfo info, float depth)
	{
        // Depth is stored before the null check, so a null info still updates it while the panel
        // stays hidden.
        DepthValue = depth;
		if (info == null)
		{
			return;
		}

		EventInfomation = info;

		AllActive(true);

		SetUITextMsg(EventInfomation.EventTitle, TitleMessage);
		SetUITextMsg(EventInfomation.EventContent, EventMessage);
	}
}
