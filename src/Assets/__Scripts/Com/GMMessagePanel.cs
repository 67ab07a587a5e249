/*
 * Shows one message in a panel. The fixed label texts are filled once from the UI text table.
 * SetData stores the message, hands it to every CommunityEventHandler under the panel and shows
 * its text.
 */
using UnityEngine;

public class GMMessagePanel : MonoBehaviour
{

	private UILabel TitleLabel = null;
	private UILabel AcceptLabel = null;
	private UILabel DeleteLabel = null;
	private UILabel MsgLabel = null;

	private bool bInit = false;
	public MsgData MsgData = null;

	void Start()
	{
	}

	void Init()
    {
        // Runs once; later calls return here, so the fixed label texts are set a single time.
        if (bInit) return;

		bInit = true;

		GameObject obj = Global.Util.GetChild(gameObject, "Label_Title");
		if(obj != null)
		{
			TitleLabel = (UILabel)obj.GetComponent(typeof(UILabel));
			// Each label is set only when its child, its component and its UI text all exist.
			QDataUIText uitext = Global.GameData.FindUIText((eUIText)182);
			if(uitext != null)
			{
				if(null != TitleLabel)
				{
					TitleLabel.text = uitext.Context;
				}
			}
		}


		obj = Global.Util.GetChild(gameObject, "Label_Accept");
		if(obj != null)
		{
			AcceptLabel = (UILabel)obj.GetComponent(typeof(UILabel));
			QDataUIText uitext = Global.GameData.FindUIText((eUIText)124);
			if(uitext != null)
			{
				if(null != AcceptLabel)
				{
					AcceptLabel.text = uitext.Context;
				}
			}
		}
		
		obj = Global.Util.GetChild(gameObject, "Label_Delete");
		if(obj != null)
		{
			DeleteLabel = (UILabel)obj.GetComponent(typeof(UILabel));
			QDataUIText uitext = Global.GameData.FindUIText((eUIText)168);
			if(uitext != null)
			{
				if(null != DeleteLabel)
				{
					DeleteLabel.text = uitext.Context;
				}
			}
		}
		
		obj = Global.Util.GetChild(gameObject, "Label_Info");
		if(obj != null)
		{
			MsgLabel = (UILabel)obj.GetComponent(typeof(UILabel));
			if(null != MsgLabel)
			{
				// The info label stays blank until SetData fills it.
				MsgLabel.text = string.Empty;
			}
		}
	}
	
	void FindControl()
	{
		GameObject obj = Global.Util.GetChild(gameObject, "Label_Title");
		if(obj != null)
		{
			TitleLabel = (UILabel)obj.GetComponent(typeof(UILabel));
		}
		
		
		obj = Global.Util.GetChild(gameObject, "Label_Accept");
		if(obj != null)
		{
			AcceptLabel = (UILabel)obj.GetComponent(typeof(UILabel));
		}
		
		obj = Global.Util.GetChild(gameObject, "Label_Delete");
		if(obj != null)
		{
			DeleteLabel = (UILabel)obj.GetComponent(typeof(UILabel));
		}
		
		obj = Global.Util.GetChild(gameObject, "Label_Info");
		if(obj != null)
		{
			MsgLabel = (UILabel)obj.GetComponent(typeof(UILabel));
			if(null != MsgLabel)
			{
				MsgLabel.text = string.Empty;
			}
		}
	}
	
	public void SetData(MsgData inMsgData)
	{
		Init ();
		
		MsgData = inMsgData;

		// Finds the labels again and clears the message text, so the text must be set after this
		// call, as it is below.
		FindControl();

		// Every active handler on this object or its children gets the same message, so each one
		// acts on it.
		CommunityEventHandler[] handler = gameObject.GetComponentsInChildren<CommunityEventHandler>();
		foreach(CommunityEventHandler handlerObj in handler)
		{
			handlerObj.msgData = inMsgData;
		}

		if (null != MsgLabel)
		{
			MsgLabel.text = inMsgData.Message;
		}
	}
}
