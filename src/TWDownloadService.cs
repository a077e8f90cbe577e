/*
 * Builds download-URL requests against one endpoint, passing the account UUID plus either a pack
 * id or a song id; the pack variant maps a list of items and the song variant a single item.
 */
using UnityEngine;

public class TWDownloadService : DownloadService
{
	public static string GET_DOWNLOAD_URL_XML = "getDownloadUrlXML";

	public override GetPackDownloadUrlsRequest GetPackDownloadUrls(string uuid, string packId)
	{
		var req = new TWRequestBuilder(GET_DOWNLOAD_URL_XML)
				.AddParam(TWParam.UUID, uuid)
				.AddParam(TWParam.PACK_ID, packId);
		
		return new GetPackDownloadUrlsRequest(req.Execute());
	}
	
	public override GetSongDownloadUrlsRequest GetSongDownloadUrls(string uuid, string songId)
	{
		var req = new TWRequestBuilder(GET_DOWNLOAD_URL_XML)
			.AddParam(TWParam.UUID, uuid)
			.AddParam(TWParam.SONG_ID, songId);
		
		return new GetSongDownloadUrlsRequest(req.Execute());
	}
}
