/// <summary>
/// An immutable pair of a choreography level and a move index within it; ToString prints both
/// values.
/// </summary>
public class DLMoveRef {
  private int m_level;
  private int m_index;

  public DLMoveRef(int level, int index) {
    m_level = level;
    m_index = index;
  }

  public int Level { get { return m_level; } }
  public int Index { get { return m_index; } }

  override public string ToString() {
    return "MoveRef[level=" + Level + ", index=" + Index + "]";
  }
}
