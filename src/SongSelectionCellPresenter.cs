/*
 * Presents one song row in the selection list. Bind listens for the song's download-status
 * notifications and passes the model to the thumbnail and download-controls presenters. Go fills
 * the labels, swaps in the library's copy of the song when one exists, and then shows either the
 * star count or the download controls. A click plays the song only when the model is a downloaded
 * library song; otherwise it dispatches a not-fully-downloaded notification. Unbind removes the
 * listener and deletes the view.
 */
using UnityEngine;

public class SongSelectionCellPresenter : MBGenericViewComponentPresenter<SongModel, SongSelectionCellView> {

  public SongThumbnailPresenter m_thumbnailPresenter;
  /// <summary>
  /// When true, the star sprite and star count are hidden no matter which branch
  /// DisplayStarsOrDownloadControls takes.
  /// </summary>
  public bool m_hideStars;

  public override void Bind() {
    BindSongModel();
    m_view.Button.SetValueChangedDelegate(OnClick);
    m_thumbnailPresenter.Reset();
    m_thumbnailPresenter.Model = Model;
    m_thumbnailPresenter.Bind();

    DownloadControlsPresenter dcPresenter = (DownloadControlsPresenter) m_view.DownloadControlsView.Presenter;
    dcPresenter.Reset();
    dcPresenter.Model = Model;
  }

  public override void Unbind() {
    UnbindSongModel();
    m_view.DownloadControlsView.Presenter.Unbind();
    m_thumbnailPresenter.Unbind();
    m_view.Button.SetValueChangedDelegate(null);
    m_view.Delete();
  }

  public override void Go() {
    UpdateDisplay();
  }

  /// <summary>
  /// Acts only on the downloaded state: the row switches to the library model and shows its stars.
  /// </summary>
  private void OnSongDownloadStatus(Notification n) {
    if (Model.DownloadState == DownloadState.DOWNLOADED) {
      UsePlayableSong();
      DisplayStarsOrDownloadControls();
    }
  }

  private void UsePlayableSong() {
    // look up the song in the library and see if it restates the state of our model.
    // Specifically, downloading verifying queued songs do not have a length, which
    // is needed by the LibrarySongModel
    LibrarySongModel libMod = ServiceLocator.Get.GetService<SongLibraryModel>().GetSongById(Model.Id);
    // Swaps only when the library returns a different instance. The status listener moves to the
    // new model, so UnbindSongModel later removes it from the model it was registered on.
    if (libMod != null && libMod != Model) {
      UnbindSongModel();
      Model = libMod;
      BindSongModel();
    }
  }

  private void UnbindSongModel() {
    Model.NotificationManager.RemoveListener(SongNotifications.SONG_DOWNLOAD_STATUS_UPDATE, OnSongDownloadStatus);
  }

  private void BindSongModel() {
    Model.NotificationManager.RegisterListener(SongNotifications.SONG_DOWNLOAD_STATUS_UPDATE, OnSongDownloadStatus);
  }

  private void UpdateDisplay() {
    SongModel song = Model;
    m_view.TitleLabel.Text = song.Title;
    string artistAndTime = song.Artist;
    // Only library songs have a length, so any other song shows the artist alone. A length of
    // 185.7 seconds floors to 185 and shows as "03:05".
    if (song is LibrarySongModel) {
      artistAndTime = artistAndTime + " - " + ToLengthStr(Mathf.FloorToInt((song as LibrarySongModel).Length));
    }
    m_view.AlbumAndTimeLabel.Text = artistAndTime;
    m_thumbnailPresenter.Go();
    UsePlayableSong();
    DisplayStarsOrDownloadControls();
  }

  private void DisplayStarsOrDownloadControls() {
    SongModel song = Model;
    DownloadControlsPresenter dcPresenter = (DownloadControlsPresenter) m_view.DownloadControlsView.Presenter;
    // Stars need both the downloaded state and a library model; in that case the download controls
    // are disabled, unbound and hidden.
    if (song.DownloadState == DownloadState.DOWNLOADED && song is LibrarySongModel) {
      LibrarySongModel libSongModel = song as LibrarySongModel;
      if (!m_hideStars) {
        m_view.StarsOf25.Hide(false);
        m_view.StarsQtyLabel.Hide(false);
        m_view.StarsQtyLabel.Text = libSongModel.TotalStars.ToString();
      }
      dcPresenter.Disable(true);
      dcPresenter.Unbind();
      dcPresenter.Hide();
    } else {
      if (!m_hideStars) {
        m_view.StarsOf25.Hide(true);
        m_view.StarsQtyLabel.Hide(true);
      }
      dcPresenter.Disable(false);
      dcPresenter.Bind();
      dcPresenter.Go();
    }
    if (m_hideStars) {
        m_view.StarsOf25.Hide(true);
        m_view.StarsQtyLabel.Hide(true);
    }
  }

  private void OnClick(IUIObject obj) {
    // Refreshes the model first, so a song that finished downloading after the last display can be
    // played.
    UsePlayableSong();
    LibrarySongModel libMod = null;
    if (Model is LibrarySongModel) {
      libMod = Model as LibrarySongModel;
    }
    if (libMod != null && libMod.DownloadState == DownloadState.DOWNLOADED) {
      ServiceLocator.Get.GetService<GamePlayModel>().PrepareToPlay(libMod);
    } else {
      NotificationBus.Get.Dispatch(SongSelectionNotifications.SONG_NOT_FULLY_DOWNLOADED, Model);
    }
  }

  /// <summary>
  /// Minutes are not capped: 3725 seconds gives "62:05".
  /// </summary>
  private string ToLengthStr(int secs) {
    int mins = Mathf.FloorToInt(secs / 60);
    int secsRemaining = secs % 60;
    return S2D(mins) + ":" + S2D(secsRemaining);
  }

  private string S2D(int i) {
    if (i < 10) {
      return "0" + i;
    } else {
      return i.ToString();
    }
  }
}
