/*
 * Downloads songs one at a time through an active job and a FIFO queue of DownloadJob entries.
 * Entry points start coroutines that check reachability, optionally purchase a song's pack, fetch
 * the song's URLs and call QueueDownload; Download fetches and parses the timeline XML, fetches
 * the MP3, hands both to the song library and then calls NextDownload, on failure as well.
 * Cancelling stops every coroutine and requeues the active job; resuming restarts the queue.
 */
using System.IO;
using System.Collections;
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine;

public class TWDownloadModel : MonoBehaviour, DownloadModel
{
	private const int DOWNLOAD_CAP = 5;

	private DownloadJob m_activeDownload;
	private List<DownloadJob> m_downloadQueue = new List<DownloadJob>();
	
	/// <summary>
	/// Lists the active song first, then queued songs in order, skipping repeated song ids, so a
	/// song both active and queued appears once.
	/// </summary>
	public List<SongModel> VerifyingQueuedAndDownloadingSongs {
		get {
		
			var verifyingQueuedOrDownloadingSongList = new List<SongModel>();
			var dup = new Dictionary<string, SongModel>();
			lock(this) {
				if(m_activeDownload != null) {
					var song = m_activeDownload.SongModel;
					if(song != null) {
						verifyingQueuedOrDownloadingSongList.Add(song);
						dup[song.Id] = song;
					}
				}
				foreach(var download in m_downloadQueue) {
					if(download != null) {
						var song = download.SongModel;
						if(song != null && !dup.ContainsKey(song.Id)) {
							verifyingQueuedOrDownloadingSongList.Add(song);
							dup[song.Id] = song;
						}
					}
				}
			}
			return verifyingQueuedOrDownloadingSongList; 
		}
	}
	/// <summary>
	/// A finished or absent active job means the new job starts now; otherwise it waits at the end
	/// of the queue and its song is marked QUEUED.
	/// </summary>
	public void QueueDownload(SongDownloadUrlsDTO songUrls, SongModel songModel)
	{
		lock(this) {
			var job = new DownloadJob(songUrls, songModel);
			job.IsDone = false;
			if(m_activeDownload == null || m_activeDownload.IsDone) {
				m_activeDownload = job;
				StartCoroutine(Download(job));
			} else {
				m_downloadQueue.Add(job);
				songModel.UpdateDownloadState(DownloadState.QUEUED);
			}
		}
	}
	
	public void DownloadAssets(SongModel songModel)
	{
		StartCoroutine(DownloadUrlsThenQueue(songModel));
	}

	public void DownloadThumbnail(SongModel songModel)
	{
		StartCoroutine(DownloadUrlsThenThumbnail(songModel));
	}
	
	public void PurchaseAndDownloadFreeSong(SongModel songModel)
	{
		Debug.Log("[" + Time.time + "] - " + GetType() + "::PurchaseAndDownloadFreeSong() ID:"+ songModel.Id);
		StartCoroutine(PurchaseSongThenDownload(songModel));
	}

	public void CancelDownloadsInProgress()
	{
		// StopAllCoroutines ends every coroutine on this component, including URL fetches and
		// purchases, not just the active download.
		StopAllCoroutines();
		lock(this)
		{
			// An unfinished active job goes to the back of the queue, behind jobs already waiting,
			// and restarts from zero when ResumeDownloadsInProgress pulls it.
			if(m_activeDownload != null && !m_activeDownload.IsDone) {
				m_activeDownload.SongModel.UpdateDownloadState(DownloadState.QUEUED);
				m_downloadQueue.Add(m_activeDownload);
				m_activeDownload = null;
			}
		}
	}

	public void ResumeDownloadsInProgress()
	{
		NextDownload();
	}

	/// <summary>
	/// True only while a job is active and unfinished; queued jobs do not affect the result.
	/// </summary>
	public bool IsDownloadQueFull()
	{
		if(m_activeDownload == null)
			return false;
		
		if(m_activeDownload.IsDone)
			return false;

		return true;
	}

