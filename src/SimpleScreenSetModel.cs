/// <summary>
/// Holds the id of the active presenter of a scene.
/// </summary>
public class SimpleScreenSetModel : ScreenSetModel
{
	private string m_activePresenterId;

	public string ActivePresenterId
	{
		get { return m_activePresenterId; }
		set { m_activePresenterId = value; }
	}

	public bool IsPresenterActive(string presenterId)
	{
		return presenterId == m_activePresenterId;
	}
}
