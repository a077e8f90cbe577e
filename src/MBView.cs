using UnityEngine;

/// <summary>
/// MonoBehaviour base of the views. Its presenter is the one set in m_presenter, else the Presenter
/// component on the same GameObject (on the parent's when PresenterIsParent).
/// </summary>
public class MBView : MonoBehaviour, View
{
	protected Presenter m_presenter;

	protected virtual bool PresenterIsParent
	{
		get { return false; }
	}

	public virtual Presenter Presenter
	{
		get
		{
			if (m_presenter == null)
			{
				GameObject holder = PresenterIsParent ? transform.parent.gameObject : gameObject;
				m_presenter = holder.GetComponent(typeof(Presenter)) as Presenter;
			}
			return m_presenter;
		}
	}

	public PresenterType GetPresenter<PresenterType>() where PresenterType : class, Presenter
	{
		return Presenter as PresenterType;
	}

	public virtual void Reset()
	{
	}

	public virtual void Release()
	{
	}
}
