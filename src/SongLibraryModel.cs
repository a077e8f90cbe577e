/*
 * Co-loadable song library with preloaded, library and playable song lists and lookup by id. It
 * supports saving game results, adding a song from XML, audio bytes and gameplay data, deleting
 * songs, and saving thumbnails.
 */
using System.Collections.Generic;
using UnityEngine;

public interface SongLibraryModel : CoLoadableModel  {
	
    List<LibrarySongModel> PreloadedSongs { get; }
	List<LibrarySongModel> LibrarySongs { get; }
    LibrarySongModel GetSongById( string id );
    bool SaveResult( GamePlayModel game );
    void AddSong( SongModel song, string xml, byte[] audio, SongGamePlayData gamePlayData, float length );
	void DeleteSong(SongModel s);
	void DeleteAllSongs();
	void SaveThumbnail(SongModel song, byte[] thumbnail);
    List<LibrarySongModel> PlayableSongs { get; }
    List<SongModel> PlayableVerifyingQueuedAndDownloadingSongs { get; }
    bool UnlockAllDifficultyLevels { get; }
}
