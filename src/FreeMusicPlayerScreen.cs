/*
 * Singleton Place under the key "free_music_player", shared through PLACE.
 */
using UnityEngine;

public class FreeMusicPlayerScreen : Place
{
    public static readonly FreeMusicPlayerScreen PLACE = new FreeMusicPlayerScreen();

    protected FreeMusicPlayerScreen() : base("free_music_player")
    {
    }
}
