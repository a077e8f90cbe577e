/*
 * Places a BottomTabBar prefab and calls Start on each of its three tabs when configured.
 */
using UnityEngine;

public class BottomTabBarPlacement : PrefabGenericObjectPlacement<BottomTabBar>
{	
	override protected void ConfigureObject( object o )
	{
		BottomTabBar barObject = o as BottomTabBar;

		barObject.LeftTab.Start();
		barObject.CenterTab.Start();
		barObject.RightTab.Start();
	}
}
