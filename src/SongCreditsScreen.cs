/*
 * Declares the place singleton for the song credits screen.
 */
using UnityEngine;

public class SongCreditsScreen : Place
{
    protected SongCreditsScreen() : base("song_credits") { }
    public static readonly SongCreditsScreen PLACE = new SongCreditsScreen();
}
