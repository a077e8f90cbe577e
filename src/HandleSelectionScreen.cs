/// <summary>
/// Singleton place named "handle_selection" that presenters return and navigate to.
/// </summary>
public class HandleSelectionScreen : Place
{
	public static readonly HandleSelectionScreen PLACE = new HandleSelectionScreen();
	protected HandleSelectionScreen():base("handle_selection"){}
}
