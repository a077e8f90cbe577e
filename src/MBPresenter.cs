using UnityEngine;

/// <summary>
/// MonoBehaviour base of the presenters; the lifecycle steps do nothing until overridden.
/// </summary>
public abstract class MBPresenter : MonoBehaviour, Presenter
{
	public virtual void Reset()
	{
	}

	public virtual void Bind()
	{
	}

	public virtual void Go()
	{
	}

	public virtual void Unbind()
	{
	}
}
