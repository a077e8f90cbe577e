/*
 * Shows one difficulty level's card and routes its two buttons. The unlocked button starts
 * gameplay at this level, and the locked button opens the locked popup through the notification
 * bus.
 */
using UnityEngine;

public class DifficultyLevelPresenter : MBGenericViewPlacementPresenter<DifficultyLevelModel, DifficultyLevelView, DifficultyLevelPlacement> {
    public override void Bind() {
        m_view.UnlockedButton.SetValueChangedDelegate( OnUnlockedDifficultyClick );
        m_view.LockedButton.SetValueChangedDelegate( OnLockedDifficultyClick );
    }

    public override void Unbind() {
        m_view.UnlockedButton.SetValueChangedDelegate( null );
        m_view.LockedButton.SetValueChangedDelegate( null );
    }

	public override void Go() {
        m_view.HeaderLabel.Text = Model.LevelDisplayName;
        bool unlocked = Model.Unlocked;
        // Only one of the two buttons is active, so a click reaches the handler that matches the
        // lock state.
        m_view.UnlockedButton.gameObject.SetActiveRecursively( unlocked );
        m_view.LockedButton.gameObject.SetActiveRecursively( !unlocked );
        if( unlocked ) {
            m_view.HighScoreCell.Hide(false);
            m_view.HighScoreLabel.Text = Model.HighScore.ToString();
            DisplayStars();
        }
        else {
            m_view.Stars.Hide( true );
            m_view.HighScoreCell.Hide(true);
            m_view.HighScoreLabel.Text = string.Empty;
        }
	}

    private void DisplayStars() {
        m_view.Stars.Hide( false );
        // The star count, clamped to 0..5 (so 7 becomes 5), is passed to PlayAnim, and the
        // animation is paused right after so it stays put.
        m_view.Stars.PlayAnim( 0, Mathf.Clamp(Model.Stars,0,5) );
        m_view.Stars.PauseAnim();
    }

    private void OnUnlockedDifficultyClick(IUIObject o) {
        // The game-play service receives this level before the score is reset and the launch
        // notification is sent.
        ServiceLocator.Get.GetService<GamePlayModel>().Difficulty = Model;
        ServiceLocator.Get.GetService<GamePlayModel>().ResetScore(); // so the game can display 0
        NotificationBus.Get.Dispatch<LLNotifications>( LLNotifications.LAUNCH_GAME_APP );
    }

    private void OnLockedDifficultyClick(IUIObject o) {
        NotificationBus.Get.Dispatch<LLNotifications>( LLNotifications.DIFFICULTY_LOCKED_POPUP_OPEN, Model );
    }
}
