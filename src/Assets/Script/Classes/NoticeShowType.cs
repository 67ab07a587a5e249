/// <summary>
/// Three show frequencies, Once = 0, Daily = 1 and Always = 2, each with several alias names.
/// </summary>
public enum NoticeShowType
{
    Once,
    ONLY_ONE = Once,
    Daily,
    DAILY = Daily,
    ONE_A_DAY = Daily,
    Always,
    ALWAYS = Always,
    EVERY_TIME = Always,
    EveryGame = Always,
}
