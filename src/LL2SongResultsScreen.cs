/*
 * Declares the place keyed "song_results" and its single shared PLACE instance.
 */
using UnityEngine;

public class LL2SongResultsScreen : Place
{
    protected LL2SongResultsScreen() : base("song_results") { }

    public static readonly LL2SongResultsScreen PLACE = new LL2SongResultsScreen();
}
