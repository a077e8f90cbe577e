/// <summary>
/// Song list view that also supplies the editor-assigned prefab for the visit-store cell and an
/// optional factory for full-cell ad cells.
/// </summary>
public class SongSelectionListView : GenericCellListView<SongSelectionCellView, SongSelectionCellFactory> {

  public UIListButton m_visitSongStoreCellPrefab;
  public LL2FullCellAdCellFactory m_fullCellAdCellFactory;

  public UIListButton VisitSongStoreCellPrefab {
    get {
      return m_visitSongStoreCellPrefab;
    }
  }

  public LL2FullCellAdCellFactory FullCellAdCellFactory {
    get {
      return m_fullCellAdCellFactory;
    }
  }
}
