using LL;

/// <summary>
/// Dance Live extends the LeaderBoardSongSelectionCellPresenter class in order to disable the room
/// selection step since there's only one.
/// </summary>
public class DLLeaderBoardSongSelectionCellPresenter : LeaderBoardSongSelectionCellPresenter
{
    /// <summary>
    /// Sets the leaderboard song and a fixed first difficulty, then navigates directly.
    /// </summary>
    protected override void OnClick(IUIObject obj)
    {
        ServiceLocator.Get.GetService<LeaderBoardModel>().Song = Model;

        // For Dance Live, we're defaulting to the first difficulty level just to make things easier
        ServiceLocator.Get.GetService<LeaderBoardModel>().DifficultyLevel = new DifficultyLevelModel(0, true, 0, 0);

        // go straight to the leaderboards rather than popping up a modal to select a difficulty level

        // send the user off to the leader board, which will show their entire leaderboard for both normal and hard levels
        ServiceLocator.Get.GetService<AppController>().GoToPlace(LeaderBoardScreen.PLACE);
    }
}
