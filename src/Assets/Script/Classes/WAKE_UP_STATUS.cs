/// <summary>
/// Six statuses: Activity = 0, then the sleep levels counting down from SleepLv3 = 1 to SleepLv1 =
/// 3, then WakeUpByMe = 4 and WakeUpByOther = 5.
/// </summary>
public enum WAKE_UP_STATUS
{
    Activity,
    SleepLv3,
    SleepLv2,
    SleepLv1,
    WakeUpByMe,
    WakeUpByOther
}
