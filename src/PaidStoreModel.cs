/*
 * Co-loadable store of song packs, with selection, lookup by id, and checks for whether a song is
 * included.
 */
using System.Collections.Generic;

public interface PaidStoreModel : CoLoadableModel
{
    SongPackModel SelectedSongPack { get; set; }
    List<SongPackModel> SongPacks { get; }
    SongPackModel GetSongPackById(string id);
    bool HasSong(SongModel song);
}
