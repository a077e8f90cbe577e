/*
 * Presents the button for one difficulty level. The label is always shown; the high score and
 * stars appear only when the level is unlocked, and the lock sprite otherwise. Tapping an unlocked
 * level makes it the gameplay difficulty, resets the score and goes to venue selection. Tapping a
 * locked level dispatches a notification carrying this model, which lets the screen open the
 * locked popup.
 */
using System;
using UnityEngine;

public class LL2DifficultyLevelPresenter : MBGenericViewPlacementPresenter<DifficultyLevelModel, LL2DifficultyLevelView, LL2DifficultyLevelPlacement> {
    public override void Bind() {
        this.View.Button.AddValueChangedDelegate(OnDifficultyTap);
    }

    public override void Unbind() {
        this.View.Button.RemoveValueChangedDelegate(OnDifficultyTap);
    }

    public override void Go() {
        this.View.Button.Text = String.Empty;
        this.View.Label.Text = this.Model.LevelDisplayName;
        // Hide(true) hides the sprite, so the lock shows exactly when Unlocked is false, the
        // opposite of the score and stars.
        this.View.Locked.Hide(this.Model.Unlocked);
        this.View.HighScore.Hide(!this.Model.Unlocked);
        this.View.Stars.Hide(!this.Model.Unlocked);
        if(this.Model.Unlocked) {
            // The "#,###0" format groups thousands, so 12345 becomes "12,345" and 0 becomes "0";
            // the separator follows the current culture.
            this.View.HighScore.Text = string.Format("{0:#,###0}", this.Model.HighScore);
            this.View.Stars.Text = this.Model.Stars.ToString();
        }
    }

    private void OnDifficultyTap(IUIObject o) {
        if(this.Model.Unlocked) {
            ServiceLocator.Get.GetService<GamePlayModel>().Difficulty = this.Model;
            ServiceLocator.Get.GetService<GamePlayModel>().ResetScore();
            ServiceLocator.Get.GetService<AppController>().GoToPlace(VenueSelectionScreen.PLACE);
        }
        else {
            NotificationBus.Get.Dispatch<LLNotifications>(LLNotifications.DIFFICULTY_LOCKED_POPUP_OPEN, this.Model);
        }
    }
}
