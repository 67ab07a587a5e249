using UnityEngine;
using System.Collections.Generic;

public class GiftGrid : MonoBehaviour
{
	public	GameObject	GiftItemObj;
	
	void Start()
	{
	
	}

	public void CreateGiftList()
	{
		GameObject itemObj = GiftItemObj;
		
		ScrollViewMng svm = gameObject.GetComponent<ScrollViewMng>();
		List<MsgData> msgDataList = Global.Player.MsgList;
		// The old items are cleared before the empty check, so an empty message list leaves an
		// empty view.
		svm.ResetScrollView();
		svm.ResetPosition();
		if (msgDataList == null || msgDataList.Count == 0)
		{
			return;
		}

		bool bEnableCollider = true;
		// The threshold counts the whole message list, including Chat and undefined entries
		// skipped below.
		if (msgDataList.Count < 4)
		{
			bEnableCollider = false;
		}

		// index counts only the items actually added, so skipped messages leave no gaps.
		int index = 0;
		UIGrid GiftGridObj = GetComponent<UIGrid>();
		foreach (MsgData msgData in msgDataList)
		{
			if( msgData.MsgType == (int)eMessageType.Chat 
			    || Global.Util.IsUndefinedMsgType((eMessageType)msgData.MsgType) )
			    continue;

			GameObject giftObj = svm.AddPrefab(itemObj);

			if(null == giftObj)
				continue;

			BoxCollider iCollider = giftObj.GetComponent<BoxCollider>();
			if(iCollider != null)
				iCollider.enabled = bEnableCollider;
			// Items stack downward: with cellHeight 100, the third added item sits at y = -200.
			giftObj.transform.localPosition = new Vector3(0, -index * GiftGridObj.cellHeight, transform.localPosition.z);

			GiftItem giftItem = giftObj.GetComponent<GiftItem>();
			giftItem.SetData(msgData);

			//	Event
			CommunityEventHandler[] handler = giftObj.GetComponentsInChildren<CommunityEventHandler>();
			foreach(CommunityEventHandler handlerObj in handler)
			{
				handlerObj.panelObj = gameObject;
				handlerObj.msgData = msgData;
			}
			++index;
		}
	}
	
	void Update()
	{
	}
}
