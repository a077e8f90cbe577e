/// <summary>
/// The Place for the store screen.
/// </summary>
public class StoreScreen : Place
{
    /// <summary>
    /// The value used in application code.
    /// </summary>
    public static readonly StoreScreen PLACE = new StoreScreen();

    /// <summary>
    /// Constructs the Place.
    /// </summary>
    protected StoreScreen() : base("store")
    {
    }
}
