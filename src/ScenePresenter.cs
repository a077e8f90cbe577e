using UnityEngine;

/// <summary>
/// The PlaceController of one scene. On Start it hands itself to the AppController, which binds it
/// and gives it the place to show; going to a place unbinds the scene's current place presenter
/// and resets, binds and starts the one the scene's MBPlacePresenterRegistry holds for the place.
/// </summary>
public abstract class ScenePresenter<ModelType, ViewType> : MBGenericViewComponentPresenter<ModelType, ViewType>, PlaceController
	where ModelType : class, Model
	where ViewType : class, View
{
	private Place m_currentPlace;
	private PlacePresenter m_placePresenter;

	public abstract string Id { get; }

	protected abstract Place DefaultPlace { get; }

	public Place CurrentPlace
	{
		get { return m_currentPlace; }
	}

	private PlacePresenterRegistry Registry
	{
		get { return (PlacePresenterRegistry)FindObjectOfType(typeof(MBPlacePresenterRegistry)); }
	}

	private void Start()
	{
		ServiceLocator.Get.GetService<AppController>().ChangeActiveController(this);
	}

	public bool HasPlace(Place place)
	{
		return Registry.GetPresenterForPlace(place) != null;
	}

	public virtual bool GoToPlace(Place place)
	{
		GoWithPresentersTo(place);
		return true;
	}

	/// <summary>
	/// Goes to the default place.
	/// </summary>
	public override void Go()
	{
		GoToPlace(DefaultPlace);
	}

	public override void Unbind()
	{
		if (m_placePresenter != null)
		{
			m_placePresenter.Unbind();
			m_placePresenter = null;
		}
	}

	protected virtual void GoWithPresentersTo(Place place)
	{
		PlacePresenter next = Registry.GetPresenterForPlace(place);
		if (m_placePresenter != null)
		{
			m_placePresenter.Unbind();
		}
		m_currentPlace = place;
		m_placePresenter = next;
		next.Reset();
		next.Bind();
		next.Go();
	}
}
