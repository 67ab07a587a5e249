/*
 * Bridges Unity code to a custom Android activity through AndroidJavaClass. It reads a Wi-Fi MAC
 * address once and caches it, fetches a registration id, and asks the activity to open another app
 * with a URL. A shared instance comes from Singleton.
 */
using UnityEngine;

public class AOSSubSystemManager
{
    public static AOSSubSystemManager Instance
    {
        get { return Singleton<AOSSubSystemManager>.Instance; }
    }

    /// <summary>
    /// The first call asks the activity and stores the result; later calls read the stored key,
    /// falling back to an empty string.
    /// </summary>
    public string GetMacAddress()
    {
        if (DataSerializeMgr.HasKey("MacAddress") == false)
        {
            using (AndroidJavaClass activityClass = new AndroidJavaClass("com.valvoto.airhunterforkakao.CustomUnityActivity"))
            {
                using (AndroidJavaObject currentActivity = activityClass.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    string macAddress = currentActivity.Call<string>("getWifiMacAddress");
                    // Turns colons into dashes before storing, e.g. "aa:bb" becomes "aa-bb".
                    macAddress = macAddress.Replace(':', '-');
                    DataSerializeMgr.SetString("MacAddress", macAddress);
                    return macAddress;
                }
            }
        }
        return DataSerializeMgr.GetString("MacAddress", string.Empty);
    }

    /// <summary>
    /// Calls a static Java method, so no activity instance is needed.
    /// </summary>
    public string GetGCMRegId()
    {
        using (AndroidJavaClass activityClass = new AndroidJavaClass("com.valvoto.airhunterforkakao.CustomUnityActivity"))
        {
            return activityClass.CallStatic<string>("getGCMRegId");
        }
    }

    /// <summary>
    /// Passes urlString to the activity's method as its only argument.
    /// </summary>
    public void LaunchCyronexApp(string urlString)
    {
        using (AndroidJavaClass activityClass = new AndroidJavaClass("com.valvoto.airhunterforkakao.CustomUnityActivity"))
        {
            using (AndroidJavaObject currentActivity = activityClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call("LaunchCyronexApp", new object[] { urlString });
            }
        }
    }
}
