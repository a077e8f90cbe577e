/*
 * Drives one list row. Bind gathers the presenters of the row's slots, Go gives each slot the
 * avatar and its item, and Unbind unbinds the slots and deletes the row view.
 */
using UnityEngine;

public class StoreItemsCellPresenter : MBGenericViewComponentPresenter<StoreItemsCellModel, StoreItemsCellView> {
  
  public override void Bind()
  {
    // The row needs at least as many slots as items; StoreItemsListPresenter puts m_itemsPerCell
    // items in each row.
    if (Model.Items.Length > View.ItemSubCells.Length)
    {
      Debug.LogError("StoreItemsCellPresenter - Too many items for subcells");
      return;
    }
    
    var temp = new System.Collections.Generic.List<StoreItemSubCellPresenter>();
    foreach (var item in View.ItemSubCells)
      temp.Add(item.Presenter as StoreItemSubCellPresenter);
    m_itemSubCells = temp.ToArray();
  }
  
  #region Go/Unbind
  public override void Go()
  {
    var len = Model.Items.Length;
    // Loops over the items rather than the slots. Null items reach their slot and hide it there.
    for (var i = 0; i < len; ++i)
    {
      m_itemSubCells[i].Avatar = Model.Avatar;
      m_itemSubCells[i].InitWith(View.CellViewBkg, Model.Items[i]);
    }
  }
  
  public override void Unbind()
  {
    foreach (var subCell in m_itemSubCells)
      subCell.Unbind();
    View.Delete();
    m_itemSubCells = null;
  }
  #endregion
  
  private StoreItemSubCellPresenter[] m_itemSubCells;
}
