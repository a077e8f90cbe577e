// Stand-in for the sprite/GUI toolkit's controls (IUIObject, POINTER_INFO, the delegates,
// AutoSpriteControlBase, UIButton, UIRadioBtn, UIStateToggleBtn, UITextField, UIProgressBar, UISlider,
// UIListItem, UIListButton). Nothing is drawn. Input comes through OnInput(POINTER_INFO): the input
// delegate gets every event, and a TAP presses the control (a button calls its value-changed delegate,
// a radio button turns on, a state toggle moves to its next state, a text field takes the focus).
using UnityEngine;

public interface IUIObject {
	GameObject gameObject { get; }
	IUIObject Container { get; }
}

public interface IUIListObject : IUIObject {
}

public struct POINTER_INFO {
	public enum INPUT_EVENT { PRESS, RELEASE, RELEASE_OFF, TAP, DRAG }

	public INPUT_EVENT evt;
	public Ray ray;
	public Vector3 devicePos;
}

public delegate void EZValueChangedDelegate(IUIObject obj);
public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public class AutoSpriteControlBase : AutoSpriteBase, IUIObject {
	public bool controlIsEnabled = true;
	protected EZValueChangedDelegate m_changeDelegate;
	EZInputDelegate m_inputDelegate;
	public string text = "";
	IUIObject m_container;

	/// <summary>
	/// The label is the control's SpriteText child, when it has one.
	/// </summary>
	public SpriteText spriteText {
		get { return GetComponentInChildren<SpriteText>(); }
	}

	public virtual string Text {
		get { return text; }
		set {
			text = value;
			SpriteText label = spriteText;
			if (label != null) {
				label.Text = value;
			}
		}
	}

	/// <summary>
	/// The nearest object above this one that is itself a control.
	/// </summary>
	public IUIObject Container {
		get {
			for (Transform t = transform.parent; m_container == null && t != null; t = t.parent) {
				m_container = t.GetComponent(typeof(IUIObject)) as IUIObject;
			}
			return m_container;
		}
	}

	public void SetValueChangedDelegate(EZValueChangedDelegate del) {
		m_changeDelegate = del;
	}

	public void AddValueChangedDelegate(EZValueChangedDelegate del) {
		m_changeDelegate += del;
	}

	public void RemoveValueChangedDelegate(EZValueChangedDelegate del) {
		m_changeDelegate -= del;
	}

	public void SetInputDelegate(EZInputDelegate del) {
		m_inputDelegate = del;
	}

	public void AddInputDelegate(EZInputDelegate del) {
		m_inputDelegate += del;
	}

	public void RemoveInputDelegate(EZInputDelegate del) {
		m_inputDelegate -= del;
	}

	/// <summary>
	/// A disabled or hidden control takes no input.
	/// </summary>
	public virtual void OnInput(POINTER_INFO ptr) {
		if (!controlIsEnabled || IsHidden()) {
			return;
		}
		if (m_inputDelegate != null) {
			m_inputDelegate(ref ptr);
		}
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			Pressed();
		}
	}

	protected virtual void Pressed() {
		ValueChanged();
	}

	protected void ValueChanged() {
		if (m_changeDelegate != null) {
			m_changeDelegate(this);
		}
	}
}

public class UIButton : AutoSpriteControlBase {
}

public class UIListItem : UIButton, IUIListObject {
}

public class UIListButton : UIListItem {
}

/// <summary>
/// Turning a radio button on turns off the others of its group, those under the same parent. Each one
/// whose value changes calls its delegate.
/// </summary>
public class UIRadioBtn : AutoSpriteControlBase {
	bool m_value;

	public bool Value {
		get { return m_value; }
		set {
			if (m_value == value) {
				return;
			}
			m_value = value;
			if (value && transform.parent != null) {
				foreach (Transform sibling in transform.parent) {
					UIRadioBtn other = sibling.GetComponent<UIRadioBtn>();
					if (other != null && other != this) {
						other.Value = false;
					}
				}
			}
			ValueChanged();
		}
	}

	protected override void Pressed() {
		Value = true;
	}
}

/// <summary>
/// States holds each state's label; a press moves to the next state, wrapping round.
/// </summary>
public class UIStateToggleBtn : AutoSpriteControlBase {
	public string[] States = new string[2];

	public int StateNum { get; private set; }

	/// <summary>
	/// Shows the state without calling the value-changed delegate.
	/// </summary>
	public void SetState(int n) {
		StateNum = n;
		if (States[n] != null) {
			Text = States[n];
		}
	}

	public void SetToggleState(int n) {
		SetState(n);
		ValueChanged();
	}

	public void SetStateLabel(int n, string label) {
		States[n] = label;
		if (n == StateNum) {
			Text = label;
		}
	}

	protected override void Pressed() {
		SetToggleState((StateNum + 1) % States.Length);
	}
}

public class UITextField : AutoSpriteControlBase {
	public delegate void FocusDelegate(UITextField field);

	FocusDelegate m_focusDelegate;

	public void SetFocusDelegate(FocusDelegate del) {
		m_focusDelegate = del;
	}

	protected override void Pressed() {
		if (m_focusDelegate != null) {
			m_focusDelegate(this);
		}
	}
}

public class UIProgressBar : AutoSpriteControlBase {
	public float Value { get; set; }
}

public class UISlider : AutoSpriteControlBase {
	public float Value { get; set; }

	public bool Started { get; private set; }

	public override void Start() {
		Started = true;
	}
}
