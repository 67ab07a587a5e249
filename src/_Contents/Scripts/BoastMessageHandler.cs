/*
 * Short popup that shows a message built from a friend name, then hides itself one second after
 * BoastMessagePop.
 */
using UnityEngine;

public class BoastMessageHandler : MonoBehaviour 
{

	public UILabel boastMessageLabel;
	private string friendname;

	void Start () 
	{
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;		
	}
	
	void Update () 
	{
	}
	
	public void BoastMessagePop(string mfriendname)
	{
		friendname = mfriendname;
		SetLabelData();
		gameObject.SetActiveRecursively(true);
		// Hiding keeps the root active, so the panel can pop up again.
		Invoke("CloseBoastMessage", 1.0f);
	}
	
	//라벨 데이터 셋팅
	void SetLabelData()
	{
		QDataMessage message = GaldeVioDataMgr.Get.FindMessage(76);
		boastMessageLabel.text = string.Format(message.Context, friendname);
	}
	
	void CloseBoastMessage()
	{
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;		
	}
}
