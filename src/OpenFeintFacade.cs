/// <summary>
/// Facade with a single call that opens a dashboard.
/// </summary>
public interface OpenFeintFacade {
	void OpenDashboard();
}
