/*
 * Holds one move's data (beat length, name, id, animation name and its list of gestures) and
 * writes it as a single JSON object through JsonUtil. Gestures are built with AddGesture, which
 * appends a new empty gesture to the list and returns it so the caller can fill it in. ToString
 * returns the JSON text made by that same WriteJson.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class DLDataDrivenMoveDTO : JsonWriteable {
  private string m_moveId;
  private List<DLDataDrivenMoveGestureDTO> m_gestures 
      = new List<DLDataDrivenMoveGestureDTO>();

  public int MoveBeatLen { get; set; }
  public string MoveName { get; set; }
  public string MoveId { 
    get { return m_moveId; }
    set { m_moveId = value; }
  }
  public string MoveAnimationName { get; set; }
  
  public DLDataDrivenMoveGestureDTO AddGesture() {
    DLDataDrivenMoveGestureDTO g = new DLDataDrivenMoveGestureDTO();
    m_gestures.Add(g);
    return g;
  }
  
  /// <summary>
  /// The setter replaces the whole list, so gestures added earlier through AddGesture are dropped
  /// from what WriteJson writes.
  /// </summary>
  public List<DLDataDrivenMoveGestureDTO> Gestures {
    get { return m_gestures; }
    set { m_gestures = value; }
  }

  public void WriteJson(JsonWriter w) {
    w.WriteObjectStart();
    JsonUtil.WriteProp("MoveBeatLen", MoveBeatLen, w);
    JsonUtil.WriteProp("MoveName", MoveName, w);
    JsonUtil.WriteProp("MoveId", MoveId, w);
    JsonUtil.WriteProp("MoveAnimationName", MoveAnimationName, w);
    JsonUtil.WriteArrayProp("Gestures", Gestures, w);
    w.WriteObjectEnd(); 
  }

  public override string ToString() {
    return JsonUtil.ToJsonObj(this);
  }
}
