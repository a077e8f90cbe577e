/*
 * Starts each placed panel manager by calling its Start method through reflection. The call is
 * skipped if no public Start is found.
 */
using UnityEngine;
using System;
using System.Reflection;

public class LLPanelManagerPlacement : PrefabGenericObjectPlacement<UIPanelManager> {
	protected override void ConfigureObject(System.Object o){
		MethodInfo startMethod = typeof(UIPanelManager).GetMethod("Start");

		if(startMethod != null){
			startMethod.Invoke(o, new object[0]);
		}
	}
}
