/// <summary>
/// Singleton place named "leader_board" for the leaderboard screen.
/// </summary>
public class LeaderBoardScreen : Place
{
	public static readonly LeaderBoardScreen PLACE = new LeaderBoardScreen();
	protected LeaderBoardScreen():base("leader_board"){}
}
