/*
 * Cell list view whose rows are StoreItemsCellView cells built by StoreItemsCellFactory.
 */
using UnityEngine;

public class StoreItemsListView : GenericCellListView<StoreItemsCellView,StoreItemsCellFactory> {
}
