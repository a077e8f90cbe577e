/// <summary>
/// Generic cell list specialised to leaderboard song rows and their factory.
/// </summary>
public class LeaderBoardSongSelectionListView : GenericCellListView<LeaderBoardSongSelectionCellView, LeaderBoardSongSelectionCellFactory> { }
