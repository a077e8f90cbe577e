/*
 * Menu model behaviour whose item selection hook does nothing unless overridden.
 */
using UnityEngine;

public class MenuModel : MonoBehaviour, IModel
{
	public virtual void ItemSelected(string item)
	{
	}
}
