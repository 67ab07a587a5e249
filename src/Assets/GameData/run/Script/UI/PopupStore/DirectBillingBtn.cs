/*
 * Builds the address of the direct purchase page. OnClick joins player, game and device fields
 * into a key=value query string and encrypts it with SeedCs.SEED.Encrypt under szUserKey. It then
 * Base64-encodes and URL-escapes the result, appends it to Global.PayLoginUrl and activates the
 * DirectBillingBrowser on DirectBillingBrowserAnchor with that URL. Start only fills in the
 * button's labels.
 */
using UnityEngine;

using System.Security.Cryptography;
using System.Text;

public class DirectBillingBtn : MonoBehaviour {
	
	public	GameObject	DirectBillingBrowserAnchor;


    /// <summary>
    /// 16-byte key passed to the encryption in OnClick.
    /// </summary>
    byte[] szUserKey = new byte[]{0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,
                                    0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00};



	// Use this for initialization
	void Start () {
        GameObject label_obj = Global.Util.GetChild(gameObject, "DirectLabel");
        if (null != label_obj)
        {
            UILabel label = label_obj.GetComponent<UILabel>();
            if (null != label)
            {
                QDataUIText data = GaldeVioDataMgr.Get.FindUIText(eUIText.TX_DIRECT_PURCHASE);
                if (data != null)
                {
                    label.text = data.Context;
                }
            }
        }

        GameObject discount_obj = Global.Util.GetChild(gameObject, "DiscountLabel");
        if (null != discount_obj)
        {
            UILabel label = discount_obj.GetComponent<UILabel>();
            if (null != label)
            {
                // The bracketed hex prefix is an NGUI colour tag that colours the text after it.
                label.text = "[ddcd23]13";
            }
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
        string tmp;

        //////////////////////////////////////////////////////////////////////
        // encode data
        // game code
        tmp = "bk=1";           // 콘텐츠 국가 코드
        tmp += "&gc=" + Singleton<WemeInfo>.Instance.gameId;        // 게임 코드

        // payment code (direct payment)
        tmp += "&pc=7";         // 결재수단 코드 (7 => 다이렉트 결제)
        tmp += "&ci=0";

        // game id
        tmp += "&gi=" + Global.Account.WMGuid;        // 게임내 UID (wemeID)

        // user id
        tmp += "&mi=" + Global.Player.UserID;    // 게임내 UserName

        // os
        if (Application.platform == RuntimePlatform.Android)
        {
            // Android version: the text from three characters past the last "OS" up to the
            // character before the last "(". For "Android OS 4.4.2 (API-19)": "OS" is at 8, so
            // start is 11, "(" is at 17, length is 16 - 11 = 5, giving "4.4.2". If either marker
            // is absent, "1.0" is sent.
            tmp += "&os=20";    // Android
            string os_contents = SystemInfo.operatingSystem;
            int start_index = os_contents.LastIndexOf("OS");
            int end_index = os_contents.LastIndexOf("(");
            if (start_index != -1 && end_index != -1)
            {
                int length = (end_index - 1) - (start_index + 3);
                string os_version = os_contents.Substring(start_index + 3, length);
                tmp += "&ov=" + os_version;
            }
            else
            {
                tmp += "&ov=1.0";
            }


        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            tmp += "&os=10";    // iOS

            // iOS version: everything from three characters past the last "OS" to the end. For
            // "iPhone OS 8.1": "OS" is at 7, so start is 10, length is 13 - 10 = 3, giving "8.1".
            string os_contents = SystemInfo.operatingSystem;
            int start_index = os_contents.LastIndexOf("OS") + 3;
            if (start_index != -1)
            {
                int length = os_contents.Length - start_index;
                string os_version = os_contents.Substring(start_index, length);
                tmp += "&ov=" + os_version;
            }
            else
            {
                tmp += "&ov=1.0";
            }
        }
        else
        {
            tmp += "&os=30";    // PC
            tmp += "&ov=1.0";
        }

        // service number : service number는 server number 값이다.
        tmp += "&sn=0";    //server number

        // item code / item amount
        tmp += "&ic=0";    // item code
        // The server number, item code and item amount are sent as fixed zeros from this button.
        tmp += "&ia=0";    // item amount

        // date
        tmp += "&ti=" + System.DateTime.Now.ToString("yyyyMMddHHmmss");

        // message authentication
        tmp += "&at" + Global.Account.WMAuth;

        //////////////////////////////////////////////////////////////////////


        // seed encode
        byte[] codedata = SeedCs.SEED.Encrypt(System.Text.Encoding.Default.GetBytes(tmp), szUserKey, true);
        // The encrypted bytes are Base64-encoded so they can travel as text. Base64 may contain
        // '+', '/' and '=', which EscapeURL percent-encodes before the result goes into the URL.
        string tmpBase64 = System.Convert.ToBase64String(codedata);
		
		
		// url encode
        // replace '=' with '%3D'
        string escaped = WWW.EscapeURL(tmpBase64);
		
		// append to url
		string url = Global.PayLoginUrl;
        // Global.PayLoginUrl is used as a plain prefix, and the payload is appended with no
        // separator added.
        url += escaped;
		
		GameObject browser_go = DirectBillingBrowserAnchor;
        DirectBillingBrowser browser = null;
		if (null != browser_go)
		{
			browser = browser_go.GetComponent<DirectBillingBrowser>();
			if(null != browser)
			{
				browser.SetURL(url);
				// The anchor object is switched on before the web view is activated. If the anchor
				// or its DirectBillingBrowser component is missing, the click does nothing.
				browser_go.SetActiveRecursively(true);
				
				browser.ActivateWebView();
			}
		}
    }
}
