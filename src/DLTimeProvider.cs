/// <summary>
/// Supplies the current play time and a speed value, both as floats.
/// </summary>
public interface DLTimeProvider
{
	float PlayTime { get; }
	float Speed { get; }
}
