/*
 * Shows one gift message in a list row: SetData keeps the MsgData and writes its text to the
 * Label_String child label, which it looks up on first use.
 */
using UnityEngine;

public class GiftItem : MonoBehaviour
{
	public MsgData MsgData = null;

	private UILabel MsgLabel = null;

	void Init()
	{
		GameObject obj = Global.Util.GetChild(gameObject, "Label_String");
		if(obj != null)
		{
			MsgLabel = obj.GetComponent<UILabel>();
		}
	}

	public void SetData(MsgData inMsgData)
	{
		if(null == MsgLabel)
		{
			Init();
		}

		MsgData = inMsgData;

		if(null != MsgLabel)
		{
			MsgLabel.text = inMsgData.Message;
		}
	}
}
