/*
 * Reads a whole song document and parses it with the song object mapper. It rejects songs without
 * a title or a positive id, copies album, artist, id, title and credits onto the target SongModel,
 * and keeps the parsed song with its raw text as gameplay data. Any failure returns false.
 */
using System;
using System.IO;
using LitJson;

public class LL2SongDataParser : SongDataParser {
	private LL2SongGamePlayData m_songData;
	private string m_error;

	public bool ReadTo (SongModel targetSong, TextReader reader) {
		string xml = null;
		try {
			xml = reader.ReadToEnd();
			
			// parse the song
			StringReader xmlReader = new StringReader(xml);
			LL2ReadOnlySong lbSong = null;
			if (!LL2ReadOnlySong.SongObjectMapper.TryParse(xmlReader, out lbSong) || !IsValidSong(lbSong)) {
				// Only this path fills Error; an exception is logged and returns false with Error
				// left null.
				m_error = "Invalid song data: '" + xml + "'";
				return false;
			}
			CopyProps( lbSong, targetSong );
			
			// keep hold of lyric legend specific song data
			m_songData = new LL2SongGamePlayData( lbSong, xml );
			
		} catch ( Exception e ) {
			UnityEngine.Debug.LogError( "Error parsing song: " + e.Message + ", xml=" + xml );
			return false;
		}
		
		return true;
	}
	
	private bool IsValidSong (LL2ReadOnlySong song) {
		if ( song != null && song.Title == null || song.SongId <= 0 ) {
			return false;
		}
		return true;
	}
	
	private void CopyProps (LL2ReadOnlySong fromSong, SongModel toSong) {
		toSong.Album = fromSong.Album;
		toSong.Artist = fromSong.Artist;
		// The numeric id becomes text, so 42 becomes "42".
		toSong.Id = fromSong.SongId.ToString();
		toSong.Title = fromSong.Title;
		toSong.Credits = fromSong.Credits;
	}
	
	public SongGamePlayData GamePlayData { get { return m_songData; } }
	public float SongLength {
		// Returns 0 until a parse succeeds.
		get { return m_songData != null ? m_songData.SongData.Length : 0f; }
	}
	
	public bool IsError {
		get { return Error != null; }
	}
	
	public string Error {
		get { return m_error; }
	}
}
