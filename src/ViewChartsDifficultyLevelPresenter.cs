/*
 * Shows one difficulty level in the charts view with its high score, name and stars. Either button
 * opens the global leaderboard for this level and for the song held by ViewChartsModel.
 */
using UnityEngine;

public class ViewChartsDifficultyLevelPresenter : MBGenericViewPlacementPresenter <DifficultyLevelModel, DifficultyLevelView, DifficultyLevelPlacement>
{
    public override void Bind ()
    {
        m_view.UnlockedButton.SetValueChangedDelegate( OnUnlockedDifficultyClick );
        m_view.LockedButton.SetValueChangedDelegate( OnLockedDifficultyClick );
    }

    public override void Unbind ()
    {
        m_view.UnlockedButton.SetValueChangedDelegate( null );
        m_view.LockedButton.SetValueChangedDelegate( null );
    }

    public override void Go ()
    {
        // Go always shows the unlocked button and hides the locked one, whatever the model holds.
        m_view.UnlockedButton.gameObject.SetActiveRecursively( true );
        m_view.LockedButton.gameObject.SetActiveRecursively( false );

        m_view.HighScoreLabel.Text = Model.HighScore.ToString ();
        m_view.HeaderLabel.Text = Model.LevelDisplayName;

        DisplayStars();
    }

    private void DisplayStars()
    {
        // Stars are clamped to the range 0..5 and used as the frame of animation 0, which is then
        // paused there. For example, 7 stars shows frame 5 and -1 shows frame 0.
        m_view.Stars.PlayAnim( 0, Mathf.Clamp( Model.Stars, 0, 5 ) );
        m_view.Stars.PauseAnim();
    }

    private void OnUnlockedDifficultyClick( IUIObject o )
    {
        OpenLeaderBoard();
    }

    private void OnLockedDifficultyClick( IUIObject o )
    {
        OpenLeaderBoard();
    }

    private void OpenLeaderBoard()
    {
        var leaderBoardModel = ServiceLocator.Get.GetService<LeaderBoardModel> ();
        // The region, song and difficulty level are all set on the leaderboard model before
        // GoToPlace runs.
        leaderBoardModel.CurRegionType = RegionType.GLOBAL;
        leaderBoardModel.Song = ServiceLocator.Get.GetService<ViewChartsModel> ().Song;
        leaderBoardModel.DifficultyLevel = Model;
        ServiceLocator.Get.GetService<AppController>().GoToPlace( LeaderBoardScreen.PLACE );
    }
}
