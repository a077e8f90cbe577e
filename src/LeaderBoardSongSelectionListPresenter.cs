/*
 * Binds the generic list presenter to the leaderboard song set. Items come from
 * LeaderBoardSongSelectionModel.AllSongs and are sorted by song title by default.
 */
using System.Collections.Generic;

public class LeaderBoardSongSelectionListPresenter : ListPresenter<LeaderBoardSongSelectionModel, LeaderBoardSongSelectionListView, SongModel, LeaderBoardSongSelectionCellView, LeaderBoardSongSelectionCellPresenter>
{
    protected override List<SongModel> ItemModelList
    {
        get
        {
            return ServiceLocator.Get.GetService<LeaderBoardSongSelectionModel>().AllSongs;
        }
    }

    protected override IComparer<SongModel> DefaultSort
    {
        get
        {
            return SortSongs.BY_SONG_TITLE;
        }
    }
}
