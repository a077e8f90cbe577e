/*
 * Co-loadable store holding the active subview, the selected pack, and pack and song lists. It
 * offers lookups of songs and packs by id, pack purchase, and finding another pack by the same
 * artist.
 */
using System.Collections.Generic;

public interface StoreModel : CoLoadableModel{
	

    StoreSubViewType ActiveSubview {get; set;}

    SongPackModel SelectedSongPack { get; set; }
    List<SongPackModel> SongPacks { get; }
    SongModel GetSongById(string id);
    List<SongModel> AllSongs { get; }
    List<SongModel> FreeSongs { get; }
    List<LibrarySongModel> LibrarySongs { get; }
	void PurchasePack(string packId);
    List<SongModel> FreeSongsNotOwned { get; }
    List<SongModel> StoreLibrarySongs { get; }
    SongPackModel GetSongPackFromSongID(string songId);
    SongPackModel GetAnotherSongPackByThisArtist(SongPackModel thisPack);
}
