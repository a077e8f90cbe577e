/*
 * Three JSON-writable records describe a choreography: an array of timelines, each with a start
 * beat and its moves, and each move with an id and an iteration count. WriteJson emits them as
 * nested objects through JsonUtil.
 */
using System;
using UnityEngine;

public class DLMoveTimelineChoreographyDTO : JsonWriteable {
  public DLMoveTimelineDTO[] MoveTimelines { get; set; }

  public void WriteJson(LitJson.JsonWriter w) {
    w.WriteObjectStart();
    JsonUtil.WriteArrayProp("MoveTimelines", MoveTimelines, w);
    w.WriteObjectEnd();
  }
}

public class DLMoveTimelineDTO : JsonWriteable {

	private int m_startBeat = 17;

	public DLMoveTimelineMoveDTO[] Moves { get; set; }
	public int StartBeat {
		get { return m_startBeat; }
		// Values below 1 are raised to 1, so 0 becomes 1; the default of 17 matches
		// DLChoreographyLevel's.
		set { m_startBeat = Mathf.Clamp(value, 1, Int32.MaxValue); }
	}

  public void WriteJson(LitJson.JsonWriter w) {
    w.WriteObjectStart();
	  JsonUtil.WriteProp("StartBeat", StartBeat, w);
    JsonUtil.WriteArrayProp("Moves", Moves, w);
    w.WriteObjectEnd();
  }
}

public class DLMoveTimelineMoveDTO : JsonWriteable {

	private int m_moveItrs = 1;

	public string MoveId { get; set; }
  public int MoveItrs {
		get { return m_moveItrs; }
		// Clamped the same way, so a move always has at least one iteration.
		set { m_moveItrs = Mathf.Clamp(value, 1, Int32.MaxValue); }
	}
	
	public void WriteJson(LitJson.JsonWriter w) {
    w.WriteObjectStart();
    JsonUtil.WriteProp("MoveId", MoveId, w);
    JsonUtil.WriteProp("MoveItrs", MoveItrs, w);
    w.WriteObjectEnd();
  }
}
