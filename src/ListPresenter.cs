using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fills its list view with one cell and cell presenter per item model, filtered by the active
/// filter and sorted by the chosen sort (DefaultSort until SortList is called). The cells are added
/// at the end of the frame, after what a subclass's CreateList puts in the list itself; then
/// AfterCreateListComplete runs.
/// </summary>
public abstract class ListPresenter<ModelType, ViewType, ItemModelType, ItemViewType, ItemPresenterType> : MBGenericViewComponentPresenter<ModelType, ViewType>
	where ModelType : class, Model
	where ViewType : ListView
	where ItemModelType : class, Model
	where ItemViewType : AbstractCellViewContent
	where ItemPresenterType : MBGenericPresenter<ItemModelType, ItemViewType>
{
	private List<ItemViewType> m_cells = new List<ItemViewType>();
	private int m_numItemsPresented;
	private IComparer<ItemModelType> m_sort;
	private Filter<ItemModelType> m_filter;

	protected abstract List<ItemModelType> ItemModelList { get; }

	protected virtual IComparer<ItemModelType> DefaultSort
	{
		get { return null; }
	}

	public Filter<ItemModelType> ActiveFilter
	{
		get { return m_filter; }
	}

	public int NumItemsPresented
	{
		get { return m_numItemsPresented; }
	}

	/// <summary>
	/// Where the next cell goes in the scroll list: after every item already in it.
	/// </summary>
	protected virtual int NextAddItemPosition
	{
		get { return m_view.ScrollList.Count; }
	}

	public override void Go()
	{
		ClearItems();
		List<ItemModelType> items = new List<ItemModelType>();
		foreach (ItemModelType item in ItemModelList)
		{
			if (m_filter == null || m_filter.Accept(item))
			{
				items.Add(item);
			}
		}
		IComparer<ItemModelType> sort = m_sort != null ? m_sort : DefaultSort;
		if (sort != null)
		{
			items.Sort(sort);
		}
		m_numItemsPresented = items.Count;
		CreateList(items);
	}

	public override void Unbind()
	{
		ClearItems();
	}

	public void SortList(IComparer<ItemModelType> sort)
	{
		m_sort = sort;
		Go();
	}

	public void FilterList(Filter<ItemModelType> filter)
	{
		m_filter = filter;
		Go();
	}

	public void ClearFilter()
	{
		FilterList(null);
	}

	protected virtual void CreateList(List<ItemModelType> items)
	{
		StartCoroutine(AddItems(items));
	}

	private IEnumerator AddItems(List<ItemModelType> items)
	{
		yield return new WaitForEndOfFrame();
		foreach (ItemModelType item in items)
		{
			View cell = m_view.AddItem(NextAddItemPosition);
			m_cells.Add((ItemViewType)cell);
			cell.GetPresenter<ItemPresenterType>().GoWith(item);
		}
		AfterCreateListComplete();
	}

	protected virtual void AfterCreateListComplete()
	{
	}

	/// <summary>
	/// Unbinds the presenter of every cell it made, then deletes those cells that are still there
	/// (some cell presenters delete their own in Unbind).
	/// </summary>
	public virtual void ClearItems()
	{
		StopAllCoroutines();
		m_numItemsPresented = 0;
		foreach (ItemViewType cell in m_cells)
		{
			cell.GetPresenter<ItemPresenterType>().Unbind();
		}
		foreach (ItemViewType cell in m_cells)
		{
			if (cell != null)
			{
				cell.Delete();
			}
		}
		m_cells.Clear();
	}
}
