/*
 * List presenter whose rows are the challenge models built by MultiplayerChallengesModel.
 */
using System.Collections.Generic;

public class MultiplayerChallengesListPresenter :
    ListPresenter<
        MultiplayerChallengesModel,
        MultiplayerChallengesListView,
        MultiplayerChallengeModel,
        MultiplayerChallengeCellView,
        MultiplayerChallengeCellPresenter>
{
    protected override List<MultiplayerChallengeModel> ItemModelList
    {
        // Null until the model has loaded, and null again after DoUnload.
        get { return Model.Challenges; }
    }
}
