/// <summary>
/// Presenter that carries a read-only string Id.
/// </summary>
public interface PresenterWithId: Presenter
{
	string Id { get; }
}
