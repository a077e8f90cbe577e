/*
 * A song offered by the store, holding its metadata and a per-song NotificationManager that
 * announces download status, download progress and thumbnail arrival. DownloadSong hands off to
 * the DownloadModel service: it purchases a song that is not owned and downloads the assets of one
 * that is. The thumbnail is fetched from ThumbnailImageUrl by a coroutine started on the service
 * locator. Scores for a difficulty level are read fresh from a per-song file on every call.
 */
using System.Collections;
using UnityEngine;
using System.IO;

public class TWSongModel : SongModel
{
	private string m_thumbnailImageUrl;
	private string m_id;
	private bool m_isOwned;
	private string m_album;
	private string m_artist;
	private string m_title;
	private DownloadState m_downloadState;
	private Texture2D m_albumThumbnail;
	private string m_streamingSampleUrl;
	/// <summary>
	/// These defaults stay in place until whoever builds the model sets the values.
	/// </summary>
	private int m_difficultyLevel = 1;
	private int m_rank = -1;
	private bool m_songActive = true;

	private NotificationManager m_notificationManager = new NotificationManager();
	
	public bool IsSongActive
	{ 
		get { return m_songActive; }
		set { m_songActive = value;}
	}

	public string ThumbnailImageUrl
	{
		get { return m_thumbnailImageUrl;  }
		set { m_thumbnailImageUrl = value; }
	}

	public string Credits
	{
		get;
		set;
	}

	public int DifficultyLevel
	{
		get {return m_difficultyLevel;}
		set {m_difficultyLevel = value;}
	}

	public int Rank
	{
		get { return m_rank; }
		set {m_rank = value;}
	}

	/// <summary>
	/// Reads persistentDataPath/SongLib/&lt;Id&gt;/scoring.properties on every call without
	/// caching, so the result reflects the file as it is at that moment.
	/// </summary>
	public DifficultyLevelModel GetDifficultyLevel(int level)
	{
		DirectoryInfo songLibDir = new DirectoryInfo (Application.persistentDataPath + "/SongLib");
		DirectoryInfo songDir = new DirectoryInfo (songLibDir.FullName + "/" + Id);
		FileInfo scoresFile = new FileInfo (songDir.FullName + "/scoring.properties");
		FSSongScores songScores = new FSSongScores (scoresFile);
		songScores.Load ();
		return new DifficultyLevelModel (level, true, songScores.GetHighScoreForLevel (level), songScores.GetStarsForLevel (level));
	}

	public LLNotifications LoadLLNotifications
	{
		get { return LLNotifications.SONG_UPDATED; }
	}

	public string StreamingSampleUrl
	{
		get { return m_streamingSampleUrl; }
		set { m_streamingSampleUrl = value; }
	}

	public bool IsOwned
	{
		get { return m_isOwned; }
		set { m_isOwned = value;}
	}

	public DownloadState DownloadState
	{
		get { return m_downloadState; }
	}

	public NotificationManager NotificationManager
	{
		get { return m_notificationManager; }
	}

	public string Id
	{
		get { return m_id; }
		set { m_id = value; }
	}

	public string ArtistAmazonUrl
	{
		get { return SongUtils.AmazonArtistUrl(this.Artist); }
	}

	public Texture2D AlbumThumbnail
	{
		get { return m_albumThumbnail; }
		set { m_albumThumbnail = value; }
	}

	public string Title
	{
		get { return m_title; }
		set { m_title = value; }
	}

	public string Artist
	{
		get { return m_artist; }
		set { m_artist = value; }
	}

	public string Album
	{
		get { return m_album; }
		set { m_album = value; }
	}

	public void DownloadSong()
	{
		Debug.Log("[" + Time.time + "] - " + this.GetType() + "::DownloadSong()");
		if (!IsOwned)
		{
			ServiceLocator.Get.GetService<DownloadModel>().PurchaseAndDownloadFreeSong(this);
		}
		else
		{
			ServiceLocator.Get.GetService<DownloadModel>().DownloadAssets(this);
		}
	}

	/// <summary>
	/// The state is stored before the dispatch, so handlers that read DownloadState see the new
	/// value.
	/// </summary>
	public void UpdateDownloadState (DownloadState ds)
	{
		m_downloadState = ds;
		m_notificationManager.Dispatch(SongNotifications.SONG_DOWNLOAD_STATUS_UPDATE, this);
	}

	public void UpdateDownloadProgress (float pct)
	{
		NotificationManager.Dispatch(SongNotifications.SONG_DOWNLOAD_PROGRESS_UPDATE, pct);
	}

	public bool IsThumbnailLoaded
	{
		get { return m_albumThumbnail != null; }
	}

	/// <summary>
	/// Does nothing when no URL is set; the coroutine runs on the service locator because this
	/// model is not itself a component.
	/// </summary>
	public void LoadThumbnailImage()
	{
		if (m_thumbnailImageUrl != null)
		{
			ServiceLocator.Get.StartCoroutine(DoLoadThumbnailImage());
		}
	}

	public void HandleDownloadError(SongDownloadError error)
	{
		Debug.Log(this.GetType().ToString() + "::HandleDownloadError: type=" + error.ErrorType.ToString() + ", msg=" + error.Message + ", song=" + this.ToString());
		// global:: names the enum explicitly, because this class also has a property called
		// DownloadState.
		UpdateDownloadState(global::DownloadState.DOWNLOAD_MISSING);
		NotificationBus.Get.Dispatch(SongNotifications.DOWNLOAD_ERROR, error);
	}

	/// <summary>
	/// On an error, the thumbnail keeps its previous value and no notification is sent.
	/// </summary>
	private IEnumerator DoLoadThumbnailImage()
	{
		WWW www = new WWW(m_thumbnailImageUrl);
		yield return www;
		
		if (www.isDone && www.error == null)
		{
			m_albumThumbnail = www.texture;
			NotificationManager.Dispatch(LLNotifications.SONG_THUMBNAIL_LOADED, this);
		}
	}
}
