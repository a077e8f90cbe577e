/// <summary>
/// Service offering an Init call and a MoreGames call.
/// </summary>
public interface PlayHavenService
{
    void Init();
    void MoreGames();
}
