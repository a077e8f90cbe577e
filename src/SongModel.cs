/*
 * Song model with its own notification manager, metadata, ownership, and sample and artist URLs.
 * It also covers thumbnail loading and download state, progress and error handling.
 */
using UnityEngine;

public interface SongModel : Model
{
    NotificationManager NotificationManager { get; }

    string Id { get;set; }

    Texture2D AlbumThumbnail { get; set; }

    string Credits { get; set; }

    /// <summary>
    /// Looks up a level model from an int; this is separate from the int DifficultyLevel property.
    /// </summary>
    DifficultyLevelModel GetDifficultyLevel( int level );

    int DifficultyLevel { get; set; }

    int Rank{ get; set; }

    string StreamingSampleUrl { get; }

    string Title { get; set; }

    string Artist { get; set; }

    string Album { get; set; }

    bool IsOwned { get; set; }

    string ArtistAmazonUrl { get; }

    DownloadState DownloadState { get; }


    void DownloadSong();

    bool IsThumbnailLoaded { get; }

    void LoadThumbnailImage();

    /// <summary>
    /// Download state is read-only above, so it changes only through this method.
    /// </summary>
    void UpdateDownloadState(DownloadState ds);

    void UpdateDownloadProgress(float pct);

    void HandleDownloadError(SongDownloadError error);

    bool IsSongActive { get; set; }

}
