/// <summary>
/// Shows the recently used locations as a scrolling list and lets the user jump to one.
/// RecentLocationsPresenter sets the header, then on load hands RecentLocationsModel to the list
/// presenter, which builds cells from its RecentLocations list. Each cell presenter writes its
/// location's default display string. On click, it makes that location current and navigates to the
/// location screen. The cell view registers its label with the cell's clipping button, and the list
/// presenter is unbound and reset along with the screen.
/// </summary>
public class RecentLocationCellFactory : GenericCellViewFactory<RecentLocationCellView>
{
}

public class RecentLocationCellPresenter : MBGenericViewComponentPresenter<TWLocationInfo, RecentLocationCellView>
{
    public override void Bind()
    {
        m_view.CellViewBkg.Button.SetValueChangedDelegate( OnCellClick );
    }

    public override void Go()
    {
        string locationStr = Model.ToDefaultDisplayString();
        m_view.LocationLabel.Text = locationStr;
    }

    public override void Unbind()
    {
        m_view.CellViewBkg.Button.SetValueChangedDelegate( null );
    }
    
    /// <summary>
    /// The location is set on CurrentLocationModel before GoToPlace, so it is already current when
    /// the location screen is entered.
    /// </summary>
    void OnCellClick( IUIObject obj )
    {
        ServiceLocator.Get.GetService<CurrentLocationModel>().UpdateLocation( Model, true );
        ServiceLocator.Get.GetService<AppController>().GoToPlace( LocationScreen.PLACE );        
    }
}


public class RecentLocationCellView : AbstractCellViewContent
{
    public SpriteText m_locationLabel;

    public SpriteText LocationLabel
    {
        get { return m_locationLabel; }
    }

    /// <summary>
    /// Hands the label to the button's ChildLabels so it is clipped together with the cell
    /// background.
    /// </summary>
    protected override void AddClippableObjectsToCellBkg()
    {
        ContainerClippingUIListButton btn = this.CellViewBkg.Button;

        btn.ChildLabels = new SpriteText[]
        { 
            m_locationLabel
        };
    }
}

public class RecentLocationsListPresenter : ListPresenter<RecentLocationsModel, RecentLocationsListView, TWLocationInfo, RecentLocationCellView, RecentLocationCellPresenter>
{
    protected override System.Collections.Generic.List<TWLocationInfo> ItemModelList
    {
        get { return Model.RecentLocations; }
    }
    
    public override RecentLocationsModel Model
    {
        get { return ServiceLocator.Get.GetService<RecentLocationsModel>();}        
    }
}

public class RecentLocationsListView : GenericCellListView<RecentLocationCellView, RecentLocationCellFactory>
{    
}

public class RecentLocationsPresenter : SongMgmtScreenPresenter<RecentLocationsModel, RecentLocationsView>
{
    /// <summary>
    /// Assigned in the inspector; driven from ScreenGoLoaded, ScreenUnbind and ScreenReset.
    /// </summary>
    public RecentLocationsListPresenter m_listPresenter;

    static string LS_HEADER = "LocationMBtnRecents";

    public override Place Place
    {
        get { return RecentLocationsScreen.PLACE; }
    }

    public override RecentLocationsModel Model
    {
        get { return ServiceLocator.Get.GetService<RecentLocationsModel>(); }
    }

    protected override int ScreenPanelIndex
    {
        get { return ScreenMenuManager.PANEL_RECENT_LOCATIONS; }
    }

    protected override bool DisplaysLogo
    {
        get { return false; }
    }

    protected override void ScreenGoSetup()
    {
        m_view.HeaderLabel.Text = LStr.Get(LS_HEADER);
    }

    protected override void ScreenGoLoaded()
    {
        m_listPresenter.GoWith(Model);
    }

    protected override void ScreenBind()
    {
    }

    protected override void ScreenUnbind()
    {
        m_listPresenter.Unbind();
    }

    protected override void ScreenReset()
    {
        m_listPresenter.Reset();
    }
}

public class RecentLocationsScreen : Place
{
    protected RecentLocationsScreen() : base("recent_locations") { }
    public static readonly RecentLocationsScreen PLACE = new RecentLocationsScreen();
}

public class RecentLocationsView : SongMgmtScreenViewBase
{
    public LLLabelPlacement m_headerLabel;

    public SpriteText HeaderLabel
    {
        get { return m_headerLabel.ManagedObject; }
    }
}