	private IEnumerator PurchaseSongThenDownload(SongModel songModel)
	{
       	// Fails fast with a NETWORK error before any store or purchase call when the server is
       	// unreachable.
       	if(!ServiceLocator.Get.GetService<NetworkAccessModel>().CheckAndUpdateLLServerReachability()) {
			songModel.HandleDownloadError(new SongDownloadError(ErrorType.NETWORK, "No internet"));
			yield break;
		}
		
		if(!ServiceLocator.Get.GetService<StoreModel>().IsLoaded) {
			// The store must be loaded to map the song id to its pack, which is what gets
			// purchased.
			yield return ServiceLocator.Get.GetService<StoreModel>().LoadCoroutine();
		}
		
		var purchaseReq = ServiceLocator.Get.GetService<StoreService>()
			.PurchasePack(AccountModel.UUID, 
				ServiceLocator.Get.GetService<StoreModel>().GetSongPackFromSongID(songModel.Id).Id);
		songModel.UpdateDownloadState(DownloadState.VERIFYING);
		
		yield return StartCoroutine(purchaseReq.Execute(this));
		
		if(purchaseReq.Succcess)
		{
			songModel.IsOwned = true;
			yield return StartCoroutine(DownloadUrlsThenQueue(songModel));
		}
		else
		{
			songModel.HandleDownloadError(new SongDownloadError(purchaseReq.ErrorType, purchaseReq.Error));
		}
	}

	/// <summary>
	/// Unlike the asset path this skips the reachability check and reports errors only to the log;
	/// on success the texture is set, a thumbnail notification is sent and the raw bytes are saved.
	/// </summary>
	private IEnumerator DownloadUrlsThenThumbnail(SongModel songModel)
	{
		var songUrlsReq = ServiceLocator.Get.GetService<DownloadService>()
			.GetSongDownloadUrls(AccountModel.UUID, songModel.Id);

		yield return StartCoroutine(songUrlsReq.Execute(this));

		if(songUrlsReq.IsError)
		{
			Debug.Log("TWDownloadModel::DownloadUrlsThenThumbnail: error downloading urls for songId '" 
				+ songModel.Id + "': '" + songUrlsReq.Error + "'");
			yield break;
		}
		
		var songUrls = songUrlsReq.DownloadUrls;
		var thumbnailWWW = new WWW(songUrls.ThumbnailImageUrl);
		
		yield return thumbnailWWW;
		
		if (thumbnailWWW.error != null)
		{
			Debug.Log("TWDownloadModel::DownloadUrlsThenThumbnail: loading thumbnail from url '" + thumbnailWWW.url + "': '" + thumbnailWWW.error + "'");
		}
		else
		{
			songModel.AlbumThumbnail = thumbnailWWW.texture;
			songModel.NotificationManager.Dispatch<LLNotifications>(LLNotifications.SONG_THUMBNAIL_LOADED, songModel);
			ServiceLocator.Get.GetService<SongLibraryModel>().SaveThumbnail(songModel, thumbnailWWW.bytes);
		}
		thumbnailWWW.Dispose();
		thumbnailWWW = null;
	}

	private IEnumerator DownloadUrlsThenQueue(SongModel songModel)
	{
		if(!ServiceLocator.Get.GetService<NetworkAccessModel>().CheckAndUpdateLLServerReachability()) 
		{
			songModel.HandleDownloadError(new SongDownloadError(ErrorType.NETWORK, "No internet"));
			yield break;
		}

		var songUrlsReq = ServiceLocator.Get.GetService<DownloadService>()
			.GetSongDownloadUrls(AccountModel.UUID, songModel.Id);
		// VERIFYING is set before the request runs, so the song shows that state while its URLs
		// are fetched.
		songModel.UpdateDownloadState(DownloadState.VERIFYING);

		yield return StartCoroutine(songUrlsReq.Execute(this));
		
		if(songUrlsReq.IsError)
		{
			Debug.Log("TWDownloadModel::DownloadUrlsThenQueue: error downloading urls for songId '" 
				+ songModel.Id + "': '" + songUrlsReq.Error + "', reqUrl='" + songUrlsReq.Url + 
				"\n" + songUrlsReq.ResponseText);
			songModel.HandleDownloadError(new SongDownloadError(songUrlsReq.ErrorType, songUrlsReq.Error));
		}
		else 
		{
			QueueDownload(songUrlsReq.DownloadUrls, songModel);
		}
	}
	
