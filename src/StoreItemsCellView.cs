/*
 * Row view that holds placements of the item slots. ItemSubCells builds a new array of the placed
 * views on each call.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoreItemsCellView : AbstractCellViewContent {
  public StoreItemSubCellPlacement[] m_itemSubCells;

  public StoreItemSubCellView[] ItemSubCells {
    get {
      var temp = new List<StoreItemSubCellView>();

      foreach (var item in m_itemSubCells)
        temp.Add(item.ManagedObject);
      return temp.ToArray();
    }
  }

  /// <summary>
  /// Replaces the button's child arrays. Regular and bonus overlays, the bonus background and the
  /// bonus label are not in these lists, and the slot presenter adds them to the button in Go.
  /// </summary>
  protected override void AddClippableObjectsToCellBkg() {
    var controls = new List<AutoSpriteControlBase>();
    var clippables = new List<Clippable>();
    var labels = new List<SpriteText>();

    foreach (var item in ItemSubCells) {
      controls.Add(item.SelectToggle);
      controls.Add(item.BuyButton);
      controls.Add(item.PremiumOverlay);
      controls.Add(item.AvailableOverlay);
      controls.Add(item.PriceBackground);
      clippables.Add(item.Thumbnail);
      labels.Add(item.PriceLabel);
    }

    CellViewBkg.Button.ChildControls = controls.ToArray();
    CellViewBkg.Button.ChildClippables = clippables.ToArray();
    CellViewBkg.Button.ChildLabels = labels.ToArray();
  }
}
