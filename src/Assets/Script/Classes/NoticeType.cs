/// <summary>
/// Notice kinds run from Text = DEFAULT = 0 through Image, Event, Update and URL to BOTTOM = 5.
/// </summary>
public enum NoticeType
{
    Text,
    DEFAULT = Text,
    Image,
    Event,
    Update,
    URL,
    BOTTOM,
}
