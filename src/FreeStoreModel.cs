/*
 * Co-loadable model that lists songs and answers whether a given song is among them.
 */
using System.Collections.Generic;

public interface FreeStoreModel : CoLoadableModel
{
    List<SongModel> Songs { get; }
    bool HasSong(SongModel song);
}
