/*
 * Every frame, copies the score model's points, stars, lyric streak and multiplier with legend
 * power into their views. It also scales the score display by the projection camera's zoom
 * relative to its size at Start.
 */
using UnityEngine;

public class ScorePresenter : MonoBehaviour, IPresenter 
{
    public LL2ScoreModel scoreModel;
    public MultiplierView multiplierView;
	public PointsView pointsView;
    public StarsView starsView;
    public StreakView streakView;
    public AudienceView audienceView;
    public Camera projectionCamera;
    
    private GameModel _gameModel;

    #region Properties

    private GameModel GameModel
    {
        get { return _gameModel != null ? _gameModel : _gameModel = ServiceManager.GetService<GameModelService>().GameModel; }
    }

    private DifficultyLevelConfig DifficultyLevelConfig
    {
        get { return GameModel.DifficultyLevel; }
    }

    #endregion
    
    private float startCameraSize;
    
    void Start ()
    {
        startCameraSize = projectionCamera.orthographicSize;
    }
	
	void Update ()
    {
        // For example, a start size of 5 and a current size of 7.5 give a scale of 1.5; the start
        // size must be nonzero.
        transform.localScale = Vector3.one*(projectionCamera.orthographicSize/startCameraSize);
		pointsView.Score = scoreModel.Points;
        starsView.Count = scoreModel.Stars;
        streakView.Count = scoreModel.LyricStreakLength;
        multiplierView.Value = scoreModel.MultiplierWithLegendPower;
	}
}
