public enum NoticeType
{
    Text,
    Image,
    Event,
    Update,
}
