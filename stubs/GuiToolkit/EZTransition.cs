// Stand-in for the sprite/GUI toolkit's transitions and animation settings (EZTransition, EZAnimation,
// AnimParams). Nothing is animated: a transition keeps its subject and the settings of its elements.
using System.Collections.Generic;
using UnityEngine;

public class EZAnimation {
	public enum ANIM_TYPE { Translate, Rotate }
	public enum ANIM_MODE { By }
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
	public string name;
	public GameObject MainSubject;
	public List<AnimParams> elements = new List<AnimParams>();

	public EZTransition(string name) {
		this.name = name;
	}

	public AnimParams AddElement(EZAnimation.ANIM_TYPE type) {
		AnimParams p = new AnimParams();
		p.type = type;
		elements.Add(p);
		return p;
	}

	/// <summary>
	/// Animations are not played here.
	/// </summary>
	public void Start() {
	}
}
