using UnityEngine;

/// <summary>
/// Makes list cells: a copy of the cell prefab placed onto a copy of the cell background prefab.
/// </summary>
public abstract class GenericCellViewFactory<T> : MonoBehaviour, ObjectFactory<T> where T : ActivatableView, CellViewContent
{
	public T m_cellPrefab;
	public CellViewBkg m_cellBkgPrefab;

	public T GetInstance()
	{
		T cell = (T)Instantiate(m_cellPrefab);
		InitInstance(cell);
		return cell;
	}

	protected virtual void InitInstance(object o)
	{
		(o as T).AddToStoreCellBkg((CellViewBkg)Instantiate(m_cellBkgPrefab));
	}
}
