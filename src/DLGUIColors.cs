using UnityEngine;

/// <summary>
/// Colours of the DL menus, e.g. the text of a selected tab.
/// </summary>
public class DLGUIColors {
	public static Color GUI_BLUE = new Color(0.2f, 0.6f, 1.0f, 1.0f);
}
