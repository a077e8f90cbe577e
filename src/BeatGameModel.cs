/*
 * Feeds song beats to the presenter ahead of time. Each frame, it hands over every beat in array
 * order whose start time is less than the player time plus the lead time.
 */
using UnityEngine;

public class BeatGameModel : MonoBehaviour, IModel {
	public BeatGamePresenter beatGamePresenter;
	public float beatLeadTimeSeconds;

	private GameModel _gameModel;
	
	private int beatLeadTime;
	private int lastBeatIndex;

	private GameModel GameModel {
		get {
			return _gameModel != null ? _gameModel : ( _gameModel = ServiceManager.GetService<GameModelService>().GameModel );
		}
	}

	private LL2SongModel SongModel {
		get {
			return GameModel.SongModel;
		}
	}

	private DifficultyLevelConfig DifficultyLevel {
		get {
			return GameModel.DifficultyLevel;
		}
	}

	private void Awake() {
		lastBeatIndex = -1;
		
		// The lead time is kept in milliseconds to match beat times; for example, 1.5 seconds
		// becomes 1500.
		beatLeadTime = Mathf.RoundToInt(beatLeadTimeSeconds*1000f);
	}

	private void Update() {
		// The loop stops at the first beat that is not yet due, so later array entries wait even
		// if they start earlier.
		while( lastBeatIndex+1 < SongModel.Song.Beats.Length && SongModel.Song.Beats[lastBeatIndex+1].StartTime < SongModel.PlayerTime + beatLeadTime ) {
			beatGamePresenter.AddBeat( SongModel.Song.Beats[++lastBeatIndex] );
		}
	}

	public void Pause() {
		beatGamePresenter.Pause();
	}

	public void Resume() {
		beatGamePresenter.Resume();
	}
}
