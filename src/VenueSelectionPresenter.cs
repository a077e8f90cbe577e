/*
 * Venue selection screen. Setup gives the player info bar its title, and once the screen has
 * loaded, the venue list is shown from the VenueSelectionModel on the same game object.
 */
using UnityEngine;

public class VenueSelectionPresenter : SongMgmtScreenPresenter<VenueSelectionModel, VenueSelectionView> 
{
	private const string LS_TITLE = "VSTitle";
	
	public LL2PlayerInfoPresenter m_playerInfoBar;
	public VenueListPresenter m_listPresenter;

	private VenueSelectionModel m_vsModel;

	public override Place Place { get { return VenueSelectionScreen.PLACE; } }
	
	public override VenueSelectionModel Model 
	{ 
		get
		{
			// Looked up once and then cached; if the component is missing, the field stays null
			// and the search runs again next time.
			if (m_vsModel == null)
			{
				m_vsModel = gameObject.GetComponent<VenueSelectionModel>();
			}
			return m_vsModel;
		}
	}

	protected override int ScreenPanelIndex { get { return ScreenMenuManager.PANEL_VENUE_SELECTION; } }
	
	protected override bool DisplaysLogo { get { return false; } }

	#region Overrides
	#region Model Life Cycle
	protected override void ScreenGoSetup() 
	{
		LL2PlayerInfoModel playerInfoModel = ServiceLocator.Get.GetService<LL2PlayerInfoModel>();
		playerInfoModel.ScreenTitle = LStr.Get( LS_TITLE);
		m_playerInfoBar.GoWith( playerInfoModel);
	}
	
	protected override void ScreenGoLoaded() 
	{
		m_listPresenter.GoWith( Model);
	}

	protected override void ScreenBind() 
	{
	}

	protected override void ScreenUnbind() 
	{
		m_playerInfoBar.Unbind();
		m_listPresenter.Unbind();
	}
	#endregion

	public override void Reset()
	{
		base.Reset ();
		// Resetting the screen also resets the venue list.
		m_listPresenter.Reset();
	}
	#endregion
}
