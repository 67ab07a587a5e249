/*
 * Hosts the web view for direct billing. SetURL stores the address, ActivateWebView loads it and
 * fits it into the UI area, and Update drains the messages the page posts while the view is
 * visible. A "/close" message hides the view, while "/billing_close" refreshes the message list,
 * hides the view and shows the purchase notice. SetURL must come before ActivateWebView, which
 * loads whatever my_url holds.
 */
using UnityEngine;

public class DirectBillingBrowser : MonoBehaviour {



    string  my_url;

	// Use this for initialization
	void Start () {

        WebMediator.Install();
        
	}

    public void SetURL(string url)
    {
        my_url = url;
    }
	
	// Update is called once per frame
	void Update () {
	
		if (WebMediator.IsVisible())
		{
			ProcessMessages();
		}
	}

	public void ActivateWebView()
	{
        WebMediator.LoadUrl(my_url);


        Camera cam = GameObject.FindWithTag("UICamera").GetComponent<Camera>();
		if (cam != null)
		{

			
			// The two world points are opposite corners of the area the page should cover. Their
			// screen positions are turned into the pixel margins passed to SetMargin, with y
			// measured against Screen.height where needed.
			Vector3 p1 = cam.WorldToScreenPoint(new Vector3(-0.667f, 0.878f, 0));
			Vector3 p2 = cam.WorldToScreenPoint(new Vector3(0.667f, -1.0f, 0));

			int marginTop = (int) p1.x;
            int marginLeft = (int)(Screen.height - p1.y);
			int marginRight = (int) (Screen.width - p2.x);
            int marginBottom = (int)p2.y;

			WebMediator.SetMargin(marginTop, marginLeft, marginRight, marginBottom);
			WebMediator.Show();
		}
	}
	
	public void DeactivateWebView()
	{
        WebMediator.Hide();

        // Loads a blank page after hiding, so the billing page does not stay loaded in the hidden
        // view.
        WebMediator.LoadUrl("about:blank");

		gameObject.SetActiveRecursively(false);
	}
    
    private void billing_success()
    {
        REQ_LIST_MSG_V31  req = new REQ_LIST_MSG_V31 ();
        req.userid = Global.Player.UserID;
        req.accesstoken = Global.Account.AccessToken;
        req.playerkey = Global.PlatformHandler.PlayerKey();
        QUseNetworkHelper.Get.SendListMsg(req);

        DeactivateWebView();

        CommonMessageBox.Instance.SendMsg(eMessage.MSG_StoreBuyText, CommonMessageBox.MessageType.OK_MODE, null);
    }

	private void ProcessMessages()
	{
        // Loops until PollMessage returns null, so every message queued since the last frame is
        // handled within one Update.
        while (true)
        {
            WebMediatorMessage message = WebMediator.PollMessage();

            if (message == null) return;

            if (message.path == "/close")
            {
                DeactivateWebView();
            }
            else if (message.path == "/billing_close")
            {
                billing_success();
            }
        }
	}
}
