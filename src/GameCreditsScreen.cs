/*
 * Singleton Place under the key "game_credits", shared through PLACE.
 */
using UnityEngine;

public class GameCreditsScreen : Place
{
    public static readonly GameCreditsScreen PLACE = new GameCreditsScreen();

    protected GameCreditsScreen()
        : base("game_credits")
    {
    }
}
