/*
 * Shows one challenge in the list: the challenger's name, a reset thumbnail, song and artist, the
 * challenger's score and a star rating from the model. A tap on the cell background calls the
 * model's RequestConfirmAccept, which dispatches the notification that the challenges screen
 * answers by opening its confirmation alert.
 */
using UnityEngine;

public class MultiplayerChallengeCellPresenter :
    MBGenericViewComponentPresenter<
        MultiplayerChallengeModel,
        MultiplayerChallengeCellView>
{
    public override void Bind()
    {
        UIButton button = m_view.CellViewBkg.Button;
        button.SetValueChangedDelegate(OnClick);
    }

    public override void Go()
    {
        m_view.ChallengerNameLabel.Text = Model.Challenge.Data.Name;
        m_view.ChallengerThumbnail.Reset();
        m_view.SongAndArtistLabel.Text = Model.Song.Title + " - " +
            Model.Song.Artist;
        m_view.ChallengerScoreLabel.Text = Model.Challenge.Data.Score.ToString();
        m_view.SongStarsView.GetPresenter<SongStarsPresenter>().GoWith(Model);
    }

    public override void Unbind()
    {
        UIButton button = m_view.CellViewBkg.Button;
        button.SetValueChangedDelegate(null);
    }

    private void OnClick(IUIObject o)
    {
        Model.RequestConfirmAccept();
    }
}
