/*
 * Asks the global platform handler to show the community view with no callback; IsVisible always
 * reports false.
 */
using UnityEngine;

public class WebWeme : MonoBehaviour
{
    public void ActivateWebView()
    {

        Global.PlatformHandler.WmShowPlatformView(WemeManager.WmPlatformViewType.Community, null);
    }

    public void DeactivateWebView()
    {
    }

    public bool IsVisible()
    {
        return false;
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
}
