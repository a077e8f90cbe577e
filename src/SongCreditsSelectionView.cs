/// <summary>
/// Holds the song credits selection list view for its presenter to read.
/// </summary>
public class SongCreditsSelectionView : SongMgmtScreenViewBase
{
    public SongCreditsSelectionListView m_listView;

    public SongCreditsSelectionListView ListView
    {
        get { return m_listView; }
    }
}
