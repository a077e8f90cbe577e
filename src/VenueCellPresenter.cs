/*
 * Presents one venue cell and locks it while the player's total song stars are below the venue's
 * requirement. A tap on an unlocked venue stores it and moves on to the tutorial or the game.
 */
using UnityEngine;

public class VenueCellPresenter : MBGenericViewComponentPresenter<VenueCellModel, VenueCellView>
{
	private const string LS_LOCKED_FORMAT = "VSLockedFormat";

	public override void Bind() 
	{
		m_view.Button.SetValueChangedDelegate( OnClick);
	}

	public override void Unbind() 
	{
		m_view.Button.SetValueChangedDelegate( null);
	}

	public override void Go() 
	{
		m_view.VenueThumbnail.UpdateTexture(Model.Thumbnail);
		m_view.VenueThumbnail.Unclip();

		// A venue unlocks when the stars meet the requirement: needing 12 with 10 stars shows the
		// locked text with 12, and with 12 stars the overlay is hidden.
		if ( TotalSongStars >= Model.StarsRequired)
		{
			m_view.StarsRequiredLabel.Text = string.Empty;
			m_view.LockedOverlay.Hide(true);
			m_view.VenueName.Hide(false);
		}
		else
		{
			m_view.StarsRequiredLabel.Text = string.Format( LStr.Get(LS_LOCKED_FORMAT), Model.StarsRequired);
			m_view.LockedOverlay.Hide(false);
			m_view.VenueName.Hide(true);
		}
		SetVenueNameText();
	}
	
	private void OnEnable()
	{
		// Re-syncs only the overlay when the cell is re-enabled, since the star total is read
		// fresh on each access.
		if (Model != null)
		{
			m_view.LockedOverlay.Hide( TotalSongStars >= Model.StarsRequired);
		}
	}
	
	protected virtual void OnClick( IUIObject o)
	{
		if ( TotalSongStars >= Model.StarsRequired)
		{
			// The venue is stored as its int value under this key before either path is taken.
			PlayerPrefs.SetInt( "SelectedVenue", (int) Model.Venue);
			
			if (PlayerPrefs.GetInt( LL2TutorialPresenter.PREF_SEEN_TUTORIAL) != 1)
			{
				ServiceLocator.Get.GetService<AppController>().GoToPlace(TutorialScreen.PLACE);
			}
			else
			{
				NotificationBus.Get.Dispatch<LLNotifications>(LLNotifications.LAUNCH_GAME_APP);
			}
		}
		else
		{
			iPhoneUtils.Vibrate();
		}
	}
	
	int TotalSongStars { get { return ServiceLocator.Get.GetService<LL2PlayerInfoModel>().TotalSongStars; } }
	
	void SetVenueNameText()
	{
		// The name text is set even while the name is hidden; venues not listed here get an empty
		// name.
		switch (Model.Venue)
		{
		case Venue.Amphitheater:
			{
				m_view.VenueName.Text = "Amphitheater";
				break;
			}
		case Venue.AmphitheaterNight:
			{
				m_view.VenueName.Text = "Amphitheater Night";
				break;
			}
		case Venue.Club:
			{
				m_view.VenueName.Text = "Club";
				break;
			}
		case Venue.LateNight:
			{
				m_view.VenueName.Text = "Late Night";
				break;
			}
		case Venue.Stadium:
			{
				m_view.VenueName.Text = "Stadium";
				break;
			}
		default:
			{
				m_view.VenueName.Text = string.Empty;
				break;
			}
		}
	}
}
