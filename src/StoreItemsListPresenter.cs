/*
 * Splits the model's filtered items into rows of m_itemsPerCell slots, with the remove entry
 * first.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreItemsListPresenter : ListPresenter<ItemStoreModel, StoreItemsListView, StoreItemsCellModel, StoreItemsCellView, StoreItemsCellPresenter>
{
  public override ItemStoreModel Model { get; set; }

  public int m_itemsPerCell = 3;

  protected override List<StoreItemsCellModel> ItemModelList 
  {
    get 
    {
      var filteredItems = Model.FilteredItems;
      var newList = new List<StoreItemsCellModel>();
      // Starting at -1 makes the first slot the remove entry. With 3 slots and 4 items, the rows
      // are Remove, item0, item1 and then item2, item3, null. With no items, there is one row:
      // Remove, null, null.
      for (int i = -1; i < filteredItems.Count; ) //iterate through every 3rd item
      {
        var temp = new StoreItemsCellModel();
        temp.Avatar = Model.Avatar;
        temp.Items = new ClosetItem[m_itemsPerCell];
        
        for (int j = 0; j < m_itemsPerCell; j++)
        {
          if (i < 0)
          {
            temp.Items[j] = ClosetItem.Remove;
            ++i;
            continue;
          }
          temp.Items[j] = i < filteredItems.Count ? filteredItems[i++] : null;
        }
        
        newList.Add(temp);
      }
      return newList;
    }
  }
}
