/*
 * Abstract base for a library song that keeps metadata, scores and download hooks as plain
 * properties. Subclasses supply downloading, thumbnail, audio and gameplay-data loading, and the
 * download state. TotalStars and GetDifficultyLevel forward to SongScores, so SongScores must be
 * set before they are read. A download error is logged, moves the state to DOWNLOAD_MISSING and is
 * then broadcast on the global NotificationBus. Progress updates go only through this song's own
 * NotificationManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public abstract class AbstractLibrarySongModel : LibrarySongModel {
  /// <summary>
  /// Each song gets its own manager when it is constructed, so progress listeners must subscribe to
  /// each song separately.
  /// </summary>
  private NotificationManager m_notificationManager = new NotificationManager();
  
  public AbstractLibrarySongModel() {
    // Every song starts out active until something clears this flag.
    IsSongActive = true;
  }

  //--------------------------------------------------
  // DownloadableLocalSong
  
  abstract public void DownloadSong();

  public FileInfo SongAudioFile { get; set; }

  //--------------------------------------------------
  // LocalSong

  public FSSongScores SongScores { get; set; }
  
  public int TotalStars {
    // There is no null check, so reading this before SongScores is assigned throws a
    // NullReferenceException.
    get { return SongScores.TotalStars; }
  }
  
  public DifficultyLevelModel GetDifficultyLevel(int level) {
    return SongScores.GetDifficultyLevel(level);
  }

  public string Credits { get; set; }

  public int Rank { get; set; }

  public int DifficultyLevel { get; set; }

  public string StreamingSampleUrl { get; set; }

  /// <summary>
  /// Library songs always count as owned, and any value assigned to this property is discarded.
  /// </summary>
  public bool IsOwned { get { return true; } set {} }
  
  //--------------------------------------------------
  // SongModel

  public NotificationManager NotificationManager {
    get { return m_notificationManager; }
  }
  
  public string Id { get; set; }

  public bool IsSongActive { get; set; }

  public string ArtistAmazonUrl {
    get {
      // This is rebuilt from Artist on every read, so it follows later changes to Artist.
      return SongUtils.AmazonArtistUrl(Artist);
    }
  }

  public Texture2D AlbumThumbnail { get; set; }

  public string Title { get; set; }

  public string Artist { get; set; }
      
  public string Album { get; set; }

  public float Length { get; set; }

  public List<Word> Words { get; set; }

  public List<Beat> Beats { get; set; }

  public bool IsThumbnailLoaded {
    // The thumbnail counts as loaded as soon as AlbumThumbnail is non-null, and it is not loaded
    // again after that.
    get { return AlbumThumbnail != null; }
  }
  
  abstract public void LoadThumbnailImage();

  abstract public IEnumerator LoadAudio(LoadResult<AudioClip> result);

  abstract public IEnumerator LoadGameplayData<T>(LoadResult<T> result) where T : class;

  public void HandleDownloadError(SongDownloadError error) {
    Debug.Log(GetType().ToString() + "::HandleDownloadError: type=" + error.ErrorType.ToString() +
        ", msg=" + error.Message + ", song=" + ToString());
    // The state change is requested before the error goes out, so listeners to the global bus run
    // after the subclass has been told the download is missing.
    UpdateDownloadState(DownloadState.DOWNLOAD_MISSING);
    NotificationBus.Get.Dispatch<SongNotifications>(SongNotifications.DOWNLOAD_ERROR, error);
  }
  
  public void UpdateDownloadProgress(float pct) {
    // The fraction is passed along unchanged to this song's own subscribers only, not to the
    // global NotificationBus.
    NotificationManager.Dispatch<SongNotifications>(SongNotifications.SONG_DOWNLOAD_PROGRESS_UPDATE, pct);
  }

  abstract public void UpdateDownloadState(DownloadState s);

  abstract public DownloadState DownloadState { get; }
}
