/// <summary>
/// Song-credits screen subclass whose constructor only calls the base constructor.
/// </summary>
public class LL2SongCreditsScreen : SongCreditsScreen 
{
	protected LL2SongCreditsScreen() : base() {}
}
