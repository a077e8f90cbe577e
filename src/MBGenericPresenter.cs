/// <summary>
/// Presenter of one model and one view. The view comes from CreateView the first time it is needed
/// (Reset, GoWith or View), unless one was set through View.
/// </summary>
public abstract class MBGenericPresenter<ModelType, ViewType> : MBPresenter, GenericPresenter<ModelType, ViewType>
	where ModelType : class, Model
	where ViewType : class, View
{
	protected ViewType m_view;
	private ModelType m_model;

	public virtual ModelType Model
	{
		get { return m_model; }
		set { m_model = value; }
	}

	public virtual ViewType View
	{
		get
		{
			EnsureView();
			return m_view;
		}
		set { m_view = value; }
	}

	protected abstract ViewType CreateView();

	protected void EnsureView()
	{
		if (m_view == null)
		{
			m_view = CreateView();
		}
	}

	public override void Reset()
	{
		EnsureView();
	}

	/// <summary>
	/// Reset, take the model, Bind, then Go.
	/// </summary>
	public void GoWith(ModelType model)
	{
		Reset();
		Model = model;
		Bind();
		Go();
	}
}
