/// <summary>
/// Song notifications for download errors, delete requests, progress and status updates, and a full
/// download queue.
/// </summary>
public enum SongNotifications {
        DOWNLOAD_ERROR, 
        DELETE_SONG_REQUEST,
        SONG_DOWNLOAD_PROGRESS_UPDATE,
        SONG_DOWNLOAD_STATUS_UPDATE,
        DOWNLOAD_QUEUE_FULL
}
