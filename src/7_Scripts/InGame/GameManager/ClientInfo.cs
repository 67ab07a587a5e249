/// <summary>
/// Holds the client version and a game option string; ClientVersion always returns the A-prefixed
/// form, for example A3.30, whatever the platform.
/// </summary>
public class ClientInfo{    
    private string m_version = "3.30";
    private string m_GameOption = null;

    public string GameOption {
        get {
            return m_GameOption;
        }
        set {
            m_GameOption= value;
        }
    }


    public string ClientVersion {
        get {
            return GetAosVersion();
        }
    }

    private string GetIosVersion()
    {
        return "I" + m_version;
    }
    
    private string GetAosVersion()
    {
        return "A" + m_version;
    }
    
    private string GetWindowVersion()
    {
        return GetAosVersion();
    }
}
