/// <summary>
/// Song selection view exposing its list view field through a read-only property.
/// </summary>
public class LL2SongSelectionView : SongMgmtScreenViewBase
{

    public SongSelectionListView m_listView;

    public SongSelectionListView SongSelectionListView
    {
        get { return m_listView; }
    }

}
