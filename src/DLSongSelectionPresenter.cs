/*
 * Runs the song selection screen. The song list is handed to the list presenter found on its view,
 * and alerts are opened for songs that are not fully downloaded and for download errors.
 */
using UnityEngine;

public class DLSongSelectionPresenter : SongMgmtScreenPresenter<SongLibraryModel,DLSongSelectionView>
{
	public TWSErrorAlertPopupPresenter m_songNotFullyDownloadedAlertPresenter;
	public LibraryDownloadFailedAlertPresenter m_libraryDownloadFailedAlertPresenter;
	
	private SongSelectionListPresenter m_listPresenter = null;
	
	public override Place Place
	{
		get {return SongSelectionScreen.PLACE;}	
	}
	
	public override SongLibraryModel Model
	{
		get {return ServiceLocator.Get.GetService<SongLibraryModel>();}
	}

	protected override int ScreenPanelIndex
	{
		get {return ScreenMenuManager.PANEL_SONG_SELECTION;}
	}
	
	protected override void ScreenBind ()
	{
		// Fetched at bind, so ScreenGoLoaded depends on ScreenBind having run first; the field is
		// null if the view's presenter is not a SongSelectionListPresenter.
		m_listPresenter = m_view.SongSelectionListView.Presenter as SongSelectionListPresenter;
		
		NotificationBus.Get.RegisterListener<SongSelectionNotifications>(SongSelectionNotifications.SONG_NOT_FULLY_DOWNLOADED, new NotificationTypeListener(OnSelectedSongNotFullyDownloaded));
		NotificationBus.Get.RegisterListener<SongNotifications>(SongNotifications.DOWNLOAD_ERROR,new NotificationTypeListener(OnSongDownloadError));
	}
	
	protected override void ScreenUnbind ()
	{
		// The null check covers an unbind with no list presenter; clearing the field makes the
		// next bind fetch it again.
		if (m_listPresenter != null)
		{
			m_listPresenter.Unbind();
			m_listPresenter = null;
		}
		NotificationBus.Get.RemoveListener<SongSelectionNotifications>(SongSelectionNotifications.SONG_NOT_FULLY_DOWNLOADED, new NotificationTypeListener(OnSelectedSongNotFullyDownloaded));			
		NotificationBus.Get.RemoveListener<SongNotifications>(SongNotifications.DOWNLOAD_ERROR, new NotificationTypeListener(OnSongDownloadError));

		// Only the not-fully-downloaded alert is closed here.
		m_songNotFullyDownloadedAlertPresenter.Close();
	}
	
	protected override void ScreenGoLoaded()
	{
		m_listPresenter.GoWith(this.Model);
	}
	
	private void OnSelectedSongNotFullyDownloaded(Notification n)
	{	
		m_songNotFullyDownloadedAlertPresenter.Open();
	}
	
	private void OnSongDownloadError(Notification n)
	{
		// A body that is not a SongDownloadError reaches the alert as null.
		SongDownloadError e = n.Body as SongDownloadError;
		m_libraryDownloadFailedAlertPresenter.Open(e);
	}
}
