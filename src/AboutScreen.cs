/// <summary>
/// Place for the about screen, with the id "about".
/// </summary>
public class AboutScreen : Place {
    public static readonly AboutScreen PLACE = new AboutScreen();

    protected AboutScreen() : base("about") {
    }
}
