/// <summary>
/// Singleton place for the venue selection screen, keyed by "venueselection".
/// </summary>
public class VenueSelectionScreen : Place 
{
	public static readonly VenueSelectionScreen PLACE = new VenueSelectionScreen();
	
	protected VenueSelectionScreen() : base("venueselection") { }
}
