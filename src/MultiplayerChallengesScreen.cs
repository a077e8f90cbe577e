/*
 * Place for the challenges screen, with one static instance named multiplayer-challenges.
 */
using UnityEngine;

public class MultiplayerChallengesScreen :
    Place
{
    public static readonly MultiplayerChallengesScreen PLACE = new
        MultiplayerChallengesScreen();

    protected MultiplayerChallengesScreen() : base("multiplayer-challenges")
    {
    }
}
