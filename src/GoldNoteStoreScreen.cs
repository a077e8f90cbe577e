/*
 * Singleton Place under the key "gold_note_store", shared through PLACE.
 */
using UnityEngine;

public class GoldNoteStoreScreen : Place
{
    public static readonly GoldNoteStoreScreen PLACE = new GoldNoteStoreScreen();

    protected GoldNoteStoreScreen()
        : base("gold_note_store")
    {
    }
}   
