/*
 * Presents one song pack cell: Go shows the pack name and the first song's thumbnail, and a click
 * selects the pack in the store model and opens the pack details screen.
 */
using UnityEngine;

public class DLSongStoreCellPresenter : MBGenericViewComponentPresenter<SongPackModel, DLSongStoreCellView>
{
    public SongThumbnailPresenter m_songThumbnailPresenter;
    
    public override void Bind()
    {
        m_view.Button.SetValueChangedDelegate(OnClick);
    }
    
    public override void Go()
    {
        SongPackModel vm = Model;

        m_view.PackNameLabel.Text = vm.PackName;

        // The thumbnail is skipped when the pack has no songs or its first song is null.
        if (vm.SongQty > 0 && vm.Songs[0] != null)
        {
            m_songThumbnailPresenter.GoWith(vm.Songs[0]);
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
