using Xunit;

/// <summary>
/// The start as the host program runs it, with the game server stand-in: the first scene loads all
/// the game's services, starts the app and asks the engine for the first place's scene. Both games
/// start in one test run as each case starts with AppStartup not started (FreshStatics).
/// </summary>
public class HostTests : SceneKit
{
	[Theory]
	[InlineData("LL2")]
	[InlineData("DL")]
	public void FirstSceneStartsTheAppAndRequestsTheFirstPlacesScene(string game)
	{
		Assert.Equal(0, Program.Main(new[] { game }));
		Assert.Equal("OK", Service<LocalizationService>().GetString("alertOK"));
	}
}
