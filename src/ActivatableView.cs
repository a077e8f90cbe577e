using UnityEngine;

/// <summary>
/// A poolable view: Activate shows it, Passivate hides it, Delete hands it to its deletion
/// delegate (the pool) or destroys it.
/// </summary>
public abstract class ActivatableView : MBView, Activatable
{
	private DeletionDelegate m_deletionDelegate;

	public DeletionDelegate DeletionDelegate
	{
		get { return m_deletionDelegate; }
		set { m_deletionDelegate = value; }
	}

	public virtual void Activate()
	{
		gameObject.SetActiveRecursively(true);
	}

	public virtual void Passivate()
	{
		gameObject.SetActiveRecursively(false);
	}

	public virtual void Delete()
	{
		if (m_deletionDelegate != null)
		{
			m_deletionDelegate.Delete();
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
