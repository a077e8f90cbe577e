/// <summary>
/// Singleton place for the location screen, keyed by its string name.
/// </summary>
public class LocationScreen : Place
{
    public static readonly LocationScreen PLACE = new LocationScreen();

    protected LocationScreen() : base("location") { }
}
