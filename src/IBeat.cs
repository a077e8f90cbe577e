/// <summary>
/// Beat with an integer start time and an integer hit type code.
/// </summary>
public interface IBeat {
    int StartTime { get; }
    int HitType { get; }
}
