/*
 * Shows one song's download controls and keeps them current. Bind subscribes to the song's
 * download status and progress notifications and to network reachability results. Every status or
 * reachability event rebuilds the display through DisplayDownloadState, which hides everything and
 * then reveals only the widgets for the song's current DownloadState, tinted by server
 * reachability. Progress events only move the bar. Unbind must remove exactly the handlers Bind
 * added.
 */
using UnityEngine;
using System;

public class DownloadControlsPresenter : MBGenericViewComponentPresenter<SongModel, DownloadControlsView>
{
	/// <summary>
	/// While true, DisplayDownloadState leaves every control hidden.
	/// </summary>
	private bool m_disabled = false;

	public override void Bind()
	{
		Model.NotificationManager.RegisterListener<SongNotifications>( SongNotifications.SONG_DOWNLOAD_STATUS_UPDATE, OnDownloadStatusUpdate );
		Model.NotificationManager.RegisterListener<SongNotifications>( SongNotifications.SONG_DOWNLOAD_PROGRESS_UPDATE, OnDownloadProgressUpdate );

		ServiceLocator.Get.GetService<NetworkAccessModel>().LoadSucceeded += OnNetworkAccessUpdate;
		ServiceLocator.Get.GetService<NetworkAccessModel>().LoadFailed += OnNetworkAccessUpdate;
		
		m_view.DownloadButton.SetValueChangedDelegate( OnDownloadButtonClicked );
		m_view.DeleteButton.SetValueChangedDelegate( OnDeleteButtonClicked );
	}
	
	public override void Go()
	{
		DisplayDownloadState();
	}

	public void Hide()
	{
		m_view.DownloadButton.Hide( true );
		m_view.DownloadButton.controlIsEnabled = false;
		m_view.DownloadingProgressBar.Hide( true );
		m_view.DeleteButton.Hide( true );
		m_view.DeleteButton.controlIsEnabled = false;
		m_view.VerifyingLabel.Hide( true );
		m_view.VerifyingAnim.Hide( true );
		m_view.QueuedLabel.Hide( true );
		m_view.DownloadingLabel.Hide( true );
	}

	/// <summary>
	/// Only stores the flag; the display changes at the next DisplayDownloadState call, from Go or
	/// an event.
	/// </summary>
	public void Disable( bool tf )
	{
		m_disabled = tf;
	}

	public override void Unbind()
	{
		Model.NotificationManager.RemoveListener<SongNotifications>( SongNotifications.SONG_DOWNLOAD_STATUS_UPDATE, OnDownloadStatusUpdate );
		Model.NotificationManager.RemoveListener<SongNotifications>( SongNotifications.SONG_DOWNLOAD_PROGRESS_UPDATE, OnDownloadProgressUpdate );

		ServiceLocator.Get.GetService<NetworkAccessModel>().LoadSucceeded -= OnNetworkAccessUpdate;
		ServiceLocator.Get.GetService<NetworkAccessModel>().LoadFailed -= OnNetworkAccessUpdate;
		
		m_view.DownloadButton.SetValueChangedDelegate( null );
		m_view.DeleteButton.SetValueChangedDelegate( null );
	}

	private void OnClick( IUIObject obj )
	{
	}

	/// <summary>
	/// When the download queue is full the song is left alone and DOWNLOAD_QUEUE_FULL is broadcast
	/// on the global bus.
	/// </summary>
	private void OnDownloadButtonClicked( IUIObject obj )
	{
		if( ServiceLocator.Get.GetService<DownloadModel>().IsDownloadQueFull() )
		{
			NotificationBus.Get.Dispatch<SongNotifications>( SongNotifications.DOWNLOAD_QUEUE_FULL );
		}
		else
		{
			// song presenter watches song model for download state changes.
			// if missing, it will kick off the download
			Model.DownloadSong();
		}
	}

	private void OnDeleteButtonClicked( IUIObject obj )
	{
		// Deletion is requested on the global bus, with the song model as the body, rather than
		// done here.
		NotificationBus.Get.Dispatch<SongNotifications>( SongNotifications.DELETE_SONG_REQUEST, Model );
	}

	private void OnDownloadStatusUpdate( Notification n )
	{
		DisplayDownloadState();
	}

	private void OnDownloadProgressUpdate( Notification n )
	{
		// The body must be a boxed float; any other type throws on this unboxing cast.
		float progress = (float)n.Body;

		m_view.DownloadingProgressBar.Value = progress;
	}

	private void OnNetworkAccessUpdate( object sender, EventArgs args )
	{
		DisplayDownloadState();
	}

	private void DisplayDownloadState()
	{
		// Everything is hidden first so each case below only reveals its own widgets; a state
		// outside the cases shows nothing.
		Hide();

		if( !m_disabled )
		{
			// Reachability is checked again on every refresh and only changes colors, never which
			// widgets are shown.
			bool networkUnreachable = !ServiceLocator.Get.GetService<NetworkAccessModel>().CheckAndUpdateLLServerReachability();
			
			switch( Model.DownloadState )
			{
			case DownloadState.DOWNLOAD_MISSING:
				m_view.DownloadButton.Hide( false );
				m_view.DownloadButton.controlIsEnabled = true;
				if( networkUnreachable )
				{
					m_view.DownloadButton.SetColor( m_view.UnreachableButtonColor );
				}
				else
				{
					m_view.DownloadButton.SetColor( m_view.ReachableButtonColor );
				}
				break;
			case DownloadState.VERIFYING:
				m_view.VerifyingLabel.Hide( false );
				m_view.VerifyingAnim.Hide( false );
				m_view.VerifyingAnim.PlayAnim( 0, 0 );
				if( networkUnreachable )
				{
					m_view.VerifyingLabel.SetColor( m_view.UnreachableButtonColor );
					m_view.VerifyingAnim.SetColor( m_view.ReachableButtonColor );
					// When unreachable, the verifying animation is stopped right after being
					// started.
					m_view.VerifyingAnim.StopAnim();
				}
				else
				{
					m_view.VerifyingLabel.SetColor( m_view.ReachableButtonColor );
					m_view.VerifyingAnim.SetColor( m_view.ReachableButtonColor );
				}
				break;
			case DownloadState.QUEUED:
				m_view.QueuedLabel.Hide( false );
				if( networkUnreachable )
				{
					m_view.QueuedLabel.SetColor( m_view.UnreachableButtonColor );
				}
				else
				{
					m_view.QueuedLabel.SetColor( m_view.ReachableButtonColor );
				}
				break;
			case DownloadState.DOWNLOADING:
				m_view.DownloadingLabel.Hide( false );
				m_view.DownloadingProgressBar.Hide( false );
				if( networkUnreachable )
				{
					m_view.DownloadingLabel.SetColor( m_view.UnreachableButtonColor );
					m_view.DownloadingProgressBar.SetColor( m_view.UnreachableButtonColor );
				}
				else
				{
					m_view.DownloadingLabel.SetColor( m_view.ReachableButtonColor );
					m_view.DownloadingProgressBar.SetColor( Color.white );
					// A reachable refresh during a download resets the bar to 0 until the next
					// progress notification arrives; an unreachable refresh keeps the current
					// value.
					m_view.DownloadingProgressBar.Value = 0;
				}
				break;
			// Downloaded songs show only the delete button, with no reachability tint.
			case DownloadState.DOWNLOADED:
				m_view.DeleteButton.Hide( false );
				m_view.DeleteButton.controlIsEnabled = true;
				break;
			}
		}
	}
}
