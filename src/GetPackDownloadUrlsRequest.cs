/*
 * Requests download URLs for a pack, mapping each "item" element into a SongDownloadUrlsDTO list
 * that callers can search by song id.
 */
using System.Collections.Generic;

public class GetPackDownloadUrlsRequest : TWMonoXmlObjectServiceRequest<List<SongDownloadUrlsDTO>>
{
	public GetPackDownloadUrlsRequest(ServiceRequestContent req) 
		: base(req)
	{ 
		var itemHandler = new SongDownloadUrlsXmlObjectMapper(SongDownloadUrlsXmlObjectMapper.ELEM_ITEM);
		var songHandler = new GenericMonoXmlListMapper<SongDownloadUrlsDTO>(itemHandler);

		SetMapper(songHandler);
	}
	
	/// <summary>
	/// Linear search for the first DTO with an equal song id; null when nothing was mapped or no id
	/// matches.
	/// </summary>
	public SongDownloadUrlsDTO GetDownloadUrlsForSongId(string songId)
	{
		var list = MappedObject;
		if(list == null) {
			return null;
		}
		foreach(var dto in list) {
			if(dto != null && dto.SongId == songId) {
				return dto;
			}
		}
		
		return null;
	}
}
