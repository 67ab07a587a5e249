/// <summary>
/// All = ALL = 0, followed by Android = 1 and IOS = 2.
/// </summary>
public enum NoticeTarget
{
    All,
    ALL = All,
    Android,
    IOS,
}
