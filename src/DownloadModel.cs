using System;
using System.Collections.Generic;

/// <summary>
/// Owns the song download queue and exposes songs that are verifying, queued or downloading as one
/// list.
/// </summary>
public interface DownloadModel : Model
{
    List<SongModel> VerifyingQueuedAndDownloadingSongs { get; }

    /**
     * This method allows a song to be queued for download.  It is especially useful to provide the download       * url's or head url's to the song model so that it knows where to get each piece of the song.  Provided the
     * model is not too big this method will update the UI to reflect the fact that a song should be downloading.
     * Calls to this method should validate that the credentials are all there and the user is allowed to download
     * the song. The size limitation can be done here if we want to be nice but in the end the song model will
     * refuse to download and retry if too big.
     */
    void QueueDownload(SongDownloadUrlsDTO songDownloadUrls, SongModel songModel);

    /**
     * This method allows to download assets only for a song.
     */
    void DownloadAssets(SongModel songModel);

    /**
     * This method allows to download thumbnail only for a song.
     */
    void DownloadThumbnail(SongModel songModel);

    /**
    * Add song to backend and Download song.
    * Should only be used for free songs.
    */
    void PurchaseAndDownloadFreeSong(SongModel songModel);

    /// <summary>
    /// Cancel and Resume act on every download in progress, not on one song.
    /// </summary>
    void CancelDownloadsInProgress();
    void ResumeDownloadsInProgress();

    /// <summary>
    /// Reports whether the queue can accept another song; SongNotifications has a
    /// DOWNLOAD_QUEUE_FULL value for this case.
    /// </summary>
    bool IsDownloadQueFull();
}

/// <summary>
/// Marked Serializable; its members run in the order a song moves through a download, from missing
/// to downloaded.
/// </summary>
[Serializable]
public enum DownloadState
{
    DOWNLOAD_MISSING,
    VERIFYING,
    QUEUED,
    DOWNLOADING,
    DOWNLOADED
}
