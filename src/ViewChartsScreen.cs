/// <summary>
/// Place for the charts of the selected song, with the id "view_charts".
/// </summary>
public class ViewChartsScreen : Place {
    public static readonly ViewChartsScreen PLACE = new ViewChartsScreen();

    protected ViewChartsScreen() : base("view_charts") {
    }
}
