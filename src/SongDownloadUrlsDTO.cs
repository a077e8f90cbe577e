/// <summary>
/// Holds the song id and the thumbnail, MP3 and timeline XML URLs returned by the download-URL
/// service; the mapper fills it and the download model reads the MP3 and timeline URLs.
/// </summary>
public class SongDownloadUrlsDTO
{
	private string m_songId;
	public string SongId 
	{
		get { return m_songId; }
		set { m_songId = value; }
	}
	
	private string m_thumbnailImageUrl;
	public string ThumbnailImageUrl
	{
		get { return m_thumbnailImageUrl; }
		set { m_thumbnailImageUrl = value; }
	}
	
	private string m_mp3Url;
	public string Mp3Url
	{
		get { return m_mp3Url; }
		set { m_mp3Url = value; }
	}
	
	private string m_timelineXmlUrl;
	public string TimelineXmlUrl
	{
		get { return m_timelineXmlUrl; }
		set { m_timelineXmlUrl = value; }
	}
	
	public override string ToString()
	{
		return "SongDonwloadUrlsDTO" + "[" + " songId=" + SongId + ", imageUrl=" 
			+ ThumbnailImageUrl + ", Mp3Url=" + Mp3Url + ", xmlUrl=" + TimelineXmlUrl
			+ "]";
	}
}
