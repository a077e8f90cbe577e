/// <summary>
/// Singleton place for the leaderboard song selection screen, identified by its string key.
/// </summary>
public class LeaderBoardSongSelectionScreen : Place
{
    public static readonly LeaderBoardSongSelectionScreen PLACE = new LeaderBoardSongSelectionScreen();

    protected LeaderBoardSongSelectionScreen() : base("leader_board_song_selection") { }
}
