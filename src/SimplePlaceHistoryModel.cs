using System.Collections.Generic;

/// <summary>
/// The places visited, oldest first; PopPlace and PeekPlace answer null when it is empty.
/// </summary>
public class SimplePlaceHistoryModel : PlaceHistoryModel
{
	private List<Place> m_history = new List<Place>();

	public List<Place> History
	{
		get { return m_history; }
	}

	public void PushPlace(Place place)
	{
		m_history.Add(place);
	}

	public Place PopPlace()
	{
		Place place = PeekPlace();
		if (place != null)
		{
			m_history.RemoveAt(m_history.Count - 1);
		}
		return place;
	}

	public Place PeekPlace()
	{
		return m_history.Count > 0 ? m_history[m_history.Count - 1] : null;
	}
}
