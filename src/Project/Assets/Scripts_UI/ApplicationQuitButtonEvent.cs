/*
 * A single click handler shared by the quit dialog's buttons, branching on the GameObject's name.
 * QuitButton exits the application, and CancelButton closes the dialog through the ApplicationQuit
 * found on the object tagged ApplicationQuit. The two other named buttons open store-page URLs
 * through LaunchAppURL, and a button with any other name does nothing.
 */
using UnityEngine;


public class ApplicationQuitButtonEvent : MonoBehaviour
{
    enum eURL
    {
        eURL_FlyingPanda,
        eURL_SkyBangbang,
    }

    private GameObject appQuitPanl;

    void Start()
    {
        appQuitPanl = GameObject.FindWithTag("ApplicationQuit");
    }

    void Update()
    {

    }

    private void OnClick()
    {
        if (transform.name == "QuitButton")
        {
            Application.Quit();
        }
        else if (transform.name == "CancelButton")
        {
            // appQuitPanl is looked up in Start, and FindWithTag finds only active objects, so the
            // tagged object has to be active at that point.
            ApplicationQuit appQuit = appQuitPanl.GetComponent<ApplicationQuit>();
            if (null != appQuit)
            {
                appQuit.AllActive(false);
                appQuit.loo = false;
            }
        }
        else if (transform.name == "FlyingPandaButton")
        {
            string url = "market://details?id=com.example.flyingpanda";
            KakaoManager.Instance.LaunchAppURL(url, "null");
        }
        else if (transform.name == "SkyBangbangButton")
        {
            string url = "market://details?id=com.example.skybangbang";
            KakaoManager.Instance.LaunchAppURL(url, "null");
        }
    }
}
