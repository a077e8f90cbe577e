/*
 * Abstract component whose subclasses build download-URL requests for a whole pack or one song.
 */
using UnityEngine;

public abstract class DownloadService : MonoBehaviour
{
	public abstract GetPackDownloadUrlsRequest GetPackDownloadUrls(string uuid, string packId);
	public abstract GetSongDownloadUrlsRequest GetSongDownloadUrls(string uuid, string songId);
}
