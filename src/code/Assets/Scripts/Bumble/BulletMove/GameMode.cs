/// <summary>
/// Game modes; GAME_MODE_ARCADE is the single member, with value 0.
/// </summary>
public enum GameMode
{
	GAME_MODE_ARCADE,
}
