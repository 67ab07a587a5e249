public enum NoticeTarget
{
    All,
    Android,
    IOS,
}
