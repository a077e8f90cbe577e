using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene component that maps each place to the presenter that shows it; screen presenters register
/// themselves on Awake.
/// </summary>
public class MBPlacePresenterRegistry : MonoBehaviour, PlacePresenterRegistry
{
	private readonly Dictionary<Place, PlacePresenter> m_presenters = new Dictionary<Place, PlacePresenter>();

	public PlacePresenter GetPresenterForPlace(Place place)
	{
		PlacePresenter presenter;
		m_presenters.TryGetValue(place, out presenter);
		return presenter;
	}

	public T GetPresenterForPlace<T>(Place place) where T : class, PlacePresenter
	{
		return GetPresenterForPlace(place) as T;
	}

	public void RegisterPresenter(PlacePresenter p)
	{
		m_presenters[p.Place] = p;
	}
}
