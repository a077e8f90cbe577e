/*
 * A list view whose AddItem takes a cell from the factory and resets it. It then inserts the
 * IUIListObject found on the cell's background into the scroll list at the given position.
 */
using UnityEngine;

public class GenericCellListView<CellViewType, CellViewFactoryType> : ListView 
		where CellViewType : ActivatableView, CellViewContent 
		where CellViewFactoryType : GenericCellViewFactory<CellViewType> {
	public CellViewFactoryType m_cellFactory;

	public override View AddItem(int position) {
		CellViewType		cell = m_cellFactory.GetInstance();
		IUIListObject		uiListObject = cell.CellViewBkg.GetComponent(typeof(IUIListObject)) as IUIListObject;

		cell.Reset();

		m_scrollList.InsertItem(uiListObject, position);

		return cell;
	}
}
