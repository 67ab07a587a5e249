public enum NoticeShowType
{
    Once,
    Daily,
    Always,
}
