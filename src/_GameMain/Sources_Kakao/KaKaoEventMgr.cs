/*
 * Relays string payloads into static C# events. Each public method raises its matching event with
 * the received string and does nothing when no handler is subscribed. Awake renames the GameObject
 * to the class name and keeps it across scene loads. Because the events are static, subscribers
 * stay attached regardless of which instance raises them.
 */
using UnityEngine;
using LitJson;
using System;

public class KaKaoEventMgr : MonoBehaviour
{
    public static event Action<string> KaKaoLoginEvent;
    public static event Action<string> KaKaoLogOutEvent;
    public static event Action<string> KaKaoLocalUserEvent;
    public static event Action<string> KaKaoFriendInfoEvent;
    public static event Action<string> KaKaoSendMessageEvent;
    public static event Action<string> KaKaoRegisterEvent;

    void Awake()
    {
        gameObject.name = this.GetType().ToString();
        DontDestroyOnLoad(this);
    }

    public void KaKaoLogin(string strData)
    {
        if (KaKaoLoginEvent != null)
        {
            KaKaoLoginEvent(strData);
        }
    }

    public void KaKaoLogOut(string strData)
    {
        if (KaKaoLogOutEvent != null)
        {
            KaKaoLogOutEvent(strData);
        }
    }

    public void LocalUser(string strData)
    {
        if (KaKaoLocalUserEvent != null)
        {
            KaKaoLocalUserEvent(strData);
        }
    }

    public void KaKaoFriendInfo(string strData)
    {
        if (KaKaoFriendInfoEvent != null)
        {
            KaKaoFriendInfoEvent(strData);
        }
    }

    public void KaKaoSendMessage(string strData)
    {
        if (KaKaoSendMessageEvent != null)
        {
            KaKaoSendMessageEvent(strData);
        }
    }

    public void KaKaoRegister(string strData)
    {
        if (KaKaoRegisterEvent != null)
        {
            KaKaoRegisterEvent(strData);
        }
    }
}
