/*
 * Links the community event tab to the rest of the lobby. Activating the tab requests the message
 * list from the server. OnControlAwake forwards OnAwake to the gift grid, and an event click asks
 * the top menu to switch to community mode.
 */
using UnityEngine;

public class CommunityEventReceiver : MonoBehaviour
{
    private GameObject m_TopMenu;   //이벤트 메뉴	
    private GameObject m_ScrollGrid;   // 이벤트   스크롤뷰 그릿

    void Start()
    {
        // Found by name in Start; GameObject.Find only finds active objects, and a missing object
        // makes the matching handler do nothing.
        m_TopMenu    = GameObject.Find("CommonTopMenuPrefab");
        m_ScrollGrid = GameObject.Find("GiftGrid");
    }

    void Update()
    {
    }

    void OnTabActive()
    {
        {
            // The list request carries the account token, the user id and the platform player key.
            REQ_LIST_MSG_V31 msg = new REQ_LIST_MSG_V31();
            msg.accesstoken = Global.Account.AccessToken;
            msg.userid = Global.Player.UserID;
            msg.playerkey = Global.PlatformHandler.PlayerKey();
            QUseNetworkHelper.Get.SendListMsg(msg);
        }
    }

    void OnControlAwake()
    {
        if (null != m_ScrollGrid)
        {
            m_ScrollGrid.SendMessage("OnAwake");
        }
    }

    void OnEventClick(GameObject sendObj)
    {
        if (null != m_TopMenu)
        {
            // The requested panel is passed as the SendMessage argument; the clicked object is not
            // used.
            m_TopMenu.SendMessage("OnTabChangeRequest", TopMenuEvent.TopMenuPanelType.MODE_COMMUNITY);
        }
    }
}
