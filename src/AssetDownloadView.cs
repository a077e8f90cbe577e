/*
 * Exposes the download screen's loading label and progress bar, each taken from its placement's
 * managed object.
 */
using UnityEngine;

public class AssetDownloadView : MBView {

    public LLLabelPlacement m_loadingLabel;

    public LLProgressBarPlacement m_progressBar;

    #region Accessors

    public SpriteText LoadingLabel {
        get { return m_loadingLabel.ManagedObject; }
    }

    public UIProgressBar ProgressBar {
        get { return m_progressBar.ManagedObject; }
    }

    #endregion
}
