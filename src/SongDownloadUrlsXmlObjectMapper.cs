/// <summary>
/// Fills a SongDownloadUrlsDTO from the children of an "item" element, copying song id, image, MP3
/// and timeline URLs as each element closes. Validation then rejects a result missing the song id,
/// MP3 URL or timeline URL, while a missing thumbnail URL is allowed.
/// </summary>
public class SongDownloadUrlsXmlObjectMapper : GenericMonoXmlObjectMapper<SongDownloadUrlsDTO>
{
	public static string ELEM_ITEM = "item";
		
	private const string ELEM_ARTIST_NAME = "artist";
	private const string ELEM_SONG_NAME = "title";
	private const string ELEM_SONG_ID = "song_id";
	private const string ELEM_IMAGE_URL = "image_url";
	private const string ELEM_MP3_URL = "mp3_url";
	private const string ELEM_TIMELINE_XML_URL = "xml_url";

    public SongDownloadUrlsXmlObjectMapper(string elemName) : base(elemName)
    {
    }
    public SongDownloadUrlsXmlObjectMapper() : base()
    {
	}
	
	/// <summary>
	/// Runs the base checks first; the first missing field found sets the error text and returns
	/// false.
	/// </summary>
	public override bool IsMappedObectValid(out string error)
	{
		if (!base.IsMappedObectValid(out error))
		{
			return false;
		}
		
		SongDownloadUrlsDTO result = CurMappedObject;
		if (result == null)
		{
			error = "Result is null";
			return false;
		}
		if (result.SongId == null)
		{
			error = "Song id is null";
			return false;
		}		
		if (result.Mp3Url == null)
		{
			error = "Mp3 url is null";
			return false;
		}		
		if (result.TimelineXmlUrl == null)
		{
			error = "Data url is null";
			return false;
		}		
		
		error = null;
		return true;
	}


	/// <summary>
	/// Element names not matched here are ignored.
	/// </summary>
	protected override void DoSelfOnEndElement(string name)
	{
		var curSong = CurMappedObject;
		if(name == ELEM_IMAGE_URL)
		{
			curSong.ThumbnailImageUrl = GetElementContent();
		}
		else if(name == ELEM_MP3_URL)
		{
			curSong.Mp3Url = GetElementContent();
		}
		else if(name == ELEM_TIMELINE_XML_URL)
		{
			curSong.TimelineXmlUrl = GetElementContent();
		}
		else if(name == ELEM_SONG_ID)
		{
			curSong.SongId = GetElementContent();
		}
	}
}
