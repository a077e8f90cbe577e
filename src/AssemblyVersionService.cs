/// <summary>
/// The version of the game's assembly.
/// </summary>
public class AssemblyVersionService : VersionService
{
	public string GetVersionName()
	{
		return GetType().Assembly.GetName().Version.ToString();
	}
}
