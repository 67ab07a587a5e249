using UnityEngine;

public class ServiceCheck : MonoBehaviour {

	// Use this for initialization
	void Start () {

        if (Global.gWMConnector.serverNetManager == null)
        {
            Global.gWMConnector.wmLoadComplete = ShowMaintenance;
            Coroutine init = StartCoroutine(Global.gWMConnector.Init());
        }
        else
        {
            Global.gWMConnector.DidCheckClientStatus();
        }
	}

    public void ShowMaintenance()
    {
        if(Global.gWMConnector.HasMaintenanceInfo())
        {
            System.DateTime beginTime = Global.gWMConnector.MaintenanceBeginTime();
            System.DateTime endTime = Global.gWMConnector.MaintenanceEndTime();
            string reason = Global.gWMConnector.MaintenanceReason();

            System.DateTime nowTime = System.DateTime.Now;

            if (beginTime <= nowTime)
            {
                if (nowTime <= endTime)
                {
                    GameObject msgObj = Global.loginApp.GetChild_AtLogin("CommonMessageBox");
                    if (null != msgObj)
                    {
                        CommonMessageBox msgBox = msgObj.GetComponent<CommonMessageBox>();
                        if (null != msgBox)
                        {
                            msgBox.SendMsg(reason, CommonMessageBox.MessageType.Type_Confirm, OnMaintence);
                        }
                    }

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
            Global.gWMConnector.wmAgreement = OnWmAgreement;
            Global.gWMConnector.WmAgreement();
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
        if (!KakaoManager.Get.IsLogin)
        {
            KakaoManager.Get.InitLogin();
            KakaoManager.Get.IsLogin = true;
        }
    }
}
