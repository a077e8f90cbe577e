/*
 * Holds the song chosen for the credits screen as a settable property.
 */
using UnityEngine;

public class TWSongCreditsModel : MonoBehaviour, SongCreditsModel
{
    public SongModel Song
    {
        get;
        set;
    }
}
