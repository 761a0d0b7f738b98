/// <summary>
/// The two betting phases compared with Parameters.currentGameState: START is the initial risking
/// and END the play, where shadow bets are made.
/// </summary>
public static class Playnow_GameState
{
	public const int START = Parameters.INITIAL_RISKING;
	public const int END = Parameters.GAMEPLAY;
}
