/*
 * Runs the store screen, showing the library, free or paid subview chosen by
 * StoreModel.ActiveSubview. ScreenBind titles the info bar for that subview and turns on its
 * internet-drop reporting. When the server is unreachable it calls OnModelLoadFailNetwork. Setup
 * enables the earn-free and buy navigation flags, and ScreenGoLoaded attaches a subview presenter,
 * but each does so only when its own fresh reachability check passes. m_activeSubviewPresenter is
 * the single bound subview. ChangeSubviewPresenter and ClearActiveSubview maintain it, and
 * ScreenUnbind clears it.
 */
using UnityEngine;

public class LL2StorePresenter : SongMgmtScreenPresenter<StoreModel, LL2StoreView> 
{
    private const string LS_TITLE_PAID = "MSStore";
    private const string LS_TITLE_FREE = "MSFree";
    private const string LS_TITLE_LIBRARY = "LMLibraryTitle";

	public LL2PlayerInfoPresenter m_playerInfoBar;
    
    /// <summary>
    /// Holds at most one bound subview presenter; it is null when none is active.
    /// </summary>
    private PresenterWithId m_activeSubviewPresenter;

    public override Place Place
    {
        get { return StoreScreen.PLACE; }
    }

    public override StoreModel Model
    {
        get { return ServiceLocator.Get.GetService<StoreModel>(); }
    }

    protected override int ScreenPanelIndex
    {
        get { return ScreenMenuManager.PANEL_STORE; }
    }

    protected override bool DisplaysLogo
    {
        get { return false; }
    }
        
	protected override void ScreenBind()
	{
		LL2PlayerInfoModel pim = ServiceLocator.Get.GetService<LL2PlayerInfoModel>();


		// Unknown values fall back to the paid title, matching the paid-view fallback in
		// ScreenGoLoaded.
		switch (ServiceLocator.Get.GetService<StoreModel>().ActiveSubview)
		{
		case StoreSubViewType.LIBRARY:
                pim.ScreenTitle = LStr.Get (LS_TITLE_LIBRARY);
			break;
		case StoreSubViewType.FREE:
                pim.ScreenTitle = LStr.Get (LS_TITLE_FREE);
			break;
		case StoreSubViewType.PAID:
                pim.ScreenTitle = LStr.Get (LS_TITLE_PAID);
			break;
		default:
                pim.ScreenTitle = LStr.Get (LS_TITLE_PAID);
			break;
		}   
		m_playerInfoBar.GoWith(pim);
		// Set after GoWith has started the bar.
		m_playerInfoBar.ReportInternetDrops = true;

        if (!ServiceLocator.Get.GetService<NetworkAccessModel> ().CheckAndUpdateLLServerReachability ()) 
        {
			OnModelLoadFailNetwork ();
		}	

	}

    protected override void ScreenGoSetup()
    {

        // Checked again here instead of reusing the result from ScreenBind, so the flags follow
        // the current reachability.
        if (ServiceLocator.Get.GetService<NetworkAccessModel>().CheckAndUpdateLLServerReachability())
        {
            // Nav buttons need my attention.
            MyGoldNotesModel myGoldNotesModel = ServiceLocator.Get.GetService<MyGoldNotesModel>(); 
            myGoldNotesModel.NavEnabledEarnFree = true;
            myGoldNotesModel.NavEnabledBuy      = true;
        }
    }

    protected override void ScreenGoLoaded()
    {
        if (ServiceLocator.Get.GetService<NetworkAccessModel>().CheckAndUpdateLLServerReachability())
        {
            // When the server is unreachable no subview is attached, and m_activeSubviewPresenter
            // keeps its previous value.
            switch (ServiceLocator.Get.GetService<StoreModel>().ActiveSubview)
            {
            case StoreSubViewType.LIBRARY:
                Debug.Log("[" + Time.time + "] - " + GetType()
                          + "::ScreenGoLoaded() -  Store inited as Library Management.");
                ChangeSubviewPresenter(m_view.NewLibraryView().Presenter as PresenterWithId);
                break;
            case StoreSubViewType.FREE:
                Debug.Log("[" + Time.time + "] - " + GetType()
                          + "::ScreenGoLoaded() -  Store inited as Free Store.");
                // FREE uses the same paid-store view as PAID; in this code only the title set in
                // ScreenBind differs.
                ChangeSubviewPresenter(m_view.NewStorePaidView().Presenter as PresenterWithId);
                break;
            case StoreSubViewType.PAID:
                Debug.Log("[" + Time.time + "] - " + GetType()
                          + "::ScreenGoLoaded() -  Store inited as Paid Store.");
                ChangeSubviewPresenter(m_view.NewStorePaidView().Presenter as PresenterWithId);
                break;
            default:
                Debug.Log("[" + Time.time + "] - " + GetType()
                          + "::ScreenGoLoaded() -  Store inited as Unknown Store, defaulting to Paid.");
                ChangeSubviewPresenter(m_view.NewStorePaidView().Presenter as PresenterWithId);
                break;
            }
        }

    }

    protected override void ScreenUnbind()
    {
		m_playerInfoBar.Unbind();

		ClearActiveSubview();
    }

    private void ChangeSubviewPresenter( PresenterWithId p )
    {
        // A presenter with the same Id as the active one is left alone, without the reset, unbind
        // or rebind below.
        if ( m_activeSubviewPresenter != null && m_activeSubviewPresenter.Id == p.Id )
            return;

        // The old subview is unbound before the new one is stored. The new one then runs Reset,
        // Bind and Go in that order.
        ClearActiveSubview();

        m_activeSubviewPresenter = p;

        p.Reset();
        p.Bind();
        p.Go();
    }

    private void ClearActiveSubview()
    {
        // The null check lets ScreenUnbind call this even when no subview was ever attached.
        if ( m_activeSubviewPresenter != null )
        {
            m_activeSubviewPresenter.Unbind();           
            m_activeSubviewPresenter = null;
        }
    }
}
