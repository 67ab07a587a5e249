/*
 * Shows one of its labels to mirror the player's group-accept flag, and on click toggles that flag
 * and sends the new option settings to the server.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomEventHandler : MonoBehaviour
{
    private bool _value = false;
    public List<GameObject> Labels;
    /// <summary>
    /// False shows Labels[0] and true shows Labels[1], hiding the rest; for example, with three
    /// labels, true hides labels 0 and 2.
    /// </summary>
    public bool Value 
    { 
        get
        {
            return _value;
        }
        set
        {
            _value = value;

            int index = 0;
            if (_value)
            {
                index = 1;
            }

            for (int i = 0; i < Labels.Count; ++i)
            {
                if(i != index)
                    NGUITools.SetActive(Labels[i], false);
                else
                    NGUITools.SetActive(Labels[i], true);
            }
        }
    }

    void Start()
    {
        Value = Global.Player.AcceptableGroup;
    }

    void Update()
    {
    }

    void OnAwake()
    {
        Value = Global.Player.AcceptableGroup;
    }

    void OnClick()
    {
        Value = !Value;

        Global.Player.AcceptableGroup = Value;
        // 업데이트 정보 저장하기
        REQ_OPTION order = new REQ_OPTION();
        order.userid = Global.Player.UserID;
        order.accesstoken = Global.Account.AccessToken;
        // The message flag is sent unchanged alongside the new group flag.
        order.acceptmsg = Global.Player.AcceptableMsg;
        order.acceptgroup = Global.Player.AcceptableGroup;
        QUseNetworkHelper.Get.SendOption(order);
    }
}
