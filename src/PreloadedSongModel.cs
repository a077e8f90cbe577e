/*
 * A Unity component for a song bundled with the app. Init parses its metadata and gameplay data
 * from the attached XML text asset. Its audio comes from a resource path or, failing that, from a
 * file on disk through the song library model. Init must run before DownloadSong, LoadAudio or
 * LoadGameplayData, because it stores the library model and the parsed gameplay data that these
 * use. Download state changes are announced through the song's own NotificationManager, and
 * download errors are also published on the global NotificationBus. Ownership is always reported
 * as true.
 */
using System.Collections;
using UnityEngine;
using System.IO;
using System;

public class PreloadedSongModel : MonoBehaviour, LibrarySongModel
{
	public string m_resourcePathAudio;
	public Texture2D m_albumThumbnail;
	public TextAsset m_songXml;

	/// <summary>
	/// When set, the resource is loaded directly as an AudioClip; otherwise it is read as a text
	/// asset holding base64, which is decoded and passed to the library model's encrypted-bytes
	/// loader.
	/// </summary>
	public bool m_resourceAudioUnencrypted;

	public override string ToString()
	{
		return "PreloadedSongModel[id=" + Id + ", Title=" + Title + ", Artist=" + Artist + ", Length=" + Length + "]";
	}

	public FileInfo SongAudioFile
	{
		get;
		set;
	}

	private SongGamePlayData m_gamePlayData;

	public FSSongScores SongScores
	{
		get;
		set;
	}

	/// <summary>
	/// TotalStars and GetDifficultyLevel need SongScores to be assigned from outside; nothing in
	/// this class sets it.
	/// </summary>
	public int TotalStars
	{
		get { return SongScores.TotalStars; }
	}

	public DifficultyLevelModel GetDifficultyLevel(int level)
	{
		return SongScores.GetDifficultyLevel(level);
	}

	public string Credits
	{
		get;
		set;
	}

	public int Rank
	{
		get;
		set;
	}

	public int DifficultyLevel
	{
		get;
		set;
	}
	
	public string StreamingSampleUrl
	{
		get;
		set;
	}

	public bool IsOwned
	{
		get { return true; }
		// Assignments are ignored, so IsOwned stays true.
		set { }
	}

	private DownloadState m_downloadState;
	private NotificationManager m_notificationManager = new NotificationManager();

	public NotificationManager NotificationManager
	{
		get { return m_notificationManager; }
	}

	public string Id
	{
		get;
		set;
	}

	public bool IsSongActive
	{
		get;
		set;
	}

	public string ArtistAmazonUrl
	{
		get { return SongUtils.AmazonArtistUrl(this.Artist); }
	}

	public Texture2D AlbumThumbnail
	{
		get { return m_albumThumbnail; }
		// The thumbnail comes only from the inspector field; assigning it throws
		// NotSupportedException.
		set { throw new System.NotSupportedException(); }
	}

	public string Title
	{
		get;
		set;
	}

	public string Artist
	{
		get;
		set;
	}

	public string Album
	{
		get;
		set;
	}

	public float Length
	{
		get;
		set;
	}

	public bool IsThumbnailLoaded
	{
		get { return AlbumThumbnail != null; }
	}

	private FSSongLibraryModel m_songLibraryModel;

	/// <summary>
	/// If the XML fails to parse, this logs and returns false before any download state is set.
	/// Otherwise the state becomes DOWNLOADED when a nonblank audio resource path exists and
	/// DOWNLOAD_MISSING when it does not, and a status notification is sent either way.
	/// </summary>
	public bool Init(FSSongLibraryModel songLibraryModel)
	{
		m_songLibraryModel = songLibraryModel;

		SongDataParser parser = ServiceLocator.Get.GetService<SongDataParserFactory>().NewParserInstance();
		parser.ReadTo(this, new StringReader(m_songXml.text));
		if (parser.IsError)
		{
			Debug.LogError("Error reading song xml: " + parser.Error);
			return false;
		}

		m_gamePlayData = parser.GamePlayData;
		Length = parser.SongLength;

		DownloadState s = DownloadState.DOWNLOAD_MISSING;
		if (HasPreloadedAudioResource())
		{
			s = DownloadState.DOWNLOADED;
		}

		UpdateDownloadState(s);

		return true;
	}

