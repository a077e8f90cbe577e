/// <summary>
/// Generic list view using the challenge cell factory.
/// </summary>
public class MultiplayerChallengesListView :
    GenericCellListView<
    MultiplayerChallengeCellView,
    MultiplayerChallengeCellFactory>
{
}
