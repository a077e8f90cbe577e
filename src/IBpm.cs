/// <summary>
/// Tempo entry made of an integer start time and a float Value.
/// </summary>
public interface IBpm {
    int StartTime { get; }
    float Value { get; }
}
