/*
 * Controls a popup named "Boast" that is found by name in the scene. It is hidden at Start and
 * shown on click with a message built from message 40 and the text of the friendName label, and a
 * friend message is then sent through the shared manager. GetSplitString is a second formatter
 * that replaces a brace placeholder by scanning the characters one by one.
 */
using UnityEngine;

using System;

public class BoastEventHandler : MonoBehaviour
{
    private GameObject boastObj = null;

    // Use this for initialization
    void Start()
    {
        // GameObject.Find only finds active objects, so Boast must be active when this Start runs;
        // once it is hidden, the cached reference is the only handle to it.
        boastObj = GameObject.Find("Boast");
        if (boastObj != null)
        {
            boastObj.active = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        if (boastObj != null)
        {
            boastObj.active = true;
            // Only z changes; x and y keep the popup's current position.
            boastObj.transform.position = new Vector3(boastObj.transform.position.x , boastObj.transform.position.y , -1);

            SetBoastText();
        }

        // 친구에게 공유
        QKakaoDummyMgr.Instance.SendFriendSendMessage();
    }

    void SetBoastText()
    {
        GameObject boastMsgObj = GameObject.Find("BoastLable");
        boastMsgObj.GetComponent<UILabel>().text = GetFormatMsg();
    }

    string GetFormatMsg()
    {
        QDataMessage rec_message = GaldeVioDataMgr.Get.FindMessage(40);
        GameObject friendNameObj = GameObject.Find("friendName");
        string friendName = friendNameObj.GetComponent<UILabel>().text;
        // The message text is used as a format string whose {0} receives the friend name.
        string output = string.Format(rec_message.Context, friendName);

        return output;
    }

    public enum SEARCH_TYPE
    {
        FIND_START, FIND_LOOP, FIND_END
    }

    /// <summary>
    /// Walks the message once in three states: copy until '{' and write the friend name there; drop
    /// everything up to '}'; then copy until '.', write a newline in its place and start over. E.g.
    /// "Hi {name}. Go" gives "Hi " + friend + "\n Go". The name between the braces is ignored, and
    /// a '.' before any placeholder is kept.
    /// </summary>
    string GetSplitString()
    {
        //SprintText에서 name변수 포맷 스트링이 {name}이런 식으로 되어 있어서, 아래와 같이 문자열을 변환함
        GameObject friendNameObj = GameObject.Find("friendName");
        string friendName = friendNameObj.GetComponent<UILabel>().text;
        QDataMessage rec_message = GaldeVioDataMgr.Get.FindMessage(40);

        SEARCH_TYPE type = SEARCH_TYPE.FIND_START;

        string orgString = rec_message.Context;
        string retString = string.Empty;

        char chTarget;

        foreach (char ch in orgString)
        {
            switch (type)
            {
                case SEARCH_TYPE.FIND_START:
                    {
                        chTarget = '{';
                        if (ch.CompareTo(chTarget) == 0)
                        {
                            retString += friendName;
                            type = SEARCH_TYPE.FIND_LOOP;
                        }
                        else
                        {
                            retString += ch.ToString();
                        }
                        break;
                    }

                case SEARCH_TYPE.FIND_LOOP:
                    {
                        chTarget = '}';
                        if (ch.CompareTo(chTarget) == 0)
                        {
                            type = SEARCH_TYPE.FIND_END;
                        }
                        else continue;
                        break;
                    }

                case SEARCH_TYPE.FIND_END:
                    {
                        chTarget = '.';
                        if (ch.CompareTo(chTarget) == 0)
                        {
                            string n = "\n";
                            retString += n;
                            type = SEARCH_TYPE.FIND_START;
                        }
                        else
                        {
                            retString += ch.ToString();
                        }
                        break;
                    }
            }
        }

        return retString;
    }

    /// <summary>
    /// Returns the cached popup, which is null if none was found at Start.
    /// </summary>
    public GameObject GetBoastObject()
    {
        return boastObj;
    }
}
