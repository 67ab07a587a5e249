/*
 * Confirmation popup asking whether to boast to a named friend. BoastCheckPop stores the name,
 * fills the labels and shows the panel. OnOK hands off to the rank-change and boast-message
 * panels, and every path through it ends by hiding the popup one second later through OnCancel.
 */
using UnityEngine;

public class BoastCheckHandler : MonoBehaviour 
{
	public UILabel 		checkTitleLabel;
	public UILabel 		okLabel;
	public UILabel 		cancelLabel;
	private string		friendname = string.Empty;

	void Start () 
	{
		// Hides every child but re-enables the root, so this component stays active and the popup
		// can be shown again later.
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;		
	}
	
	void Update () 
	{

	}
	
	public void BoastCheckPop(string mfriendname)
	{
		friendname = mfriendname;
		SetLabelData();
		gameObject.SetActiveRecursively(true);
	}
	
	//라벨 데이터 셋팅
	void SetLabelData()
	{
		QDataMessage message = GaldeVioDataMgr.Get.FindMessage(37);
		// The friend name fills the message's format placeholder; this needs FindMessage to return
		// a message.
		checkTitleLabel.text = string.Format(message.Context, friendname);
		SetUITextMsg(eUIText.OK_BUTTON, okLabel);
		SetUITextMsg(eUIText.CANCEL_BUTTON, cancelLabel);
	}

	void OnOK()
	{
		GameObject obj = GameObject.Find("IngameRankChangePanel");
		
		// Each failed lookup skips the remaining steps but still closes the popup after one
		// second.
		if(null == obj)
		{
			Invoke("OnCancel", 1.0f);
			return;
		}
		RankChangeHandler rankChangePanel = obj.GetComponent<RankChangeHandler>();
		if(null == rankChangePanel)
		{
			Invoke("OnCancel", 1.0f);
			return;
		}
		// The rank-change panel sends and closes before the boast message appears.
		rankChangePanel.SendKaKaoBoastMessage();
		rankChangePanel.RankChangeWindowClose();
		
		GameObject obj2 = GameObject.Find("IngameBoastMessagePanel");
		
		if(null == obj2)
		{
			Invoke("OnCancel", 1.0f);
			return;
		}
		
		BoastMessageHandler boastMessagePanel = obj2.GetComponent<BoastMessageHandler>();
		
		if(null == boastMessagePanel)
		{
			Invoke("OnCancel", 1.0f);
			return;
		}
		
		boastMessagePanel.BoastMessagePop(friendname);
		
		Invoke("OnCancel", 1.0f);
	}

	void OnCancel()
	{		
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;		
	}


	void SetUITextMsg(eUIText msg, UILabel label)
	{
		QDataUIText uitext = GaldeVioDataMgr.Get.FindUIText(msg);
		if(null == uitext)
		{
			// Missing UI text leaves the label empty.
			label.text = string.Format(string.Empty);
		}
		else
		{
			label.text = string.Format(uitext.Context);
		}
	}
}
