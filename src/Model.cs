/// <summary>
/// Marker of every model; presenters are typed by it.
/// </summary>
public interface Model {
}
