/*
 * Builds artist search links for online music stores by URL-escaping the artist name into a fixed
 * query string.
 */
using UnityEngine;

public class SongUtils
{
	public static string AmazonArtistUrl(string artistName)
	{
		string url = "http://www.amazon.com/s/ref=nb_sb_noss?url=search-alias%3Ddigital-music&field-keywords=" + WWW.EscapeURL(artistName) + "&x=0&y=0";
		return url;
	}

	public static string ITunesArtistUrl(string artistName)
	{
		// Spaces are removed before escaping, so "The Band" is sent as "TheBand".
		artistName = artistName.Replace(" ", string.Empty);
		string url = "http://search.itunes.apple.com/WebObjects/MZContentLink.woa/wa/link?path=" + WWW.EscapeURL(artistName);
		return url;
	}
}
