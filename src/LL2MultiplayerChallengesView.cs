/// <summary>
/// Challenges screen view that adds nothing to the base screen view.
/// </summary>
public class LL2MultiplayerChallengesView :
    SongMgmtScreenViewBase
{
}
