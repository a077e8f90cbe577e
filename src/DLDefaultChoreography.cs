using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Choreography with one DLChoreographyLevel per kick-it-up level; a level above the last one
/// plays the last one.
/// </summary>
public class DLDefaultChoreography : DLChoreography {
	private List<DLChoreographyLevel> m_levels = new List<DLChoreographyLevel>();

	public void AddLevel(DLChoreographyLevel level) {
		m_levels.Add(level);
	}

	private DLChoreographyLevel Level(int level) {
		return m_levels[Mathf.Clamp(level, 0, m_levels.Count - 1)];
	}

	public DLMoveModel NewKickItUpMoveForLevel(int level) {
		return Level(level).NewKickItUpMove();
	}

	public void ReplaceBeats(int level, DLMoveModel newMove, int onDeckStartBeat) {
		Level(level).ReplaceBeats(newMove, onDeckStartBeat);
	}

	public void ActiveAndOnDeckMovesAt(float time, int level, out DLMoveRef activeMove, out DLMoveRef onDeckMove) {
		Level(level).ActiveAndOnDeckMovesAt(time, level, out activeMove, out onDeckMove);
	}

	/// <summary>
	/// Null for a null ref, as DLGamePlayModel asks for the on-deck move whether or not there is one.
	/// </summary>
	public DLMoveModel GetMove(DLMoveRef moveRef) {
		return moveRef == null ? null : Level(moveRef.Level).GetMoveAt(moveRef.Index);
	}

	public void ClearMove(DLMoveRef moveRef) {
		Level(moveRef.Level).ClearMoveAtIndex(moveRef.Index);
	}

	public void InitAll() {
		foreach (DLChoreographyLevel level in m_levels) {
			level.InitAll();
		}
	}
}
