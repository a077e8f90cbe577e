/// <summary>
/// Cell factory for challenge cells; all its behavior comes from the generic factory.
/// </summary>
public class MultiplayerChallengeCellFactory :
    GenericCellViewFactory<MultiplayerChallengeCellView>
{
}
