using UnityEngine;

/// <summary>
/// Represents a store view that lists the songs in the user's library.
/// </summary>
public class LL2LibraryStoreView : StoreSubviewView
{
}
