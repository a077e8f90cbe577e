/*
 * Holds one gesture's data (type, position array, optional swipe spline points and beat bindings)
 * and writes it as a JSON object. AddBeatBinding appends a new binding and returns it, so the
 * caller can set its perfect beat, window length and direction with that binding's chaining With
 * methods. WithGestureType also returns this for chaining.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class DLDataDrivenMoveGestureDTO : JsonWriteable {
  private List<DLDataDrivenMoveGestureBeatBindingDTO> m_beatBindings 
      = new List<DLDataDrivenMoveGestureBeatBindingDTO>();

  public float[] Position { get; set; }
  public List<DLJsonNestableVector3> SwipeSpline { get; set; }
  public DLGestureType GestureType { get; set; }
  public List<DLDataDrivenMoveGestureBeatBindingDTO> BeatBindings {
    get {return m_beatBindings; }
    set { m_beatBindings = value; }
  }

  public DLDataDrivenMoveGestureDTO WithGestureType(DLGestureType t) {
    GestureType = t;
    return this;
  }

  public DLDataDrivenMoveGestureBeatBindingDTO AddBeatBinding() {
    DLDataDrivenMoveGestureBeatBindingDTO b = 
        new DLDataDrivenMoveGestureBeatBindingDTO();
    m_beatBindings.Add(b);
    return b;
  }

  public void WriteJson(JsonWriter w) {
    w.WriteObjectStart();
    JsonUtil.WriteProp("GestureType", GestureType, w);
    JsonUtil.WriteArrayProp("Position", Position, w);
    JsonUtil.WriteArrayProp("BeatBindings", BeatBindings, w);
    // Position and BeatBindings are handed to WriteArrayProp whatever their value, but the
    // SwipeSpline key is written only when a spline is set.
    if (SwipeSpline != null) {
      JsonUtil.WriteArrayProp("SwipeSpline", SwipeSpline, w);
    }
    w.WriteObjectEnd(); 
  }
}
