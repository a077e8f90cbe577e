/*
 * Builds the list of songs offered for leaderboards as a coroutine load. It fails at once with a
 * network error if the server is unreachable. It then loads the store and the song library if
 * either is not loaded yet, stopping with that model's error if one fails. The result is the
 * store's songs plus any preloaded library songs whose Id the store lacks.
 */
using System.Collections;
using System.Collections.Generic;

public class LeaderBoardSongSelectionModel : AbstractCoLoadableModel
{
    /// <summary>
    /// Null until a load succeeds, and null again after DoUnload.
    /// </summary>
    private List<SongModel> m_songs;

    public List<SongModel> AllSongs
    {
        get
        {
            return m_songs;
        }
    }

    protected override IEnumerator DoLoadCoroutine()
    {
        if (!ServiceLocator.Get.GetService<NetworkAccessModel>().CheckAndUpdateLLServerReachability())
        {
            LoadFail(ErrorType.NETWORK, "No Connection");
            yield break;
        }

        // Store songs
        StoreModel store = ServiceLocator.Get.GetService<StoreModel>();
        if (!store.IsLoaded)
        {
            yield return StartCoroutine(store.LoadCoroutine());
            if (store.IsError)
            {
                LoadFail(store.ErrorType, store.ErrorMessage);
                yield break;
            }
        }

        // Library songs
        SongLibraryModel library = ServiceLocator.Get.GetService<SongLibraryModel>();
        if (!library.IsLoaded)
        {
            yield return StartCoroutine(library.LoadCoroutine());
            if (library.IsError)
            {
                LoadFail(library.ErrorType, library.ErrorMessage);
                yield break;
            }
        }

        // Add the preloaded songs the store doesn't list
        List<SongModel> songs = new List<SongModel>(store.AllSongs);
        foreach (LibrarySongModel preloaded in library.PreloadedSongs)
        {
            LibrarySongModel candidate = preloaded;
            if (!songs.Exists(s => s.Id == candidate.Id))
            {
                songs.Add(candidate);
            }
        }

        m_songs = songs;
        LoadSuccess();
    }

    protected override void DoUnload()
    {
        m_songs = null;
    }
}
