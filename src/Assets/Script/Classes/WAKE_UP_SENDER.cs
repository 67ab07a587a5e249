/// <summary>
/// None = UNKNOWN = 0, then GoldCubeTicket = 1, AllCubeTicket = 2 and Cubes = 3.
/// </summary>
public enum WAKE_UP_SENDER
{
    None,
    UNKNOWN = None,
    GoldCubeTicket,
    AllCubeTicket,
    Cubes
}
