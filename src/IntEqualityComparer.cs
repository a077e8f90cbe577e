using System.Collections.Generic;

/// <summary>
/// Compares int dictionary keys by value.
/// </summary>
public class IntEqualityComparer : IEqualityComparer<int>
{
  public bool Equals(int x, int y)
  {
    return x == y;
  }

  public int GetHashCode(int i)
  {
    return i;
  }
}
