/// <summary>
/// Requests one song's download URLs, mapping a single "item" element into the SongDownloadUrlsDTO
/// exposed as DownloadUrls.
/// </summary>
public class GetSongDownloadUrlsRequest : TWMonoXmlObjectServiceRequest<SongDownloadUrlsDTO>
{
	public GetSongDownloadUrlsRequest(ServiceRequestContent req) 
		: base(req)
	{ 
		SetMapper(new SongDownloadUrlsXmlObjectMapper(SongDownloadUrlsXmlObjectMapper.ELEM_ITEM)); 
	}
	
	public SongDownloadUrlsDTO DownloadUrls {
		get { return MappedObject; }
	}
}
