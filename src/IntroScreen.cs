/// <summary>
/// Singleton place named "intro" for the intro screen.
/// </summary>
public class IntroScreen : Place
{
	public static readonly IntroScreen PLACE = new IntroScreen();
	protected IntroScreen():base("intro"){}
}
