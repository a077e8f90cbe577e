// Stand-in for the engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform, with the members the scripts in src call. Objects live in PlayerLoop's world list; the
// messages (Awake, OnEnable, ...) are sent by PlayerLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string m_name = "";

		public virtual string name { get { return m_name; } set { m_name = value; } }

		static bool IsNull(Object o) { return o is null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is null ? destroyed : ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original) { return PlayerLoop.Clone(original, null, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return PlayerLoop.Clone(original, position, rotation); }
		public static void Destroy(Object obj) { PlayerLoop.Destroy(obj, false); }
		public static void DestroyImmediate(Object obj) { PlayerLoop.Destroy(obj, true); }
		public static void DestroyObject(Object obj) { PlayerLoop.Destroy(obj, false); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// The root of any object is marked to be kept, unlike Unity, where DontDestroyOnLoad
			// only works on root objects or components on them.
			if (go is not null) go.transform.root.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in PlayerLoop.objects)
				if (go.active)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The required type is ignored, so AddComponent in this stub adds no required components,
		/// unlike Unity, which adds them along with the component.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}

	public class MissingComponentException : Exception
	{
		public MissingComponentException(string message) : base(message) { }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		bool m_active = true;
		Transform m_transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			m_transform = (Transform)Attach(typeof(Transform));
			PlayerLoop.objects.Add(this);
		}

		public Transform transform { get { return m_transform; } }
		public int layer { get; set; }

		public bool active
		{
			get { return m_active; }
			set
			{
				if (m_active == value) return;
				m_active = value;
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed)
					{
						if (value) PlayerLoop.Wake(mb);
						else PlayerLoop.Disable(mb);
					}
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
		}

		internal Component Attach(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = Attach(type);
			if (c is MonoBehaviour mb && active) PlayerLoop.Wake(mb);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T[] GetComponents<T>() { return Collect<T>(false, true); }
		public T GetComponentInChildren<T>() { T[] all = Collect<T>(true, false); return all.Length > 0 ? all[0] : default(T); }
		public T[] GetComponentsInChildren<T>() { return Collect<T>(true, false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect<T>(true, includeInactive); }

		internal T[] Collect<T>(bool children, bool includeInactive)
		{
			List<T> found = new List<T>();
			Collect(typeof(T), children, includeInactive, found);
			return found.ToArray();
		}

		internal void Collect<T>(Type type, bool children, bool includeInactive, List<T> found)
		{
			if (includeInactive || active)
				foreach (Component c in components)
					if (type.IsInstanceOfType(c) && !c.destroyed) found.Add((T)(object)c);
			if (children)
				foreach (Transform child in transform.children) child.gameObject.Collect(type, true, includeInactive, found);
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject?.transform; } }
		public override string name { get { return m_gameObject?.name; } set { m_gameObject.name = value; } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			m_gameObject.Collect(type, true, includeInactive, found);
			return found.ToArray();
		}
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				if (this is MonoBehaviour mb && mb.awake && gameObject.active && !destroyed)
					PlayerLoop.Send(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awake, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { PlayerLoop.StopCoroutines(this); }
		/// <summary>
		/// The body is empty and cancels nothing, while Unity cancels all pending Invoke calls on
		/// this behaviour.
		/// </summary>
		public void CancelInvoke() { }
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform m_parent;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				m_parent?.children.Remove(this);
				m_parent = value;
				value?.children.Add(this);
				position = pos;
				rotation = rot;
				Vector3 ps = value is null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
		}

		internal Transform root { get { return m_parent is null ? this : m_parent.root; } }

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		Vector3 ToParent(Vector3 p) { return localPosition + localRotation.Rotate(Vector3.Scale(localScale, p)); }
		Vector3 FromParent(Vector3 p)
		{
			Vector3 v = localRotation.Inverse().Rotate(p - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}
		Vector3 TransformPoint(Vector3 p) { p = ToParent(p); return m_parent is null ? p : m_parent.TransformPoint(p); }
		Vector3 InverseTransformPoint(Vector3 p) { return FromParent(m_parent is null ? p : m_parent.InverseTransformPoint(p)); }

		public Vector3 position
		{
			get { return m_parent is null ? localPosition : m_parent.TransformPoint(localPosition); }
			set { localPosition = m_parent is null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_parent is null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = m_parent is null ? value : m_parent.rotation.Inverse() * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return m_parent is null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); } }

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t is null) return null;
			}
			return t;
		}

		internal void SetLocal(Transform parent, Transform from)
		{
			m_parent = parent;
			parent?.children.Add(this);
			localPosition = from.localPosition;
			localRotation = from.localRotation;
			localScale = from.localScale;
		}

		public Transform GetChild(int index) { return children[index]; }
		public Vector3 InverseTransformDirection(Vector3 direction) { return rotation.Inverse().Rotate(direction); }
		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }
		public void Translate(float x, float y, float z) { position = position + rotation.Rotate(new Vector3(x, y, z)); }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