	/// <summary>
	/// A song with a bundled resource is activated in the library directly; one without goes
	/// through the purchase-and-download flow.
	/// </summary>
	public void DownloadSong()
	{
		Debug.Log("[" + Time.time + "] - " + this.GetType() + "::DownloadSong()");
		if (HasPreloadedAudioResource())
		{
			m_songLibraryModel.ActivatePreloadedSong(this);
		}
		else
		{
			ServiceLocator.Get.GetService<DownloadModel>().PurchaseAndDownloadFreeSong(this);
		}
	}

	public void LoadThumbnailImage()
	{
		ServiceLocator.Get.GetService<DownloadModel>().DownloadThumbnail(this);
	}

	/// <summary>
	/// Tries the bundled resource first. If that leaves result unloaded and SongAudioFile is set,
	/// it loads from disk through the library model. If neither path applies, result stays unloaded
	/// and no error message is set.
	/// </summary>
	public IEnumerator LoadAudio(LoadResult<AudioClip> result)
	{
		if (HasPreloadedAudioResource())
		{
			// attempt to load pre-loaded song audio
			yield return StartCoroutine(LoadAudioResource(result));
		}

		if (!result.IsLoaded && SongAudioFile != null)
		{
			// pre-loaded audio not available, so
			// attempt to load song from disk
			yield return StartCoroutine(m_songLibraryModel.LoadAudio(this, result));
		}
	}

	/// <summary>
	/// Every failure is logged and leaves result without a loaded object.
	/// </summary>
	private IEnumerator LoadAudioResource(LoadResult<AudioClip> result)
	{
		if (m_resourceAudioUnencrypted)
		{
			AudioClip audio = Resources.Load(m_resourcePathAudio, typeof(AudioClip)) as AudioClip;
			if (audio == null)
			{
				Debug.LogError("Failed to load mp3 audio clip for song [" + Id + "] " + Title + " from path '" + m_resourcePathAudio + "'");
				yield break;
			}
			result.LoadedObject = audio;

			yield break;
		}

		byte[] bytes = null;

		try
		{
			TextAsset resource = Resources.Load(m_resourcePathAudio, typeof(TextAsset)) as TextAsset;

			if (resource == null)
			{
				Debug.LogError("Failed to load b64-encoded audio clip for song [" + Id + "] " + Title + " from path '" + m_resourcePathAudio + "'");
				yield break;
			}

			// Decode the string into usable bytes
			bytes = Convert.FromBase64String(resource.text);
		}
		catch (System.Exception ex)
		{
			Debug.LogError("Failed to load b64-encoded audio clip for song [" + Id + "] " + Title + " from path '" + m_resourcePathAudio + "':" + ex.Message);
		}

		// The decrypting coroutine is started on the library model, so its lifetime is tied to
		// that component rather than to this one.
		if (bytes != null)
		{
			yield return m_songLibraryModel.StartCoroutine(m_songLibraryModel.LoadAudioFromEncryptedBytes(Id, bytes, result));
		}
	}

	/// <summary>
	/// Re-serialises the stored gameplay data and parses it into result with the registered format;
	/// when Init stored no data, it returns without touching result.
	/// </summary>
	public IEnumerator LoadGameplayData<T>(LoadResult<T> result) where T : class
	{
		if (m_gamePlayData == null)
		{
			yield break;
		}

		SongGamePlayDataFormat format = ServiceLocator.Get.GetService<SongGamePlayDataFormat>();
		format.TryParse(new StringReader(m_gamePlayData.Format()), result);
	}

	public void UpdateDownloadState(DownloadState s)
	{
		m_downloadState = s;
		NotificationManager.Dispatch(SongNotifications.SONG_DOWNLOAD_STATUS_UPDATE, this);
	}

	public void UpdateDownloadProgress(float pct)
	{
		NotificationManager.Dispatch(SongNotifications.SONG_DOWNLOAD_PROGRESS_UPDATE, pct);
	}

	public DownloadState DownloadState
	{
		get { return m_downloadState; }
	}

	/// <summary>
	/// Resets the state to DOWNLOAD_MISSING, which notifies this song's listeners, before
	/// publishing the error globally.
	/// </summary>
	public void HandleDownloadError(SongDownloadError error)
	{
		UpdateDownloadState(DownloadState.DOWNLOAD_MISSING);
		NotificationBus.Get.Dispatch(SongNotifications.DOWNLOAD_ERROR, error);
	}

	/// <summary>
	/// A path made only of whitespace counts as absent.
	/// </summary>
	private bool HasPreloadedAudioResource()
	{
		return (m_resourcePathAudio != null && m_resourcePathAudio.Trim().Length > 0);
	}
}
