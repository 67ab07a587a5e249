/*
 * Opens the platform notice view through the global platform handler. When the handler calls back,
 * it shows the web notice popup if a helper is assigned; IsVisible always returns false.
 */
using UnityEngine;

public class WebNotification : MonoBehaviour
{

    public WebNoticeHelper noticeHelper;
    public string TargetUrl = "http://www.google.com";


    public void ActivateWebView()
    {
        Global.PlatformHandler.WmShowPlatformView(WemeManager.WmPlatformViewType.Notice, OnWmShowPlatformView);
    }

    /// <summary>
    /// Callback passed to WmShowPlatformView; returns early when no noticeHelper is assigned.
    /// </summary>
    private void OnWmShowPlatformView()
    {
        if (null == noticeHelper)
            return;

        noticeHelper.ShowWebNoticePopup();
    }

    public void DeactivateWebView()
    {
    }

    void ProcessMessages()
    {
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public bool IsVisible()
    {
        return false;
    }
}
