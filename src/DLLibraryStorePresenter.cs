/*
 * Shows the store's song library tab as a list of cells built from the shared StoreModel's library
 * songs, and opens alerts in answer to song notifications. Binding reloads the model and
 * subscribes to delete requests and download errors. Unbinding drops both subscriptions and closes
 * both alert popups, so neither stays open after the tab is left.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DLLibraryStorePresenter : StoreSubviewPresenter<StoreModel,DLLibraryStoreView,SongModel,LibrarySongCellView,LibrarySongCellPresenter>
{
	public static string ID = "store_library";
	public LibraryDownloadFailedAlertPresenter m_libraryDownloadFailedAlertPresenter;
	public DeleteConfirmationAlertPresenter m_deleteConfirmationAlertPresenter;		
	
	public override string Id
	{
		get {return ID;}
	}
	
	public override StoreModel Model
	{
		get {return ServiceLocator.Get.GetService<StoreModel>();}
	}
	
	protected override void SubviewGo()
	{
		
	}
	
	protected override void SubviewGoWithModel()
	{
	}
	
	protected override void SubviewBind()
	{	
		// Reload runs before the listeners are registered, so the library list is refreshed each
		// time the tab is bound.
		this.Model.Reload();
		NotificationBus.Get.RegisterListener<SongNotifications>(SongNotifications.DELETE_SONG_REQUEST,new NotificationTypeListener(OnDeleteSongRequest));
		NotificationBus.Get.RegisterListener<SongNotifications>(SongNotifications.DOWNLOAD_ERROR,new NotificationTypeListener(OnSongDownloadError));
	}

	protected override void SubviewUnbind()
	{
		base.SubviewUnbind();
		NotificationBus.Get.RemoveListener<SongNotifications>(SongNotifications.DELETE_SONG_REQUEST,new NotificationTypeListener(OnDeleteSongRequest));
		NotificationBus.Get.RemoveListener<SongNotifications>(SongNotifications.DOWNLOAD_ERROR,new NotificationTypeListener(OnSongDownloadError));
		m_deleteConfirmationAlertPresenter.Close();
		m_libraryDownloadFailedAlertPresenter.Close();
	}
	
	protected override List<SongModel> ItemModelList
	{
		// Both the log and the return read StoreModel from the service locator, so the cells
		// reflect that service's current StoreLibrarySongs list.
		get 
		{
			Debug.Log(string.Format("[{0}] - {1}::ItemModelList.  Songs found - {2}", Time.time,this.GetType(),ServiceLocator.Get.GetService<StoreModel>().StoreLibrarySongs.Count));			
			return ServiceLocator.Get.GetService<StoreModel>().StoreLibrarySongs;
		}
	}
	
	private void OnSongDownloadError(Notification n)
	{
		// The body is cast with as, so a body of another type reaches the alert as null.
		SongDownloadError e = n.Body as SongDownloadError;
		m_libraryDownloadFailedAlertPresenter.Open(e);
	}
		
	private void OnDeleteSongRequest(Notification n)
	{
		SongModel model = n.Body as SongModel;
		// Only a SongModel body opens the delete confirmation; any other body is ignored.
		if (model != null)
		{
			m_deleteConfirmationAlertPresenter.Open(model);
		}
	}
}
