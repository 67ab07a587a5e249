/*
 * Rebuilds the party invite list. CreatePartyInviteList clears the scroll view and adds one
 * partyInviteItemPrefab instance per party invite message in Global.Player.MsgList. It stacks the
 * items one cell height apart going down, and gives each item, and its CommunityEventHandler
 * children, the message and this panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartyInviteGrid : MonoBehaviour {

    public GameObject    partyInviteItemPrefab;

	void Start () {
	}

    /// <summary>
    /// 파티 초대 리스트 생성
    /// </summary>
    public void CreatePartyInviteList()
    {
        GameObject itemPrefab = partyInviteItemPrefab;
        ScrollViewMng scrollView = gameObject.GetComponent<ScrollViewMng>();
        List<MsgData> msgList = Global.Player.MsgList;

        scrollView.ResetScrollView();
        scrollView.ResetPosition();

        // A null list still leaves the scroll view cleared and reset.
        if (null == msgList) { return; }


        bool colliderEnable = true;
        // Colliders are switched off when the whole message list has fewer than 4 entries. That
        // count includes messages of other types, not only the invites shown.
        if (msgList.Count < 4)
        {
            colliderEnable = false;
        }

        int i = 0;
        UIGrid grid = GetComponent<UIGrid>();
        foreach (MsgData data in msgList)
        {
            if ((int)eMessageType.PartyInvite != data.MsgType)
            {
                continue;
            }

            GameObject newItem = scrollView.AddPrefab(itemPrefab);
            if (null == newItem)
            { continue; }

            BoxCollider boxc = newItem.GetComponent<BoxCollider>();
            if (boxc != null)
            {
                boxc.enabled = colliderEnable;
            }

            // i counts only the invites added, so invite n sits at y = -n * cellHeight. With a
            // cellHeight of 100, the third invite is at -200.
            newItem.transform.localPosition = new Vector3(0, i * -grid.cellHeight, transform.localPosition.z);

            PartyInviteItem item = newItem.GetComponent<PartyInviteItem>();
            item.SetData(data);


            // CommunityEventHandler에 넘겨 줍니다.
            CommunityEventHandler[] compos = newItem.GetComponentsInChildren<CommunityEventHandler>();
            foreach (CommunityEventHandler comp in compos)
            {
                comp.panelObj = this.gameObject;
                comp.msgData = data;
            }

            ++i;
        }

    }

	void Update () {
	
	}

}
