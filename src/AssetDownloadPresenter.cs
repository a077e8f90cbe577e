/*
 * Drives the asset download screen. It fetches the download model from the service locator and
 * listens to its progress and completion events. If the model is already loaded it goes straight
 * to the main menu; otherwise it starts loading and goes there when loading completes.
 */
using UnityEngine;
using System;

public class AssetDownloadPresenter : ScreenPresenter<AssetDownloadModel, AssetDownloadView>
{
    #region ScreenPresenter<AssetDownloadModel,AssetDownloadView>

    public override AssetDownloadModel Model {
		get { return ServiceLocator.Get.GetService<AssetDownloadModel>(); }
    }

    public override Place Place {
        get { return AssetDownloadScreen.PLACE; }
    }

    public override void Bind() {
        Model.Complete += OnComplete;
        Model.Progress += OnProgress;
    }

    public override void Unbind() {
        Model.Complete -= OnComplete;
        Model.Progress -= OnProgress;
    }

    public override void Go() {
        if (!Model.IsLoaded) {
            Model.Load();
        }
        else {
            GoToPlace( MainMenuScreen.PLACE );
        }
        // This runs in both branches, so the label and bar show values before any progress event
        // arrives.
        DisplayProgress();
    }

    #endregion

    private void OnComplete(object sender, System.EventArgs args) {
        GoToPlace( MainMenuScreen.PLACE );
    }

    private void OnProgress(object sender, System.EventArgs args) {
        DisplayProgress();
    }

    private void DisplayProgress() {
        m_view.LoadingLabel.Text = "Downloading " + Model.DisplayName + "...";
        m_view.ProgressBar.Value = Model.ProgressPct;
    }
}