	private IEnumerator Download(DownloadJob job)
	{
		job.SongModel.UpdateDownloadState(DownloadState.DOWNLOADING);
		// NextDownload starts queued jobs without setting m_activeDownload, so Download records
		// its own job here.
		m_activeDownload = job; // in case it was queued
		var timelineXmlUrl = job.SongUrls.TimelineXmlUrl;
		var timelineXml = new WWW(timelineXmlUrl);
		
		while(!timelineXml.isDone)
		{
			// The timeline XML fills the first half of progress and the MP3 the second, e.g. XML
			// at 0.4 reports 0.2 and MP3 at 0.6 reports 0.8.
			var pct = timelineXml.progress/2f;
			job.SongModel.UpdateDownloadProgress(pct);
			yield return new WaitForEndOfFrame();
		}

		if(timelineXml.error != null)
		{
			Debug.Log("TWDownloadModel::Download: error downloading url '" + timelineXmlUrl + "'");
			job.SongModel.HandleDownloadError(new SongDownloadError(ErrorType.NETWORK, "Song data download failed"));
			
			// Each failure path marks the job done, clears the active slot and moves on, so one
			// bad song does not stall the queue.
			m_activeDownload.IsDone = true;
			m_activeDownload = null;
			NextDownload();
		}
		else
		{
			var songModel = job.SongModel;
			var songParser = ServiceLocator.Get.GetService<SongDataParserFactory>().NewParserInstance();
			// The XML is parsed before the MP3 is requested, so invalid song data ends the job
			// without an MP3 download.
			if(!songParser.ReadTo(songModel, new StringReader(timelineXml.text)))
			{
				Debug.Log("TWDownloadModel::Download: error parsing song data from url '" + timelineXmlUrl + "': " + songParser.Error + ", xml='" + timelineXml.text + "'");
				job.SongModel.HandleDownloadError(new SongDownloadError(ErrorType.NETWORK, "Downloaded song data is invalid"));
				
				m_activeDownload.IsDone = true;
				m_activeDownload = null;
				NextDownload();
			}
			else
			{
				var mp3Url = job.SongUrls.Mp3Url;
				var mp3 = new WWW(mp3Url);
				
				while(!mp3.isDone)
				{
					var pct = .5f + mp3.progress/2f;
					job.SongModel.UpdateDownloadProgress(pct);
					yield return new WaitForEndOfFrame();
				}
				
				if(mp3.error != null)
				{
					Debug.Log("TWDownloadModel::Download: error downloading url '" + mp3Url + "'");
					job.SongModel.HandleDownloadError(new SongDownloadError(ErrorType.NETWORK, "Song mp3 download failed"));
					
					m_activeDownload.IsDone = true;
					m_activeDownload = null;
					NextDownload();
				}
				else
				{
					// On success the job stays in the active slot marked done, which lets the next
					// QueueDownload start immediately.
					job.IsDone = true;
					// The library receives the raw XML text, MP3 bytes and the parser's gameplay
					// data and song length.
					ServiceLocator.Get.GetService<SongLibraryModel>().AddSong(
						songModel, 
						timelineXml.text, 
						mp3.bytes, 
						songParser.GamePlayData, songParser.SongLength);

					songModel.UpdateDownloadState(DownloadState.DOWNLOADED);
					NextDownload();
				}
				mp3.Dispose();
				mp3 = null;
			}
		}
		timelineXml.Dispose();
		timelineXml = null;
	}
	
	/// <summary>
	/// Pops the front job under the lock; when the queue is empty nothing starts.
	/// </summary>
	private void NextDownload()
	{
		lock(this)
		{
			if(m_downloadQueue.Count > 0)
			{
				var download = m_downloadQueue[0];
				m_downloadQueue.RemoveAt(0);
				StartCoroutine(Download(download));
			}
		}
	}
	

	private AccountModel AccountModel { get { return ServiceLocator.Get.GetService<AccountModel>(); } }
}

/// <summary>
/// Pairs a song's URLs with its model; IsDone marks a job finished or failed so QueueDownload can
/// start a new one.
/// </summary>
internal class DownloadJob
{
	private bool m_isComplete;
	public bool IsDone { 
		get { return m_isComplete; } 
		set { m_isComplete = value; }
	}

	private SongDownloadUrlsDTO m_songUrls;
	private SongModel m_songModel;
	
	public DownloadJob(SongDownloadUrlsDTO songUrls, SongModel songModel)
	{
		m_songUrls = songUrls;
		m_songModel = songModel;
	}
	
	public SongModel SongModel { get { return m_songModel; } }
	public SongDownloadUrlsDTO SongUrls { get { return m_songUrls; } }
}
