/*
 * Generic comparers that order song models by title, by rank, by artist, or downloaded first and
 * then by title. The type parameter lets the same logic sort lists of any SongModel subtype.
 * SortSongs holds shared instances typed for SongModel and for LibrarySongModel.
 */
using System;
using System.Collections.Generic;

public class SortBySongTitle<SongModelType> : IComparer<SongModelType> where SongModelType : SongModel
{
	public int Compare(SongModelType x, SongModelType y)
	{
		return x.Title.CompareTo(y.Title);
	}
}

public class SortBySongPopularity<SongModelType> : IComparer<SongModelType> where SongModelType : SongModel
{
	public int Compare(SongModelType x, SongModelType y)
	{
		// The lower rank sorts first; a rank of -1 sorts ahead of every positive rank.
		return x.Rank - y.Rank;
	}
}

public class SortBySongArtist<SongModelType> : IComparer<SongModelType> where SongModelType : SongModel
{
	public int Compare(SongModelType x, SongModelType y)
	{
		return x.Artist.CompareTo(y.Artist);
	}
}

public class SortByDownloadStatusAndSongTitle<SongModelType> : IComparer<SongModelType> where SongModelType : SongModel
{
	/// <summary>
	/// Any state other than DOWNLOADED counts as not downloaded. So a downloaded song x against a
	/// missing song y returns -1, the reverse returns 1, and two songs in the same group fall
	/// through to comparing titles.
	/// </summary>
	public int Compare(SongModelType x, SongModelType y)
	{
		// Downloaded songs will display first
		if (x.DownloadState == DownloadState.DOWNLOADED)
		{
			if (y.DownloadState != DownloadState.DOWNLOADED)
			{
				return -1;
			}
		}
		else
		{
			if (y.DownloadState == DownloadState.DOWNLOADED)
			{
				return 1;
			}
		}

		// Then sort by title. DOWNLOADED songs will be at the top of the list, in ascending order
		// followed by MISSING songs in ascending order.
		return x.Title.CompareTo(y.Title);
	}
}

/// <summary>
/// Stateless comparers can be shared, so callers reuse these instances rather than allocating their
/// own.
/// </summary>
public class SortSongs
{
	public static SortBySongTitle<SongModel> BY_SONG_TITLE = new SortBySongTitle<SongModel>();
	public static SortBySongPopularity<SongModel> BY_POPULARITY = new SortBySongPopularity<SongModel>();
	public static SortBySongArtist<SongModel> BY_ARTIST = new SortBySongArtist<SongModel>();
	public static SortByDownloadStatusAndSongTitle<SongModel> BY_SONG_DOWNLOAD_STATUS_AND_TITLE = new SortByDownloadStatusAndSongTitle<SongModel>();

	public static SortBySongTitle<LibrarySongModel> BY_LIBRARY_SONG_TITLE = new SortBySongTitle<LibrarySongModel>();
}
