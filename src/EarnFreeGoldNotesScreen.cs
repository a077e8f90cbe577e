/*
 * Singleton Place keyed "earn_free_gold_notes"; the protected constructor leaves PLACE as the
 * shared instance.
 */
using UnityEngine;

public class EarnFreeGoldNotesScreen : Place
{
    public static readonly EarnFreeGoldNotesScreen PLACE = new EarnFreeGoldNotesScreen();

    protected EarnFreeGoldNotesScreen()
        : base("earn_free_gold_notes")
    {
    }
}
