/*
 * Presents one song pack as a store cell. Go writes the pack name without any '#' and loads a
 * thumbnail from the first song. A click selects the pack and opens pack details.
 */
using System;
using System.Linq;

/// <summary>
/// Represents a view that shows a store song pack.
/// </summary>
public class LL2SongStoreCellPresenter : MBGenericViewComponentPresenter<SongPackModel, LL2SongStoreCellView>
{
    /// <summary>
    /// Presenter for dealing with showing song pack preview images.
    /// </summary>
    public SongThumbnailPresenter m_songThumbnailPresenter;

    public override void Bind()
    {
        m_view.Button.SetValueChangedDelegate(OnClick);
    }

    public override void Go()
    {
        SongPackModel pack = this.Model;
        m_view.PackNameLabel.Text = pack.PackName;

        // Every '#' is removed, so "#1 Hits" shows as "1 Hits".
        if (m_view.PackNameLabel.Text.Contains("#"))
        {
            string s = m_view.PackNameLabel.Text.Replace("#",string.Empty);
            m_view.PackNameLabel.Text = s;
        }

        // SongQty is checked before indexing, so an empty pack or a null first song gets no
        // thumbnail.
        if (pack.SongQty > 0 && pack.Songs[0] != null)
        {
            m_songThumbnailPresenter.GoWith(pack.Songs[0]);
        }
    }

    public override void Unbind()
    {
        m_songThumbnailPresenter.Unbind();
        m_view.Button.SetValueChangedDelegate(null);
        m_view.Delete();
    }

    private void OnClick(IUIObject obj)
    {
        ServiceLocator.Get.GetService<StoreModel>().SelectedSongPack = Model;
        ServiceLocator.Get.GetService<AppController>().GoToPlace(PackDetailsScreen.PLACE);
    }
}
