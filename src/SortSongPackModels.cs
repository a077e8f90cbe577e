/*
 * Comparers that order song packs by newest release date first, by name, or by ascending rank;
 * each is exposed as one shared static instance.
 */
using System;
using System.Collections.Generic;

public class SortBySongPackReleaseDate : IComparer<SongPackModel>
{
	public static SortBySongPackReleaseDate SORT = new SortBySongPackReleaseDate();

	public int Compare(SongPackModel x, SongPackModel y)
	{
		// descending
		return y.ReleaseDate.CompareTo(x.ReleaseDate);
	}
}

public class SortBySongPackName : IComparer<SongPackModel>
{
	public static SortBySongPackName SORT = new SortBySongPackName();

	public int Compare(SongPackModel x, SongPackModel y)
	{
		// string.CompareTo is culture-sensitive, and a null PackName on x throws
		// NullReferenceException.
		return x.PackName.CompareTo(y.PackName);
	}
}

public class SortBySongPackPopularity : IComparer<SongPackModel>
{
	public static SortBySongPackPopularity SORT = new SortBySongPackPopularity();

	public int Compare(SongPackModel x, SongPackModel y)
	{
		// The lower rank sorts first, so rank 1 comes before rank 3.
		return x.Rank - y.Rank;
	}
}
