public enum WAKE_UP_SENDER
{
    None,
    GoldCubeTicket,
    AllCubeTicket,
    Cubes
}
