/*
 * Lists the library's playable songs, sorted by title by default, for the song credits selection
 * screen.
 */
using System.Collections;
using System.Collections.Generic;

public class SongCreditsSelectionListPresenter : ListPresenter<SongLibraryModel, SongCreditsSelectionListView, LibrarySongModel, SongCreditsSelectionCellView, SongCreditsSelectionCellPresenter>
{
    protected override List<LibrarySongModel> ItemModelList
    {
        // Reads PlayableSongs straight from the service locator rather than from the bound model.
        get { return ServiceLocator.Get.GetService<SongLibraryModel>().PlayableSongs; }
    }

    protected override IComparer<LibrarySongModel> DefaultSort
    {
        get { return SortSongs.BY_LIBRARY_SONG_TITLE; }
    }
}
