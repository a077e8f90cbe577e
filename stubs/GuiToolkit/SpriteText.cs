// Stand-in for the sprite/GUI toolkit's text label (SpriteText). Nothing is drawn: the label keeps its
// text, colour, layout settings, hidden flag and clipping.
using UnityEngine;

public class SpriteText : MonoBehaviour {
	public enum Anchor_Pos { }
	public enum Alignment_Type { }

	public float characterSize = 1f;
	public float characterSpacing = 1f;
	public float lineSpacing = 1.1f;
	public float maxWidth;
	public Anchor_Pos anchor;
	public Alignment_Type alignment;
	public Color color = Color.white;
	public string text = "";
	protected bool m_hidden;

	public virtual void Start() {
	}

	public virtual string Text {
		get { return text; }
		set { text = value; }
	}

	public Color Color {
		get { return color; }
		set { color = value; }
	}

	public void SetColor(Color c) {
		color = c;
	}

	public virtual void Hide(bool tf) {
		m_hidden = tf;
	}

	public virtual void SetCharacterSize(float size) {
		characterSize = size;
	}

	public void SetLineSpacing(float spacing) {
		lineSpacing = spacing;
	}

	public Anchor_Pos Anchor {
		get { return anchor; }
	}

	public void SetAnchor(Anchor_Pos a) {
		anchor = a;
	}

	public void SetAlignment(Alignment_Type a) {
		alignment = a;
	}

	/// <summary>
	/// The text's box measured from its position, one character size per character and per line.
	/// </summary>
	public Vector3 UnclippedTopLeft {
		get { return transform.position; }
	}

	public Vector3 UnclippedBottomRight {
		get {
			string[] lines = (text ?? "").Split('\n');
			int longest = 0;
			foreach (string line in lines) {
				longest = Mathf.Max(longest, line.Length);
			}
			return transform.position + new Vector3(longest * characterSize * characterSpacing, -lines.Length * characterSize * lineSpacing, 0);
		}
	}

	public Rect3D ClippingRect { get; set; }

	public void Unclip() {
		ClippingRect = new Rect3D();
	}

	/// <summary>
	/// Releases the label's mesh; there is none here.
	/// </summary>
	public void Delete() {
	}
}
