/// <summary>
/// Place controller that starts the app and switches the active place controller.
/// </summary>
public interface AppController : PlaceController
{
	void StartApp();
	
	void ChangeActiveController(PlaceController c);
}
