/*
 * Builds the list of friends to invite from InviteFriendDataList, one InviteItem row per friend,
 * stacked downward by the grid's cellHeight. Each row's CommunityEventHandlers are pointed back at
 * this grid and that friend.
 */
using UnityEngine;
using System.Collections.Generic;

public class InviteGrid : MonoBehaviour
{
	public	GameObject	InviteItemObj;

	private bool bCreated = false;

	// 초대할 친구 목록 생성
	public void CreateInviteList(bool reset)
	{
		// Without reset, a second call keeps the rows already built.
		if(false == reset && bCreated)
		{
			return;
		}

		ScrollViewMng svm = gameObject.GetComponent<ScrollViewMng>();
		List<FriendData> friendDataList = Global.Player.FriendInfo.InviteFriendDataList;
		svm.ResetScrollView();
		svm.ResetPosition();
		bCreated = true;
		// bCreated is set before this check, so an empty list still counts as built.
		if (friendDataList == null || friendDataList.Count == 0)
		{
			return;
		}

		bool bEnableCollider = true;
		// With fewer than 4 friends, every row's BoxCollider is turned off.
		if (friendDataList.Count < 4)
		{
			bEnableCollider = false;
		}

		int index = 0;
		UIGrid InviteGridObj = GetComponent<UIGrid>();
		foreach (FriendData friendData in friendDataList)
		{
			GameObject inviteObj = svm.AddPrefab(InviteItemObj);

			if(null == inviteObj)
				continue;

			BoxCollider iCollider = inviteObj.GetComponent<BoxCollider>();
			if(iCollider != null)
				iCollider.enabled = bEnableCollider;
			// Row index 2 with cellHeight 100 is placed at y = -200.
			inviteObj.transform.localPosition = new Vector3(0, -index * InviteGridObj.cellHeight, transform.localPosition.z);

			InviteItem inviteItem = inviteObj.GetComponent<InviteItem>();
			inviteItem.SetData(friendData);

			//	Event
			CommunityEventHandler[] handler = inviteObj.GetComponentsInChildren<CommunityEventHandler>();
			foreach(CommunityEventHandler handlerObj in handler)
			{
				handlerObj.panelObj = gameObject;
				handlerObj.friendData = friendData;
			}
			++index;
		}
	}

	public GameObject GetInviteItem(string friendID)
	{
		// Searches direct children only, matching friendData.m_Key, and returns null if no row
		// matches.
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform child = transform.GetChild(i);
			InviteItem item = child.GetComponent<InviteItem>();
			if (null != item && null != item.friendData)
			{
				if (item.friendData.m_Key == friendID)
				{
					return child.gameObject;
				}
			}
		}

		return null;
	}
}
