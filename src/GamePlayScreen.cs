/*
 * Singleton Place under the key "game_play", shared through PLACE.
 */
using UnityEngine;

public class GamePlayScreen : Place
{
    public static readonly GamePlayScreen PLACE = new GamePlayScreen();

    protected GamePlayScreen() : base("game_play")
    {
    }
}
