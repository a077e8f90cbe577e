/// <summary>
/// Dance move model configured by chained setters and timed in beats against a beat-time model. It
/// collects gesture scores per iteration, scores iterations, and raises events as gestures and
/// iterations are scored.
/// </summary>
public interface DLMoveModel : Model
{
	event DLGestureScoreEventHandler GestureScoreAdded;
	event DLMoveItrScoreEventHandler MoveItrScored;
	
	DLMoveModel NewInstance();

	/// <summary>
	/// These setters return a DLMoveModel, so calls can be chained, as in
	/// SetMoveItrs(n).SetBeatTimeModel(m).
	/// </summary>
	DLMoveModel SetMoveItrs(int moveItrs);
	DLMoveModel SetBeatTimeModel(DLBeatTimeModel btModel);
	void HandleGestureScore(int gestureId, int moveItr,DLResult result);
	void ScoreMove(int moveItr);

	DLBeatTimeModel BeatTimeModel { get; }
	DLGestureModel[] Gestures { get; }
	int OnDeckStartBeat { get; set; }
	int MoveStartsOnBeat { get; set; }
	int MoveEndsOnBeat { get; }

	int MoveItrs { get; set; }
	int MoveBeatLen { get; }

	float OnDeckStartTime { get; }
	float MoveStartTime { get; }
	float MoveEndTime { get; }

	void Rebuild();
	void Init();

	string MoveName { get; }
	string MoveId { get; }
	string MoveAnimationName { get; }
	float BeatPctOff { get; }
	float MoveResultPctOff { get; }
	DLMoveState MoveState { get; }
	int CountdownCount { get; }
	void UpdateMove();
}
