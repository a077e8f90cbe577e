/// <summary>
/// Singleton place for the options screen, keyed by its string name.
/// </summary>
public class OptionsScreen : Place
{
    public static readonly OptionsScreen PLACE = new OptionsScreen();

    protected OptionsScreen() : base("options") { }
}
