// Stand-in for the sprite/GUI toolkit's sprites (SpriteRoot, SpriteBase, AutoSpriteBase, PackedSprite)
// and its clipping rectangle. Nothing is drawn: a sprite keeps its colour, size, hidden flag, clipping
// and animation state. An animation has no frames here, so it ends at the sprite's next Update.
using UnityEngine;

public struct Rect3D {
}

public class SpriteRoot : MonoBehaviour {
	public float width;
	public float height;
	public Color color = Color.white;
	protected bool m_hidden;
	Rect3D m_clippingRect;
	bool m_clipped;

	protected virtual void Awake() {
	}

	protected virtual void Init() {
	}

	public virtual void Start() {
	}

	public virtual void Hide(bool tf) {
		m_hidden = tf;
	}

	public bool IsHidden() {
		return m_hidden;
	}

	public virtual void SetColor(Color c) {
		color = c;
	}

	public virtual void SetSize(float w, float h) {
		width = w;
		height = h;
	}

	public bool Clipped {
		get { return m_clipped; }
	}

	public virtual Rect3D ClippingRect {
		get { return m_clippingRect; }
		set {
			m_clippingRect = value;
			m_clipped = true;
		}
	}

	public virtual void Unclip() {
		m_clipped = false;
	}

	/// <summary>
	/// Releases the sprite's mesh; there is none here.
	/// </summary>
	public void Delete() {
	}
}

public class SpriteBase : SpriteRoot {
	public delegate void AnimCompleteDelegate(SpriteBase sprite);

	AnimCompleteDelegate m_animCompleteDelegate;
	bool m_animating;
	int m_curFrame;

	public int CurAnimIndex { get; private set; }

	public void SetAnimCompleteDelegate(AnimCompleteDelegate del) {
		m_animCompleteDelegate = del;
	}

	public void PlayAnim(int index) {
		PlayAnim(index, 0);
	}

	public void PlayAnim(int index, int frame) {
		CurAnimIndex = index;
		m_curFrame = frame;
		m_animating = true;
	}

	/// <summary>
	/// Plays the animation unless it is the one already playing.
	/// </summary>
	public void DoAnim(int index) {
		if (!m_animating || CurAnimIndex != index) {
			PlayAnim(index);
		}
	}

	public void PauseAnim() {
		m_animating = false;
	}

	public void StopAnim() {
		m_animating = false;
		m_curFrame = 0;
	}

	public bool IsAnimating() {
		return m_animating;
	}

	public void SetCurFrame(int frame) {
		m_curFrame = frame;
	}

	protected virtual void Update() {
		if (m_animating) {
			m_animating = false;
			if (m_animCompleteDelegate != null) {
				m_animCompleteDelegate(this);
			}
		}
	}
}

public class AutoSpriteBase : SpriteBase {
}

public class PackedSprite : AutoSpriteBase {
}
