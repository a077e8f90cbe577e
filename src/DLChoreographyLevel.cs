/*
 * Keeps one level's ordered moves and reports which move is active and which is on deck at a given
 * play time. Add chains each move's beats onto the previous move, and ReplaceBeats splices a move
 * in. Each move sits in a holder whose Removed flag hides it from lookups without shifting
 * indexes, so DLMoveRef indexes still hold after ClearMoveAtIndex.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * Data model for a specific "level" (column) in a choreography.
 * Represents a linear progression of moves.
 * The array of holders allow moves to be removed on a per kick it up instance
 * without modifying the timeline for the other instances.
 */
public class DLChoreographyLevel {

    /// <summary>
    /// Start beat for a first move that has none of its own; the parameterless constructor sets it
    /// to 17.
    /// </summary>
    private int m_startBeat;

	//==========================
    // PROPERTIES AND FIELDS
    //==========================

    private List<DLTimelineMoveHolder> m_moves = new List<DLTimelineMoveHolder>();

    //==========================
    // CONSTRUCTION
    //==========================

  public DLChoreographyLevel() : this(17) {}

	public DLChoreographyLevel(int startBeat) {
		m_startBeat = startBeat;
  }

	//==========================
	// PUBLIC METHODS
	//==========================

  public DLMoveModel NewKickItUpMove() {
    // Copies the first move even if it was removed, and throws when the level is empty.
    return m_moves[0].Move.NewInstance();
  }

	/// <summary>
	/// The first pass takes the earliest unfinished move that has already started and puts the next
	/// index on deck, whatever that move's on-deck time. Only if nothing is active does the second
	/// pass pick the first unstarted, unremoved move whose on-deck time has passed. Example: A
	/// plays from 10 to 20 s and B starts at 20 s; at 12 s A is active and B is on deck, and at 20
	/// s B is active.
	/// </summary>
	public void ActiveAndOnDeckMovesAt(float playTime, int level, out DLMoveRef activeMove, out DLMoveRef onDeckMove) {
    int activeMoveIx = -1;
    int onDeckMoveIx = -1;
    for (int i = 0; i < m_moves.Count; i += 1) {
      DLTimelineMoveHolder holder = m_moves[i];
      if (holder == null) {
        continue;
      }
      DLMoveModel moveModel = holder.Move;
      if (playTime >= moveModel.MoveEndTime) {
        continue;
      }
      if (playTime >= moveModel.MoveStartTime) {
        activeMoveIx = i;
				if (i + 1 < m_moves.Count) {
					onDeckMoveIx = i + 1;
				} else {
					onDeckMoveIx = -1;
				}
				break;
      }
    }
    if (activeMoveIx == -1 && onDeckMoveIx == -1) {
	    for (int i = 0; i < m_moves.Count; i += 1) {
	      DLMoveModel move = this[i];
	      if (move == null) {
	        continue;
	      }
	      if (playTime >= move.MoveStartTime) {
          continue;
        }
	      if (playTime >= move.OnDeckStartTime) {
          onDeckMoveIx = i;
	        break;
        }
	    }
    }

    // A removed move at the found index gives null rather than its neighbour.
    activeMove = (activeMoveIx != -1 && !m_moves[activeMoveIx].Removed) ? new DLMoveRef(level, activeMoveIx) : null;
    onDeckMove = (onDeckMoveIx != -1 && !m_moves[onDeckMoveIx].Removed) ? new DLMoveRef(level, onDeckMoveIx) : null;
  }

  /// <summary>
  /// Out-of-range indexes are ignored.
  /// </summary>
  public void ClearMoveAtIndex(int ix) {
    Debug.Log("[" + Time.time + "] " + GetType() + "::ClearMove " + ix);
    DLTimelineMoveHolder holder = GetMoveHolder(ix);
    if (holder != null) {
      holder.Removed = true;
      Debug.Log("[" + Time.time + "] " + GetType() + "::ClearMove move [" + ix + "] moveid='" + holder.Move.MoveId + "' Removed=" + holder.Removed);
    }
  }

  public DLMoveModel GetMoveAt(int ix) {
    DLTimelineMoveHolder holder = GetMoveHolder(ix);
    return (holder != null && !holder.Removed) ? holder.Move : null;
  }

  private DLTimelineMoveHolder GetMoveHolder(int ix) {
    return (ix >= 0 && ix < m_moves.Count) ? m_moves[ix] : null;
  }

