using UnityEngine;

public class PerformancePresenter : MonoBehaviour, IPresenter
{
    public ChaseBarView chaseBarView;

    private PerformanceMode mode;

    #region Properties

    private PerformanceModel PerformanceModel
    {
        get { return ServiceManager.GetService<PerformanceModel>(); }
    }

    #endregion

    void Start()
    {
        mode = PerformanceModel.Mode;
        // The chase bar is shown only in non-solo modes.
        chaseBarView.gameObject.SetActiveRecursively(mode != PerformanceMode.Solo);
    }

    void Update ()
    {
        // Changes to the mode made after Start are picked up here, and the bar's visibility is
        // updated to match.
        if (mode != PerformanceModel.Mode)
        {
            mode = PerformanceModel.Mode;
            chaseBarView.gameObject.SetActiveRecursively(mode != PerformanceMode.Solo);
        }

        if (mode == PerformanceMode.Solo)
            return;

        chaseBarView.PlayerName = PerformanceModel.PlayerName;
        chaseBarView.ChallengerName = PerformanceModel.ChallengerName;
        chaseBarView.PlayerPercent = PerformanceModel.PlayerPercent;
        chaseBarView.ChallengerPercent = PerformanceModel.ChallengerPercent;
        chaseBarView.PlayerSample = PerformanceModel.CurrentSample;
        chaseBarView.ChallengerSample = PerformanceModel.ChallengeSample;
    }
}
