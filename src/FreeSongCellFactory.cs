using UnityEngine;

/// <summary>
/// Factory for free song cells.
/// </summary>
public class FreeSongCellFactory : GenericCellViewFactory<FreeSongCellView>
{
}
