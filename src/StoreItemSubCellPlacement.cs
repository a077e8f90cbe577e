/*
 * Prefab placement whose managed object is a StoreItemSubCellView.
 */
using UnityEngine;

public class StoreItemSubCellPlacement : PrefabGenericObjectPlacement <StoreItemSubCellView> {
}
