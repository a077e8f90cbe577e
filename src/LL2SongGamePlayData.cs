/*
 * Pairs a parsed song with the raw text it came from. Format returns that raw text, and JSON
 * writing is not supported and throws.
 */
using System;
using LitJson;

public class LL2SongGamePlayData : SongGamePlayData {
	private string m_xml;
	private LL2ReadOnlySong m_xmlSong;
	
	public LL2SongGamePlayData (LL2ReadOnlySong song, string xml) {
		m_xml = xml;
		m_xmlSong = song;
	}
	
	public string Format () {
		return m_xml;
	}
	
	public LL2ReadOnlySong SongData { get { return m_xmlSong; } }

	public void WriteJson( JsonWriter w ) {
		throw new NotSupportedException();
	}
}
