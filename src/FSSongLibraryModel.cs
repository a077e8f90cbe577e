/*
 * Keeps the song library on disk under the app's persistent data path. Each song lives in
 * SongLib/<id> with data.json, gameplaydata.json, an audio file, an optional thumbnail.png and
 * scoring.properties, and Scratch holds temporary work. Loading clears Scratch, then a coroutine
 * scans SongLib, builds an FSSongModel for each readable directory, and merges in preloaded songs
 * and any songs added meanwhile before swapping the result into m_songs. AddSong stages new files
 * in Scratch and moves the finished directory into SongLib, so the files are complete before the
 * directory appears there. Audio is stored XOR-masked with one byte and unmasked into a temporary
 * mp3 in Scratch before Unity's WWW loads it; m_songs is null until loading finishes and after
 * unload.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Wordfall;

public class FSSongLibraryModel : AbstractCoLoadableModel,
	                              SongLibraryModel {		

	/// <summary>
	/// These are the file names inside each song directory; readers and writers build paths as
	/// songDir.FullName + "/" + name.
	/// </summary>
	private static string GAMEPLAY_DATA_FILE_NAME = "gameplaydata.json";
	private static string DATA_FILE_NAME          = "data.json";
	private static string SCORING_FILE_NAME       = "scoring.properties";
	private static string AUDIO_FILE_NAME_NO_ENC  = "audio.mp3";
	/// <summary>
	/// This is the masked variant: ReqSongAudioFile prefers it over the plain mp3, and
	/// IsAudioFileEncrypted picks the load path by its "mp3e" suffix.
	/// </summary>
	private static string AUDIO_FILE_NAME_ENC     = "audio.mp3e";
	private static string THUMBNAIL_FILE_NAME     = "thumbnail.png";
	
	public bool UnlockAllDifficultyLevels{
		get{ return m_unlockAllDifficultyLevels; }
	}
	
	/// <summary>
	/// Returns a copy, so a caller changing the list does not change the configured array; null
	/// gives an empty list.
	/// </summary>
	public List<LibrarySongModel> PreloadedSongs{
		get{ 
			return m_preloadedSongs != null ? 
					new List<LibrarySongModel>( m_preloadedSongs ) : 
					new List<LibrarySongModel>(); 
		}
	}
	
	/// <summary>
	/// Returns the live list, not a copy, so it is null before loading completes and after
	/// DoUnload.
	/// </summary>
	public List<LibrarySongModel> LibrarySongs{
		get{ return m_songs; }
	}
	
	/// <summary>
	/// Scans linearly by id and returns the first match or null; it throws when the library is not
	/// loaded, because LibrarySongs is then null.
	/// </summary>
	public LibrarySongModel GetSongById( string id ){
		foreach( LibrarySongModel song in LibrarySongs ){
			if( song.Id.Equals( id ) ){
				return song;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Order matters: Scratch is cleared before reading so leftover temp audio and unfinished
	/// staging folders are removed, and LoadSuccess is reported only after ReadSongs has replaced
	/// m_songs.
	/// </summary>
	protected override IEnumerator DoLoadCoroutine (){
		RecreateTempDir();
		yield return StartCoroutine( ReadSongs() );
		LoadSuccess();
	}
	
	/// <summary>
	/// Keeps only songs in the DOWNLOADED state: songs read at load or added by AddSong get that
	/// state, and DeleteSong sets DOWNLOAD_MISSING.
	/// </summary>
	public List<LibrarySongModel> PlayableSongs{
		get{
			List<LibrarySongModel> rslt = new List<LibrarySongModel>();
			foreach( LibrarySongModel librarySong in LibrarySongs ){
				if( librarySong.DownloadState == DownloadState.DOWNLOADED ){
					rslt.Add( librarySong );	
				}
			}
			return rslt;
		}
	}
	
	/// <summary>
	/// Builds a file URL from the absolute path so Unity's WWW can read a local file.
	/// </summary>
	public WWW FileToWWW( FileInfo f ){
		return new WWW( "file://" + f.FullName );
	}	

	/// <summary>
	/// Every library song comes first, in list order, then songs from the download model whose id
	/// is not already present, so on an id clash the library entry wins. Example: library {a,b} and
	/// downloads {b,c} give [a,b,c], with b from the library.
	/// </summary>
	public List<SongModel> PlayableVerifyingQueuedAndDownloadingSongs{
		get{
			List<SongModel> rslt = new List<SongModel>();
			Dictionary<string, SongModel> rsltById = new Dictionary<string, SongModel>();
			foreach( LibrarySongModel librarySong in LibrarySongs ){
				rslt.Add( librarySong );
				rsltById[ librarySong.Id ] = librarySong;
			}
			
			List<SongModel> verQueuedDownloading = ServiceLocator.Get.GetService<DownloadModel>().VerifyingQueuedAndDownloadingSongs;
			foreach( SongModel song in verQueuedDownloading ){
				if( !rsltById.ContainsKey( song.Id ) ){
					rsltById[ song.Id ] = song;
					rslt.Add( song );
				}
			}
			
			return rslt;
		}
	}

	/// <summary>
	/// Walks backwards so RemoveAt does not shift an unvisited entry, which removes every entry
	/// with the id, not only the first. The directory is then deleted recursively, outside the
	/// lock.
	/// </summary>
	public void DeleteSong( SongModel s ){
		lock( this ){
			for( int i=m_songs.Count - 1; i >= 0; i--  ){
				if( m_songs[ i ].Id == s.Id ){
					m_songs.RemoveAt( i );
				}
			}
		}
		s.UpdateDownloadState( DownloadState.DOWNLOAD_MISSING );
		DirectoryInfo songDir = GetSongDir( s.Id, false );
		if( songDir.Exists ){
			songDir.Delete( true );
		}
	}
	
	/// <summary>
	/// C# locks are reentrant, so DeleteSong can take the same lock again; each call removes the
	/// entry at index 0, so the loop ends.
	/// </summary>
	public void DeleteAllSongs(){
		lock( this ){
			while( m_songs.Count > 0 ){
				DeleteSong( m_songs[ 0 ] );
			}
			m_songs.Clear();
		}
	}

	/// <summary>
	/// True when any configured preloaded song has the same id; false when none are configured.
	/// </summary>
	private bool IsPreLoaded( SongModel testsong ){
		bool rslt = false;
		if( m_preloadedSongs != null ){
			foreach( PreloadedSongModel preloadedSong in m_preloadedSongs ){
				if( preloadedSong.Id == testsong.Id ){
					rslt = true;
				} 
			}
		}
		return rslt;
	}
	
	/// <summary>
	/// WriteSongAudio masks audio in place, so the caller's array is changed after this call.
	/// </summary>
	public void AddSong( SongModel song, string songDataXml, byte[] audio, SongGamePlayData gamePlayData, float length ){
		if( !IsLoaded ){
			// Load may still be running after it returns, so the song list may not be set yet.
			Load();
		}
		FSSongModel addSongModel = new FSSongModel( song, this );
		addSongModel.Length = length;
		
		// Creates a staging folder under Scratch named from the id and the ticks since a fixed
		// epoch, e.g. id "s1" gives Scratch/s1-<ticks>.
		DirectoryInfo tmpDir = new DirectoryInfo( GetTempDir( true ).FullName + "/" + NewTempDirName( song.Id ) );
		tmpDir.Create();
		
		// Write song data...
		WriteSongData( tmpDir, addSongModel );
		// Write gameplay data...
		WriteSongGameplayData( tmpDir, gamePlayData );
		// Write audio...
		WriteSongAudio( tmpDir, audio );
		
		// Scores are read before the old directory is removed; the scoring FileInfo keeps the path
		// SongLib/<id>/scoring.properties, which after the move lies in the new directory.
		DirectoryInfo songDir = GetSongDir( song.Id, false );
		ReadSongScoring( songDir, addSongModel );
		if( songDir.Exists ){
			// The existing directory is first renamed beside the staging folder and then deleted,
			// so SongLib/<id> is free for the move.
			DirectoryInfo oldSongDir = new DirectoryInfo( tmpDir + "-d" );
			songDir.MoveTo( oldSongDir.FullName );
			oldSongDir.Delete( true );
		}
		tmpDir.MoveTo( songDir.FullName );

		// Resolved after the move so the FileInfo objects point into SongLib rather than into the
		// staging folder, which no longer exists.
		addSongModel.SongAudioFile        = ReqSongAudioFile( songDir );
		addSongModel.SongGameplayDataFile = ReqSongGameplayDataFile( songDir );
		AddSongToList( addSongModel );
		
		// Set last, after the files are in place and the model is in the list, because
		// UpdateDownloadState dispatches a status notification.
		addSongModel.UpdateDownloadState( DownloadState.DOWNLOADED );
	}

	/// <summary>
	/// Writes only when the song directory already exists; otherwise the thumbnail is dropped.
	/// </summary>
	public void SaveThumbnail( SongModel song, byte[] thumbnail ){
		DirectoryInfo songDir = GetSongDir( song.Id, false );
		if( songDir.Exists ){
			WriteSongThumbnail( songDir, thumbnail );	
		}
	}

	/// <summary>
	/// Requires the song to be in the library. A score equal to the stored high score also counts,
	/// so that level's stars are rewritten and the file is saved; the return value tells whether
	/// anything was saved.
	/// </summary>
	public bool SaveResult( GamePlayModel game ){
		LibrarySongModel librarySong	= GetSongById( game.Song.Id );
		FSSongScores highScores 	= (FSSongScores)librarySong.SongScores;
		int playerScore 			= game.Score.Points;
		DifficultyLevelModel diff	= game.Difficulty;
		if( playerScore >= highScores.GetHighScoreForLevel( diff.DifficultyLevel ) ){
			highScores.SetHighScoreForLevel( game.Difficulty.DifficultyLevel, playerScore );
			highScores.SetStarsForLevel( game.Difficulty.DifficultyLevel, game.Score.Stars );
			highScores.Save();
			return true;
		}
		return false;
	}
	
	private bool IsAudioFileEncrypted( FileInfo f ){
		return f.Name.EndsWith( "mp3e" );
	}
	
	/// <summary>
	/// Chooses by file suffix; on failure result.LoadedObject is not set by this path.
	/// </summary>
	public IEnumerator LoadAudio( LibrarySongModel song, LoadResult<AudioClip> result ){
		if( IsAudioFileEncrypted( song.SongAudioFile ) ){
			yield return StartCoroutine( LoadAudioFromEncryptedFile( song.Id, song.SongAudioFile, result ) );
		}
		else{
			yield return StartCoroutine( LoadAudioFromFile( song.SongAudioFile, result ) );
		}
	}
	
	/// <summary>
	/// Reads the whole file into memory; the Int32 cast limits this to files under 2 GB.
	/// </summary>
	private IEnumerator LoadAudioFromEncryptedFile( string id, 
													FileInfo f,
													LoadResult<AudioClip> result ){
		BinaryReader encryptedIn = new BinaryReader( new FileStream( f.FullName, FileMode.Open, FileAccess.Read ) );
		byte[] b = encryptedIn.ReadBytes( (Int32)f.Length );
		encryptedIn.Close();
		yield return StartCoroutine( LoadAudioFromEncryptedBytes( id, b, result ) );
	}
	
	public IEnumerator LoadAudioFromEncryptedBytes( string id,
	                                                byte[] b,
													LoadResult<AudioClip> result ){
		ToggleEncryption( b );
		DirectoryInfo tmpDir = GetTempDir( true );
		long ticks = DateTime.Now.Ticks - new DateTime( 2000, 1, 1 ).Ticks;
		FileInfo tmpF = new FileInfo( tmpDir.FullName + "/" + id + "-" + ticks + UnityEngine.Random.Range( 0, 10000000 ) + ".mp3" );
		try{
			WriteBinary( tmpF, b );
			yield return StartCoroutine( LoadAudioFromFile( tmpF, result ) );
		}
		finally{
			if( tmpF != null && tmpF.Exists ){
				StartCoroutine( DeleteIn( tmpF, 1.0f ) );
			}
		}
	}
	
	/// <summary>
	/// On error it logs a warning and leaves result untouched.
	/// </summary>
	private IEnumerator LoadAudioFromFile( FileInfo f, LoadResult<AudioClip> result ){
		WWW www = FileToWWW( f );
		yield return www;
		if( www.error != null ){
			Debug.LogWarning("FSSongLibraryModel::LoadAudioFromFile Problem loading audio file from path '" + www.url + "': " + www.error );
			yield break;
		}
		result.LoadedObject = www.GetAudioClip( false );
	}
	
	/// <summary>
	/// Waits, then tries deletion up to 10 times, one second apart, stopping at the first success;
	/// each failed attempt is logged.
	/// </summary>
	private IEnumerator DeleteIn( FileInfo f, float seconds ){
		yield return new WaitForSeconds( seconds );
		int i = 0;
		while( i < 10 ){
			try{
				f.Delete();
				break;
			}
			catch( Exception e ){
				Debug.LogError("Error deleting file " + f.FullName + " on attempt " + i + ": " + e.Message );	
			}
			yield return new WaitForSeconds( 1 );
			i += 1;
		}
	}
	
	/// <summary>
	/// Replaces an entry with the same id in place, keeping its position, or appends; it creates
	/// the list when loading has not set it yet.
	/// </summary>
	private void AddSongToList( FSSongModel songModel ){
		lock( this ){
			if( m_songs == null ){
				m_songs = new List<LibrarySongModel>();
			}
			for( int i=0; i < m_songs.Count; i++ ){
				if( m_songs[ i ].Id == songModel.Id ){
					m_songs[ i ] = songModel;
					return;	
				}
			}
			m_songs.Add( songModel );	
		}
	}
	
	/// <summary>
	/// Each directory name is taken as the song id, and a directory that fails to read yields no
	/// song and is skipped.
	/// </summary>
	private IEnumerator ReadSongs(){
		DirectoryInfo songLibDir = GetSongLibDir( true );
		Dictionary<string, LibrarySongModel> songsById = new Dictionary<string, LibrarySongModel>();
		List<LibrarySongModel> songs = new List<LibrarySongModel>();
		// One result object is reused for every directory; the Reset before each read clears the
		// previous song so a failed read does not add it again.
		FSReadSongResult readSongRes = new FSReadSongResult();
		
		foreach( DirectoryInfo songDir in songLibDir.GetDirectories() ){
			string songId = songDir.Name;
			
			// Ignore duplicates...
			if( !songsById.ContainsKey( songId ) ){
				readSongRes.Reset();
				yield return StartCoroutine( ReadSong( songDir, readSongRes ) );
				LibrarySongModel song = readSongRes.Song;
				if( song != null ){
					songs.Add( song );
					songsById[ song.Id ] = song;
				}
			}
		}
		
		// Preloaded songs fill only ids not found on disk, and only when Init succeeds; their
		// score file lives in a song directory created for them.
		if( m_preloadedSongs != null ){
			foreach( PreloadedSongModel song in m_preloadedSongs ){
				if( song.Init( this ) && !songsById.ContainsKey( song.Id ) ){
					songsById[ song.Id ] = song;
					DirectoryInfo songDir = GetSongDir( song.Id, true );
					ReadSongScoring( songDir, song );
					songs.Add( song );
				}
			}
		}
		
		// Songs added while this coroutine was yielding are kept when their id was not read here.
		if( m_songs != null ){
			foreach( LibrarySongModel added in m_songs ){
				if( !songsById.ContainsKey( added.Id ) ){
					songsById[ added.Id ] = added;
					songs.Add( added );
				}
			}
		}
		// Replaces the list in a single assignment.
		m_songs = songs;
	}
	
	/// <summary>
	/// Replaces or appends like AddSongToList, but without the lock and without creating the list,
	/// so the library must be loaded.
	/// </summary>
	public void ActivatePreloadedSong( PreloadedSongModel song ){
		if( song.Init( this ) ){
			for( int i=0; i < m_songs.Count; i++ ){
				if( m_songs[ i ].Id == song.Id ){
					m_songs[ i ] = song;
					return;	
				}
			}
			m_songs.Add( song );
		}
	}
	
	/// <summary>
	/// Reading, file checks and validation run inside try, where any exception is logged and ends
	/// the coroutine with readSongRes.Song unset. The thumbnail load sits outside it because C#
	/// forbids a yield inside a try that has a catch.
	/// </summary>
	private IEnumerator ReadSong( DirectoryInfo songDir, FSReadSongResult readSongRes ){
		FSSongModel songModel = new FSSongModel( songDir.Name, this );
		
		try{
			ReadSongData( songDir, songModel );
			songModel.SongAudioFile = ReqSongAudioFile( songDir );
			songModel.SongGameplayDataFile = ReqSongGameplayDataFile( songDir );
			ReadSongScoring( songDir, songModel );
			ValidateSong( songModel );
		}
		catch( Exception e ){
			Debug.Log("Error reading song from dir " + songDir.FullName + ": " + e.Message );
			yield break;			
		}

		yield return StartCoroutine( ReadSongThumbnail( songDir, songModel ) );
		
		// Only songs that passed every check reach DOWNLOADED and are handed back.
		songModel.UpdateDownloadState( DownloadState.DOWNLOADED );
		
		readSongRes.Song = songModel;
	}
	
	/// <summary>
	/// The id starts from the directory name, but CopyPropsTo overwrites it with the parsed value,
	/// so both title and id are checked after parsing.
	/// </summary>
	private void ValidateSong( SongModel song ){
		if( song.Title == null || song.Title.Length == 0 ){
			throw new InvalidDataException("Invalid song: title cannot be null or empty");
		}
		if( song.Id == null || song.Id.Length == 0 ){
			throw new InvalidDataException("Invalid song: id cannot be null or empty");
		}
	}
	
	/// <summary>
	/// A scores object is attached whether or not the file exists.
	/// </summary>
	private void ReadSongScoring( DirectoryInfo songDir, LibrarySongModel songModel ){
		FileInfo scoringFile = new FileInfo( songDir.FullName + "/" + SCORING_FILE_NAME );
		FSSongScores scoringOut = new FSSongScores( scoringFile );
		scoringOut.Load();
		songModel.SongScores = scoringOut;
	}
	
	/// <summary>
	/// The thumbnail is optional: a missing file or a load error leaves AlbumThumbnail unchanged.
	/// </summary>
	private IEnumerator ReadSongThumbnail( DirectoryInfo songDir, FSSongModel songModel ){
		FileInfo f = new FileInfo( songDir.FullName + "/" + THUMBNAIL_FILE_NAME );
		if( !f.Exists ){
			yield break;
		}
		WWW www = FileToWWW( f );
		yield return www;
		if( www.error != null ){
			Debug.LogWarning("Error loading song thumbnail from '" + f.FullName + "': " + www.error );
			yield break;
		}
		songModel.AlbumThumbnail = www.texture;
	}

	/// <summary>
	/// XORs each byte with one fixed byte, in place; applying it twice restores the data, so the
	/// same method masks on write and unmasks on read.
	/// </summary>
	private void ToggleEncryption( byte[] b ){
		byte magic = (byte)179;
		for( int i=0; i < b.Length; i++ ){
			b[ i ] ^= magic;
		}
	}

	private void WriteSongXml( DirectoryInfo dir, string xml ){
		FileInfo f = new FileInfo ( dir.FullName + "/data.xml" );
		WriteText( f, xml );
	}

	private void WriteSongData( DirectoryInfo dir, LibrarySongModel song ){
		LibrarySongData d = LibrarySongData.FromLibrarySong( song );
		string json = d.ToJson();
		FileInfo f = new FileInfo ( dir.FullName + "/" + DATA_FILE_NAME );
		WriteText( f, json );
	}
	
	private void WriteSongGameplayData( DirectoryInfo dir, SongGamePlayData data ){
		string json = data.Format();
		FileInfo f = new FileInfo ( dir.FullName + "/" + GAMEPLAY_DATA_FILE_NAME );
		WriteText( f, json );
	}

	/// <summary>
	/// FileMode.Create truncates an existing file before writing.
	/// </summary>
	private void WriteText( FileInfo f, string text ){
		StreamWriter writer = new StreamWriter( new FileStream( f.FullName, FileMode.Create, FileAccess.Write ) );
		writer.Write( text );
		writer.Flush();
		writer.Close();
	}

	private void WriteSongThumbnail( DirectoryInfo dir, byte[] thumbnail ){
		FileInfo f = new FileInfo ( dir.FullName + "/" + THUMBNAIL_FILE_NAME );
		WriteBinary( f, thumbnail );
	}
	
	/// <summary>
	/// Always writes the masked name, so songs added here are stored as mp3e.
	/// </summary>
	private void WriteSongAudio( DirectoryInfo dir, byte[] audio ){
		FileInfo f = new FileInfo ( dir.FullName + "/" + AUDIO_FILE_NAME_ENC );
		ToggleEncryption( audio );
		WriteBinary( f, audio );
	}

	private void WriteBinary( FileInfo f, byte[] b ){
		BinaryWriter writer = new BinaryWriter( new FileStream( f.FullName, FileMode.Create, FileAccess.Write ) );
		writer.Write( b );
		writer.Flush();
		writer.Close();
	}
	
	/// <summary>
	/// Ticks since a fixed epoch make names differ between calls for the same id.
	/// </summary>
	private string NewTempDirName( string id ){
		long ticks = DateTime.Now.Ticks - new DateTime( 2000, 1, 1 ).Ticks;
		return id + "-" + ticks;
	}
	
	private void ReadSongData( DirectoryInfo songDir, 
	                           FSSongModel songModel ){
		FileInfo f = ReqSongDataFile( songDir );
		StreamReader reader = new StreamReader( new FileStream( f.FullName, FileMode.Open, FileAccess.Read ) );
		ReadSongData( songModel, reader );
		reader.Close();
	}
	
	/// <summary>
	/// Creates the directory only when asked, so paths that just check Exists do not create
	/// folders.
	/// </summary>
	private DirectoryInfo GetSongLibDir( bool create ){
		DirectoryInfo songLibDir = new DirectoryInfo( SongLibDirectoryPath );
		if( !songLibDir.Exists && create ){
			songLibDir.Create();
			Debug.Log("FSSongLibraryModel::GetSongLibDir: created at " + songLibDir.FullName );
		}
		return songLibDir;
	}
	
	/// <summary>
	/// Failures are logged and swallowed, so loading continues even if Scratch cannot be cleared.
	/// </summary>
	private void RecreateTempDir(){
		try{
			DirectoryInfo tmpDir = GetTempDir( false );
			if( tmpDir != null && tmpDir.Exists ){
				tmpDir.Delete( true );
			}
			GetTempDir( true );
		}
		catch( Exception e ){
			Debug.LogError("Error recreating tmp dir: " + e.Message );
		}
	}
	
	private DirectoryInfo GetTempDir( bool create ){
		DirectoryInfo d = new DirectoryInfo( TempDirectoryPath );
		if( !d.Exists && create ){
			d.Create();
		}
		return d;
	}
	
	private string AppDataDirectoryPath{
		get{ return Application.persistentDataPath; }
	}
	
	private string SongLibDirectoryPath{
		get{ return AppDataDirectoryPath + "/SongLib"; }
	}
	
	private string TempDirectoryPath{
		get{ return AppDataDirectoryPath + "/Scratch"; }
	}
	
	/// <summary>
	/// Throws FileNotFoundException when the file is absent; ReadSong turns that into a skipped
	/// song.
	/// </summary>
	private FileInfo ReqFile( DirectoryInfo dir, string fileName ){
		FileInfo f = new FileInfo( dir.FullName + "/" + fileName );
		if( !f.Exists ){
			throw new FileNotFoundException("Missing required file: '" + f.FullName + "'" );
		}
		return f;
	}
	
	/// <summary>
	/// With create false the returned DirectoryInfo may not exist, so callers check Exists.
	/// </summary>
	private DirectoryInfo GetSongDir( string songId, bool create ){
		DirectoryInfo d = new DirectoryInfo( GetSongLibDir( create ).FullName + "/" + songId );
		if( create && !d.Exists ){
			d.Create();
		}
		return d;
	}
	
	private FileInfo ReqSongDataFile( DirectoryInfo dir ){
		return ReqFile( dir, DATA_FILE_NAME);
	}
	
	/// <summary>
	/// The masked file wins when both exist, and the error names the masked path.
	/// </summary>
	private FileInfo ReqSongAudioFile( DirectoryInfo dir ){ 
		FileInfo f1 = new FileInfo( dir.FullName + "/" + AUDIO_FILE_NAME_ENC );
		if( f1.Exists ){
			return f1;
		}
		
		FileInfo f2 = new FileInfo( dir.FullName + "/" + AUDIO_FILE_NAME_NO_ENC );
		if( f2.Exists ){
			return f2;
		}
		
		throw new FileNotFoundException("Missing required file: '" + f1.FullName + "'" );
	}
	
	private FileInfo ReqSongGameplayDataFile( DirectoryInfo dir ){
		return ReqFile( dir, GAMEPLAY_DATA_FILE_NAME);
	}
	
	/// <summary>
	/// A parse failure, whether bad JSON or a missing Title or Id, becomes InvalidDataException,
	/// which ReadSong catches.
	/// </summary>
	private void ReadSongData( FSSongModel songModel, TextReader reader ){
		LibrarySongData songData;
		if( LibrarySongData.TryParse( reader, out songData ) ){
			songData.CopyPropsTo( songModel );
		}
		else{
			throw new InvalidDataException("Failed to parse data for song" );
		}
	}
	
	/// <summary>
	/// Drops the list, so LibrarySongs and the methods iterating it need a new Load afterwards.
	/// </summary>
	protected override void DoUnload (){
		m_songs = null;
	}
	
	public bool m_unlockAllDifficultyLevels = false;
	/// <summary>
	/// Read by ReadSongs, PreloadedSongs and IsPreLoaded; null means there are no preloaded songs.
	/// </summary>
	public PreloadedSongModel[] m_preloadedSongs = null;
	private List<LibrarySongModel> m_songs;
}
