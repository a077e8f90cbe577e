/*
 * Runs the store screen with two tabs, song packs and library, each mapped to a subview presenter
 * held by the view. The model's ActiveSubview chooses the subview; a tab click sets it and
 * redisplays, and one subview presenter is bound at a time. Setup runs the player info panel, and
 * unbind clears the tab delegates, the active subview and the player info panel.
 */
using UnityEngine;

public class DLSongStorePresenter : SongMgmtScreenPresenter<StoreModel,DLSongStoreView>
{	
	public DLPlayerInfoPresenter m_playerInfoPresenter;
	
	/// <summary>
	/// The currently bound subview presenter, or null; it is replaced through
	/// ChangeSubviewPresenter and cleared in ClearActiveSubview.
	/// </summary>
	private PresenterWithId m_activeSubviewPresenter;
	
	public override Place Place
	{
		get {return StoreScreen.PLACE;}
	}
	
	public override StoreModel Model
	{
		get {return ServiceLocator.Get.GetService<StoreModel>();}
	}
	
	protected override int ScreenPanelIndex
	{
		get {return ScreenMenuManager.PANEL_STORE;}
	}
	
	protected override bool DisplaysLogo
	{
		get {return false;}		
	}

	protected override void ScreenBind()
	{
	}
	
	protected override void ScreenGoSetup()
	{
		m_view.SongPacksTab.Text = "Get Songs";
		m_view.SongLibraryTab.Text = "Song Library";
		
		m_playerInfoPresenter.Reset();
		m_playerInfoPresenter.Bind();
		m_playerInfoPresenter.Go();
	}
	
	protected override void ScreenGoLoaded()
	{
		m_view.SongPacksTab.SetValueChangedDelegate(OnSongPacksTabClicked);
		m_view.SongLibraryTab.SetValueChangedDelegate(OnSongLibraryTabClicked);
		
		// If the tab for the model's subview is already on, its subview is displayed right away;
		// otherwise only the tab's value is set.
		UIRadioBtn activeTab = this.Model.ActiveSubview == StoreSubViewType.LIBRARY ? m_view.SongLibraryTab : m_view.SongPacksTab;
		if (activeTab.Value)
		{
			DisplayActiveSubview();
		} 
		else 
		{
			activeTab.Value = true;
		}
	}

	protected override void ScreenUnbind()
	{
		m_view.SongPacksTab.SetValueChangedDelegate(null);
		m_view.SongLibraryTab.SetValueChangedDelegate(null);
		
		ClearActiveSubview();
		m_playerInfoPresenter.Unbind();
	}
	
	private void DisplayActiveSubview()
	{
		// FREE, PAID and any other value all show the song pack view; only LIBRARY shows the
		// library.
		switch (this.Model.ActiveSubview)
		{
			case StoreSubViewType.LIBRARY:
				Debug.Log(string.Format("[{0}] - {1}::DisplayActiveSubview() -  Store inited as Library Management.", Time.time, this.GetType()));
				ChangeSubviewPresenter(m_view.NewLibraryView().Presenter as PresenterWithId);
				break;
			case StoreSubViewType.FREE:
				Debug.Log(string.Format("[{0}] - {1}::DisplayActiveSubview() -  Store inited as Free Store.", Time.time, this.GetType()));
				ChangeSubviewPresenter(m_view.NewStorePaidView().Presenter as PresenterWithId);
				break;
			case StoreSubViewType.PAID:
				Debug.Log(string.Format("[{0}] - {1}::DisplayActiveSubview() -  Store inited as Paid Store.", Time.time, this.GetType()));
				ChangeSubviewPresenter(m_view.NewStorePaidView().Presenter as PresenterWithId);
				break;
			default:
				Debug.Log(string.Format("[{0}] - {1}::v() -  Store inited as Unknown Store, defaulting to Paid.", Time.time, this.GetType()));
				ChangeSubviewPresenter(m_view.NewStorePaidView().Presenter as PresenterWithId);
				break;
		}
	}
	
	private void ChangeSubviewPresenter(PresenterWithId p)
	{
		// A matching Id means that subview is already up, so only the tab colours are refreshed
		// instead of rebinding it.
		if(m_activeSubviewPresenter != null && m_activeSubviewPresenter.Id == p.Id)
		{
			UpdateTabs();
			return;
		}

		// The old subview is unbound before the new one is reset, bound and started.
		ClearActiveSubview();
		
		m_activeSubviewPresenter = p;
		p.Reset();
		p.Bind();
		p.Go();
		UpdateTabs();
	}
	
	private void OnSongPacksTabClicked(IUIObject o)
	{
		this.Model.ActiveSubview = StoreSubViewType.PAID;
		DisplayActiveSubview();
	}
	
	private void OnSongLibraryTabClicked(IUIObject o)
	{
		this.Model.ActiveSubview = StoreSubViewType.LIBRARY;
		DisplayActiveSubview();
	}

	private void UpdateTabs()
	{
		UpdateTab(m_view.SongPacksTab);
		UpdateTab(m_view.SongLibraryTab);
	}
	
	private void UpdateTab(UIRadioBtn r)
	{
		// The selected tab's text turns blue and the other tab's turns white.
		if (r.Value)
		{
	  		r.spriteText.SetColor(DLGUIColors.GUI_BLUE);
		} else
		{
			r.spriteText.SetColor(Color.white);
		}
	}
	
	private void ClearActiveSubview()
	{
		if(m_activeSubviewPresenter != null)
		{
			m_activeSubviewPresenter.Unbind();
			m_activeSubviewPresenter = null;
		}
	}
}
