/// <summary>
/// Presenter whose view is the ViewType component on its own GameObject, taken on Awake (or, for a
/// subclass with an Awake of its own, when first needed).
/// </summary>
public abstract class MBGenericViewComponentPresenter<ModelType, ViewType> : MBGenericPresenter<ModelType, ViewType>
	where ModelType : class, Model
	where ViewType : class, View
{
	private void Awake()
	{
		EnsureView();
	}

	protected override ViewType CreateView()
	{
		return GetComponent(typeof(ViewType)) as ViewType;
	}
}
