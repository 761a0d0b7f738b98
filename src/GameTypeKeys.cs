/// <summary>
/// The game modes stored in Parameters.current_mode: the room filter sets 1 for a normal game and
/// the tournament button sets 2.
/// </summary>
public enum GameTypeKeys
{
	NORMAL = 1,
	TOURNAMENT = 2
}
