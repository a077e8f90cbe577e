// Stand-in for the sprite/GUI toolkit's panels and managers (UIPanel, UIPanelManager, UIManager).
// Nothing is drawn and transitions are not played: bringing a panel in makes it the manager's
// current panel at once.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour {
	/// <summary>
	/// The number BringIn(int) knows the panel by.
	/// </summary>
	public int index;
}

/// <summary>
/// Manages the UIPanels on its children. The breadcrumbs are the panels brought in, oldest first:
/// bringing in a panel that is already among them goes back to it and drops those after it.
/// </summary>
public class UIPanelManager : MonoBehaviour {
	public enum MENU_DIRECTION { Forwards }

	public static class PanelType {
		public const int BOTTOM = 0;
	}

	protected List<UIPanel> breadcrumbs = new List<UIPanel>();
	List<UIPanel> m_panels = new List<UIPanel>();

	public UIPanel CurrentPanel { get; private set; }

	protected void Start() {
		ScanChildren();
	}

	public void ScanChildren() {
		m_panels.Clear();
		foreach (Transform child in transform) {
			UIPanel panel = child.GetComponent<UIPanel>();
			if (panel != null) {
				m_panels.Add(panel);
			}
		}
		m_panels.Sort((a, b) => a.index.CompareTo(b.index));
	}

	public void BringIn(int panelIndex) {
		BringInImmediate(panelIndex);
	}

	public void BringInImmediate(int panelIndex) {
		UIPanel panel = m_panels.Find(p => p.index == panelIndex);
		int crumb = breadcrumbs.IndexOf(panel);
		if (crumb >= 0) {
			breadcrumbs.RemoveRange(crumb + 1, breadcrumbs.Count - crumb - 1);
		} else {
			breadcrumbs.Add(panel);
		}
		CurrentPanel = panel;
	}

	/// <summary>
	/// Brings in the panel after the current one. Returns whether another panel is left after it.
	/// </summary>
	public bool MoveForward() {
		int next = m_panels.IndexOf(CurrentPanel) + 1;
		if (next >= m_panels.Count) {
			return false;
		}
		BringInImmediate(m_panels[next].index);
		return next + 1 < m_panels.Count;
	}

	public void DismissImmediate() {
		CurrentPanel = null;
	}

	public void DismissImmediate(MENU_DIRECTION dir) {
		DismissImmediate();
	}

	/// <summary>
	/// Nothing to release here.
	/// </summary>
	protected void OnDestroy() {
	}
}

public class UIManager : MonoBehaviour {
	public static UIManager instance;

	public Camera rayCamera;
	public float dragThreshold;

	void Awake() {
		instance = this;
	}
}
