using LitJson;

public class DLDataDrivenMoveGestureBeatBindingDTO : JsonWriteable {
  // whether the gesture happens in reverse direction
  private bool m_inReverse;
  // the perfect time, expressed in beats, when the gesture should be performed.
  private float m_perfectBeat;
  // the length of the window the gesture occurs in, expressed in beats. 
  private float m_windowBeatLen = 1.0f;

  public float PerfectBeat {
    get { return m_perfectBeat; }
    set { m_perfectBeat = value; }
  }

  public float WindowBeatLen {
    get { return m_windowBeatLen; }
    set { m_windowBeatLen = value; }
  }

  public bool InReverse {
    get { return m_inReverse; }
    set { m_inReverse = value; }
  }

  public void WriteJson(JsonWriter w) {
    w.WriteObjectStart();
    JsonUtil.WriteProp("PerfectBeat", PerfectBeat, w);
    JsonUtil.WriteProp("WindowBeatLen", WindowBeatLen, w);
    JsonUtil.WriteProp("InReverse", InReverse, w);
    w.WriteObjectEnd();
  }

  /// <summary>
  /// These setters return this so bindings can be chained right after AddBeatBinding.
  /// </summary>
  public DLDataDrivenMoveGestureBeatBindingDTO WithPerfectBeat(float beat) {
    PerfectBeat = beat;
    return this;
  }

  public DLDataDrivenMoveGestureBeatBindingDTO WithWindowBeatLen(float beats) {
    WindowBeatLen = beats;
    return this;
  }
  
  public DLDataDrivenMoveGestureBeatBindingDTO WithInReverse(bool inReverse) {
    InReverse = inReverse;
    return this;
  }
}
