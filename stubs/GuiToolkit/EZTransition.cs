// Stand-in for the sprite/GUI toolkit's transitions and animation settings (EZTransition, EZAnimation,
// AnimParams). Nothing is animated: a transition keeps its subject and hands out the settings of its
// elements.
using UnityEngine;

public class EZAnimation {
	public enum ANIM_TYPE { Translate, Rotate }
	public enum ANIM_MODE { FromTo }
	public enum EASING_TYPE { BounceInOut }
}

public class AnimParams {
	public EZAnimation.ANIM_TYPE type;
	public EZAnimation.ANIM_MODE mode;
	public EZAnimation.EASING_TYPE easing;
	public Vector3 vec;
	public Vector3 vec2;
	public float duration;
}

public class EZTransition {
	public GameObject MainSubject;

	public EZTransition(string name) {
	}

	public AnimParams AddElement(EZAnimation.ANIM_TYPE type) {
		return new AnimParams { type = type };
	}

	/// <summary>
	/// Animations are not played here.
	/// </summary>
	public void Start() {
	}
}
