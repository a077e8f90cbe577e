/*
 * A list button that passes its clipping on to child sprites, controls, labels and other
 * clippables, so content inside it is clipped along with it. The Add methods gather children by
 * appending without duplicates, while the property setters replace a whole group. Setting
 * ClippingRect or calling Unclip acts on the base first, then on each group that is not null.
 * Reset unclips if the button is clipped, then drops all four groups.
 */
using UnityEngine;
using System.Collections.Generic;

public class ContainerClippingUIListButton : UIListButton {
	public SpriteRoot[]				m_childSprites = null;
	public AutoSpriteControlBase[]	m_childControls = null;
	public SpriteText[]				m_childLabels = null;
	public Clippable[]				m_childClippables = null;

	/// <summary>
	/// Unclip must run before the arrays are cleared, so the current children lose their clipping;
	/// children added later are not affected.
	/// </summary>
	public void Reset() {
		if (Clipped) {
			Unclip();
		}

		m_childSprites = null;
		m_childControls = null;
		m_childLabels = null;
		m_childClippables = null;
	}

	public void Reclip() {
		if (Clipped) {
			// Assigning the current rectangle to itself runs the setter again, which pushes it
			// onto children added since the last clip.
			ClippingRect = ClippingRect;
		} else {
			Unclip();
		}
	}

	public void AddClippables(params Clippable[] list) {
		if (m_childClippables == null) {
			// The first call keeps the passed array itself. Later calls copy into a list and add
			// only items not already present, e.g. [a,b] plus (b,c) gives [a,b,c].
			m_childClippables = list;
		} else {
			List<Clippable> cList = new List<Clippable>(m_childClippables);
			foreach (Clippable c in list) {
				if (cList.IndexOf(c) == -1) {
					cList.Add(c);
				}
			}
			m_childClippables = cList.ToArray();
		}
	}

	public Clippable[] ChildClippables {
		get {
			return m_childClippables;
		}

		set {
			m_childClippables = value;
		}
	}

	public void AddSpriteRoot(params SpriteRoot[] list) {
		if (m_childSprites == null) {
			m_childSprites = list;
		} else {
			List<SpriteRoot> cList = new List<SpriteRoot>(m_childSprites);
			foreach (SpriteRoot c in list) {
				if (cList.IndexOf(c) == -1) {
					cList.Add(c);
				}
			}
			m_childSprites = cList.ToArray();
		}
	}

	public SpriteRoot[] ChildSprites {
		get {
			return m_childSprites;
		}

		set {
			m_childSprites = value;
		}
	}

	public void AddAutoSpriteControlBase(params AutoSpriteControlBase[] list) {
		if (m_childControls == null) {
			m_childControls = list;
		} else {
			List<AutoSpriteControlBase> cList = new List<AutoSpriteControlBase>(m_childControls);
			foreach (AutoSpriteControlBase c in list) {
				if (cList.IndexOf(c) == -1) {
					cList.Add(c);
				}
			}
			m_childControls = cList.ToArray();
		}
	}

	public AutoSpriteControlBase[] ChildControls {
		get {
			return m_childControls;
		}

		set {
			m_childControls = value;
			// Unlike the other setters, this one calls Start on each new control; a null array
			// skips that.
			if (m_childControls != null) {
				foreach (var control in m_childControls) {
					control.Start();
				}
			}
		}
	}

	public void AddSpriteText(params SpriteText[] list) {
		if (m_childLabels == null) {
			m_childLabels = list;
		} else {
			List<SpriteText> cList = new List<SpriteText>(m_childLabels);
			foreach (SpriteText c in list) {
				if (cList.IndexOf(c) == -1) {
					cList.Add(c);
				}
			}
			m_childLabels = cList.ToArray();
		}
	}

	public SpriteText[] ChildLabels {
		get {
			return m_childLabels;
		}

		set {
			m_childLabels = value;
		}
	}

	public override Rect3D ClippingRect {
		get{
			return base.ClippingRect;
		}

		set {
			base.ClippingRect = value;
			if (m_childSprites != null) {
				foreach (var c in m_childSprites) {
					c.ClippingRect = value;
				}
			}

			if (m_childControls != null) {
				foreach (var c in m_childControls) {
					c.ClippingRect = value;
				}
			}

			if (m_childLabels != null) {
				foreach (var c in m_childLabels) {
					c.ClippingRect = value;
				}
			}

			if (m_childClippables != null) {
				foreach (var c in m_childClippables) {
					c.ClippingRect = value;
				}
			}
		}
	}

	public override void Unclip() {
		base.Unclip();
		if (m_childSprites != null) {
			foreach (var c in m_childSprites) {
				c.Unclip();
			}
		}

		if (m_childControls != null) {
			foreach (var c in m_childControls) {
				c.Unclip();
			}
		}

		if (m_childLabels != null) {
			foreach (var c in m_childLabels) {
				c.Unclip();
			}
		}

		if (m_childClippables != null) {
			foreach (var c in m_childClippables) {
				c.Unclip();
			}
		}
	}
}
