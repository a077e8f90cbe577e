using UnityEngine;

/// <summary>
/// Factory for Library song cells.
/// </summary>
public class LibrarySongCellFactory : GenericCellViewFactory<LibrarySongCellView>
{
}