  /// <summary>
  /// Example: the previous move starts on 17 and ends on 24, so the new move is on deck from 17 and
  /// starts on 25. The first move goes on deck at beat 1.
  /// </summary>
  public void Add(DLMoveModel move) {
    if (m_moves.Count == 0) {
      move.OnDeckStartBeat = 1;
      if (move.MoveStartsOnBeat == 0) {
        move.MoveStartsOnBeat = m_startBeat;
      }
    } else {
      DLMoveModel previousMove = this[m_moves.Count - 1];
      move.OnDeckStartBeat = previousMove.MoveStartsOnBeat;
      move.MoveStartsOnBeat = previousMove.MoveEndsOnBeat + 1;
    }
    m_moves.Add(new DLTimelineMoveHolder(move));
  }

  public void ReplaceBeats(int level, DLMoveModel newMove, int onDeckStartBeat) {
	  ReplaceBeats(newMove, onDeckStartBeat);
  }
  
  /// <summary>
  /// Targets the first move that starts after onDeckStartBeat and gives newMove that move's start
  /// and on-deck beats. If both end on the same beat, newMove replaces it. Otherwise newMove is
  /// inserted, and the old move, now shifted to i + 1, is replaced by a fresh copy covering the
  /// rest of its span. Example: the old move runs from 25 to 40 with a 4-beat length and newMove
  /// ends on 32, so the copy starts on 33 with ceil(8 / 4) = 2 iterations. Later moves keep their
  /// beats.
  /// </summary>
  public void ReplaceBeats(DLMoveModel newMove, int onDeckStartBeat) {
    List<DLTimelineMoveHolder> newMoves = new List<DLTimelineMoveHolder>(m_moves);
    for (int i = 0; i < newMoves.Count; i += 1) {
      DLTimelineMoveHolder holder = m_moves[i];
      if (holder == null) {
        continue;
      }
      DLMoveModel move = holder.Move;
      if (move.MoveStartsOnBeat <= onDeckStartBeat) {
        continue;
      }
      DLMoveModel endingMove = move;
      newMove.MoveStartsOnBeat = endingMove.MoveStartsOnBeat;
      newMove.OnDeckStartBeat = endingMove.OnDeckStartBeat;
      newMove.Init();
      if (endingMove.MoveEndsOnBeat == newMove.MoveEndsOnBeat) {
        newMoves[i] = new DLTimelineMoveHolder(newMove);
      } else {
        newMoves.Insert(i, new DLTimelineMoveHolder(newMove));
        DLMoveModel endCrossfadeMove = endingMove.NewInstance();
        endCrossfadeMove.OnDeckStartBeat = newMove.MoveStartsOnBeat;
        endCrossfadeMove.MoveStartsOnBeat = newMove.MoveEndsOnBeat + 1;
        endCrossfadeMove.MoveItrs = Mathf.CeilToInt((endingMove.MoveEndsOnBeat + 1 - endCrossfadeMove.MoveStartsOnBeat) / (float) endCrossfadeMove.MoveBeatLen);
        endCrossfadeMove.Init();
        newMoves[i + 1] = new DLTimelineMoveHolder(endCrossfadeMove);
      }
      break;
    }

    // The edited copy replaces the list in one assignment; if no move starts after
    // onDeckStartBeat, the list is simply an unchanged copy.
    m_moves = newMoves;
	}


	//==========================
	// ACCESSORS
	//==========================

	public int Count { get { return m_moves.Count; } }

	public void InitAll() {
		foreach (DLTimelineMoveHolder holder in m_moves) {
			holder.Move.Init();
		}
	}

  /// <summary>
  /// Unlike GetMoveAt, throws when the index is out of range; the setter's new holder clears any
  /// Removed flag for that slot.
  /// </summary>
  public DLMoveModel this[int i] {
    get {
      DLTimelineMoveHolder holder = m_moves[i];
      return (holder == null || holder.Removed) ? null : holder.Move;
    }
    set {
      m_moves[i] = new DLTimelineMoveHolder(value);
    }
  }

  //==========================
  // HELPER CLASSES
  //==========================

  internal class DLTimelineMoveHolder {
    private DLMoveModel m_moveModel;

    public DLTimelineMoveHolder(DLMoveModel moveModel) {
      m_moveModel = moveModel;
    }

    public bool Removed { get; set; }

    public DLMoveModel Move { get { return m_moveModel; } }
  }
}
