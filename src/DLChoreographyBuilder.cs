/// <summary>
/// Builds a song's choreography: each of its move timelines becomes a level whose moves are new
/// instances of the song's move definitions, bound to the song's beat clock.
/// </summary>
public class DLChoreographyBuilder {
	private DLSongGamePlayData m_gpData;
	private DLBeatTimeModel m_beatTime;

	public DLChoreographyBuilder(DLSongGamePlayData gpData, DLBeatTimeModel beatTime) {
		m_gpData = gpData;
		m_beatTime = beatTime;
	}

	/// <summary>
	/// A move whose id has no definition is left out.
	/// </summary>
	public DLChoreography BuildTimeline() {
		DLPrototypeMoveModelFactory moves = new DLPrototypeMoveModelFactory(m_beatTime);
		foreach (DLDataDrivenMoveDTO moveDef in m_gpData.MoveDefinitions) {
			moves.SetPrototype(new DLDataDrivenMoveModel(moveDef));
		}
		DLDefaultChoreography choreography = new DLDefaultChoreography();
		foreach (DLMoveTimelineDTO timeline in m_gpData.Choreography.MoveTimelines) {
			DLChoreographyLevel level = new DLChoreographyLevel(timeline.StartBeat);
			foreach (DLMoveTimelineMoveDTO timelineMove in timeline.Moves) {
				DLMoveModel move = moves.NewInstanceOfMove(timelineMove.MoveId);
				if (move != null) {
					level.Add(move.SetMoveItrs(timelineMove.MoveItrs));
				}
			}
			choreography.AddLevel(level);
		}
		return choreography;
	}
}
