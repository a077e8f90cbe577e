/*
 * Presents one song in a library list cell. Bind hands the cell's song to the download-controls
 * and thumbnail presenters and hooks the cell button. Go fills in the title and artist and starts
 * both child presenters. Unbind detaches the button, unbinds both children and then deletes the
 * view. Go needs Bind to have run first, since it reads the Model values that Bind gave the
 * children.
 */
using UnityEngine;

/// <summary>
/// ViewComponentPressenter implementation for the Library Song Cell
/// </summary>
public class LibrarySongCellPresenter : MBGenericViewComponentPresenter<SongModel, LibrarySongCellView>
{
    public SongThumbnailPresenter m_songThumbnialPresenter;

    /// <summary>
    /// Implementation of Binding method in ViewComponentPresenter
    /// </summary>
    public override void Bind()
    {
        DownloadControlsPresenter downloadControlsPresenter = m_view.DownloadControlsView.Presenter as DownloadControlsPresenter;
        downloadControlsPresenter.Reset();
        downloadControlsPresenter.Model = Model;
        downloadControlsPresenter.Bind();

        m_songThumbnialPresenter.Reset();
        m_songThumbnialPresenter.Model = Model;
        m_songThumbnialPresenter.Bind();

        m_view.Button.SetValueChangedDelegate(OnSongCellClick);
    }

    /// <summary>
    /// Implementation of Go method in ViewComponentPresenter
    /// </summary>
    public override void Go()
    {
        SongModel model = Model;

        m_view.TitleLabel.Text = model.Title;
        m_view.ArtistLabel.Text = model.Artist;

        m_view.DownloadControlsView.Presenter.Go();
        m_songThumbnialPresenter.Go();
    }
    /// <summary>
    /// Implementation of Unbinding method in ViewComponentPresenter
    /// </summary>
    public override void Unbind()
    {
        // Detaching the delegate first means OnSongCellClick is no longer called while the child
        // presenters are being unbound and the view deleted.
        m_view.Button.SetValueChangedDelegate(null);
        m_songThumbnialPresenter.Unbind();
        m_view.DownloadControlsView.Presenter.Unbind();
        m_view.Delete();
    }

    private void OnSongCellClick(IUIObject obj)
    {
        // Only a song in the DOWNLOADED state is playable. The song is looked up again in the song
        // library by Id, and the click does nothing if no library entry is found.
        if (Model.DownloadState == DownloadState.DOWNLOADED)
        {
            LibrarySongModel lsModel = ServiceLocator.Get.GetService<SongLibraryModel>().GetSongById(Model.Id);
            if(lsModel != null)
            {
                ServiceLocator.Get.GetService<GamePlayModel>().PrepareToPlay(lsModel);    
            }
        }
    }
}
