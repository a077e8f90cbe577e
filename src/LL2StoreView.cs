/// <summary>
/// Store view holding the library and paid-store subviews. Each New…View call resets and returns
/// the same stored instance.
/// </summary>
public class LL2StoreView : SongMgmtScreenViewBase
{

    public LL2LibraryStoreView m_LibraryView;

    public LL2SongStoreView m_storePaidView;

    public LL2SongStoreView NewStorePaidView()
    {
        m_storePaidView.Reset();
        return m_storePaidView;
    }

    public LL2LibraryStoreView NewLibraryView()
    {
        m_LibraryView.Reset();
        return m_LibraryView;
    }
}
