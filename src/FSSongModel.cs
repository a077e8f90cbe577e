/*
 * Represents one song stored in the file-system library. It keeps its download state, its gameplay
 * data file and a reference to FSSongLibraryModel, which runs its audio loading coroutine.
 * Changing the state dispatches SONG_DOWNLOAD_STATUS_UPDATE, while downloads and thumbnails are
 * handed to the DownloadModel service.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using Wordfall;

public class FSSongModel : AbstractLibrarySongModel {

	public FileInfo SongGameplayDataFile{
		get;set;
	}
	
	/// <summary>
	/// Used when reading from disk; the other fields are filled later from data.json.
	/// </summary>
	public FSSongModel( string id, FSSongLibraryModel songLibraryModel )
	{
		Id = id;
		m_songLibraryModel = songLibraryModel;
	}
	
	/// <summary>
	/// Copies metadata for AddSong; Length and Rank are not copied, and AddSong sets Length itself.
	/// </summary>
	public FSSongModel( SongModel song,
	                    FSSongLibraryModel songLibraryModel ){
		Album			= song.Album;
		AlbumThumbnail	= song.AlbumThumbnail;
		Artist			= song.Artist;
		Id				= song.Id;
		Title			= song.Title;
		Credits			= song.Credits;

		m_songLibraryModel = songLibraryModel;
	}
	
	public override string ToString (){
		return "FSSongModel[id=" + Id + 
				", Title=" + Title + 
				", Artist=" + Artist + 
				", Length=" + Length + "]";
	}
	
	public override DownloadState DownloadState{
		get{ return m_downloadState; } 
	}
	
	public override void DownloadSong(){
		Debug.Log("[" + Time.time +"] - " + this.GetType() + "::DownloadSong()");
		DownloadModel downloadModel = ServiceLocator.Get.GetService<DownloadModel>();
		downloadModel.DownloadAssets( this );		
	}
	
	/// <summary>
	/// Runs on the library's coroutine runner, which picks the masked or plain audio path.
	/// </summary>
	public override IEnumerator LoadAudio (LoadResult<AudioClip> result){
		yield return m_songLibraryModel.StartCoroutine( m_songLibraryModel.LoadAudio( this, result ) );
	}
	
	/// <summary>
	/// On a read error result is left untouched; otherwise the text goes to the
	/// SongGamePlayDataFormat service to be parsed into T.
	/// </summary>
	public override IEnumerator LoadGameplayData<T>(LoadResult<T> result)
	{	
		FileInfo f = SongGameplayDataFile;
		WWW www = m_songLibraryModel.FileToWWW( f );
		yield return www;
		if( www.error != null ){
			Debug.LogWarning("Problem loading gameplay data file from path '" + f.FullName + "': " + www.error );
			yield break;
		}
		SongGamePlayDataFormat format = ServiceLocator.Get.GetService<SongGamePlayDataFormat>();
		format.TryParse<T>( new StringReader( www.text ), result );
	}
	
	/// <summary>
	/// Notifies on every call, even when the state has not changed.
	/// </summary>
	public override void UpdateDownloadState (DownloadState ds){
		m_downloadState = ds;
		NotificationManager.Dispatch<SongNotifications>( SongNotifications.SONG_DOWNLOAD_STATUS_UPDATE, this );
	}

	public override void LoadThumbnailImage (){
		DownloadModel downloadModel = ServiceLocator.Get.GetService<DownloadModel>();
		downloadModel.DownloadThumbnail( this );
	}
												  
	private DownloadState m_downloadState;
	private FSSongLibraryModel m_songLibraryModel;																																									
}
