/// <summary>
/// A named place (screen) the app navigates to; each subclass holds its one instance in PLACE.
/// </summary>
public class Place
{
	private readonly string m_name;

	protected Place(string name)
	{
		m_name = name;
	}

	public string Name
	{
		get { return m_name; }
	}

	public override string ToString()
	{
		return m_name;
	}
}
