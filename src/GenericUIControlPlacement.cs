/*
 * Placement base for UI controls. Before each placed control is configured, a UIPanel is found on
 * this object or added to it. The ConfigureControl hook then runs, and the control is started.
 */
using UnityEngine;
using System;

public class GenericUIControlPlacement<UIControlType> : PrefabGenericObjectPlacement<UIControlType> where UIControlType : AutoSpriteControlBase {
	UIPanel m_panel;

	private void EnsureHasPanel() {
		if (m_panel == null) {
			m_panel = GetComponent<UIPanel>();
			if (m_panel == null) {
				m_panel = gameObject.AddComponent<UIPanel>();
			}
		}
	}

	protected override void ConfigureObject(System.Object o){
		EnsureHasPanel();

		UIControlType control = o as UIControlType;
		ConfigureControl(control);
		control.Start();
	}

	protected virtual void ConfigureControl(AutoSpriteControlBase control){
	}
}
