/*
 * Runs the startup check before login. It starts the platform handler when needed and shows a
 * maintenance notice when the current time falls inside the maintenance window. Otherwise it asks
 * once for terms agreement and then starts the Kakao login. The agreement is stored under
 * TermsAndConditions, so later launches go straight to login.
 */
using UnityEngine;

public class ServiceCheck : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // ShowMaintenance is set as the agreement callback before Init starts, so it runs when the
        // handler reports back.
        if (Global.PlatformHandler.wNetws == null)
        {
            Global.PlatformHandler.callbackGotAgreement = ShowMaintenance;
            Coroutine init = StartCoroutine(Global.PlatformHandler.Init());
        }
        else
        {
            Global.PlatformHandler.DidCheckClientStatus();
        }
	}

    public void ShowMaintenance()
    {
        if(Global.PlatformHandler.HasMaintenanceInfo())
        {
            System.DateTime beginTime = Global.PlatformHandler.MaintenanceBeginTime();
            System.DateTime endTime = Global.PlatformHandler.MaintenanceEndTime();
            string reason = Global.PlatformHandler.MaintenanceReason();

            System.DateTime nowTime = System.DateTime.Now;

            // Both bounds are inclusive and are compared against the local clock.
            if (beginTime <= nowTime)
            {
                if (nowTime <= endTime)
                {
                    GameObject msgObj = Global.Util.GetChild_AtLogin("CommonMessageBox");
                    if (null != msgObj)
                    {
                        CommonMessageBox msgBox = msgObj.GetComponent<CommonMessageBox>();
                        if (null != msgBox)
                        {
                            msgBox.SendMsg(reason, CommonMessageBox.MessageType.OK_MESSAGE_MODE, OnMaintence);
                        }
                    }

                    // Inside the window the flow ends here whether or not the message box was
                    // found, so login does not start.
                    return;
                }
            }
        }

        if(DataSerializeMgr.GetBool("TermsAndConditions", false) == true)
        {
            KakaoInit();
        }
        else
        {
            Global.PlatformHandler.callbackAddApplication = OnWmAgreement;
            Global.PlatformHandler.WmAgreement();
        }
    }

    public void OnWmAgreement()
    {
        DataSerializeMgr.SetBool("TermsAndConditions", true);

        KakaoInit();
    }

    public void OnMaintence(bool isOK)
    {
        QUseNetworkHelper.Get.OnMaintence(isOK);
    }

    void KakaoInit()
    {
        // The flag keeps InitLogin from running twice.
        if (!KakaoManager.Instance.bIsStartLogin)
        {
            KakaoManager.Instance.InitLogin();
            KakaoManager.Instance.bIsStartLogin = true;
        }
    }
}
