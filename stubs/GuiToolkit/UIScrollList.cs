// Stand-in for the sprite/GUI toolkit's scrolling list (UIScrollList). Nothing is drawn or scrolled on
// screen: the list keeps its items, in order, as children of its own object.
// An item whose object is destroyed or made inactive (handed back to a pool) leaves the list.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollList : MonoBehaviour {
	readonly List<IUIListObject> m_items = new List<IUIListObject>();

	public int Count {
		get {
			Prune();
			return m_items.Count;
		}
	}

	void Prune() {
		m_items.RemoveAll(item => item.gameObject == null || !item.gameObject.active);
	}

	/// <summary>
	/// Clones the prefab under the list and adds it at the end.
	/// </summary>
	public IUIListObject CreateItem(GameObject prefab) {
		GameObject go = (GameObject) Object.Instantiate(prefab);
		IUIListObject item = go.GetComponent(typeof(IUIListObject)) as IUIListObject;
		AddItem(item);
		return item;
	}

	public void AddItem(IUIListObject item) {
		InsertItem(item, Count);
	}

	/// <summary>
	/// A position past the end adds the item at the end.
	/// </summary>
	public void InsertItem(IUIListObject item, int position) {
		Prune();
		m_items.Remove(item);
		item.gameObject.transform.parent = transform;
		m_items.Insert(Mathf.Min(position, m_items.Count), item);
	}

	public void ScrollListTo(float pos) {
	}
}
