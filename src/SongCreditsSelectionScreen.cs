/*
 * Declares the place singleton for the song credits selection screen.
 */
using UnityEngine;

public class SongCreditsSelectionScreen : Place
{
    protected SongCreditsSelectionScreen() : base("song_credits_selection") { }
    public static readonly SongCreditsSelectionScreen PLACE = new SongCreditsSelectionScreen();
}
