/*
 * One invite row: it shows the friend's shortened name and disables the invite button if that
 * friend was already invited.
 */
using UnityEngine;

public class InviteItem : MonoBehaviour
{
	public FriendData friendData = null;

	private UILabel NameLabel = null;
	private UIButton InviteButton = null;

	void Init()
	{
		GameObject obj = Global.Util.GetChild(gameObject, "Label_String");
		if(obj != null)
		{
			NameLabel = obj.GetComponent<UILabel>();
		}

		InviteButton = GetComponentInChildren<UIButton>();
	}

	public void SetData(FriendData data)
	{
		Init();

		friendData = data;

		if(null != NameLabel)
		{
			NameLabel.text = data.shotName_220(NameLabel);
		}

		// 이미 초대한 친구
		if(data.isInvite)
		{
			OffButton();
		}
	}

	// 초대 버튼 끄기
	public void OffButton()
	{
		// OffButton can run before SetData, so it looks up the button itself when it is missing.
		if(null == InviteButton)
		{
			Init();
		}

		if(null != InviteButton)
		{
			InviteButton.isEnabled = false;
		}
	}
}
