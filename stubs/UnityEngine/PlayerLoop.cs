// Stand-in for the engine's player loop, clock, coroutines and touch input.
// Entry points for the host program and the tests (not engine API):
//   PlayerLoop.Step()          runs one frame: Start, FixedUpdate, Update, coroutines, LateUpdate, OnGUI,
//                              end-of-frame coroutines; Time advances by FrameTime * Time.timeScale.
//   PlayerLoop.Reset()         empty world (all objects gone, DontDestroyOnLoad ones too), time 0, no touches,
//                              hooks cleared; PlayerPrefs are read again from their file on next use.
//   PlayerLoop.LevelLoader     hook that Application.LoadLevel calls (with the int or string level) at the
//                              end of the current or next Step, after destroying the objects not kept by
//                              DontDestroyOnLoad.
//   PlayerLoop.QuitRequested   set by Application.Quit.
//   PlayerLoop.Touches         what Input.touches answers.
//   PlayerLoop.Acceleration    what Input.acceleration answers (a shake of the device).
//   PlayerLoop.Errors          exceptions thrown by messages and coroutines (logged, not rethrown).
// As in the engine, Destroy during a Step takes effect after LateUpdate (outside a Step at once), and an
// object added during a frame gets its Start in the next one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		public const float FrameTime = 1f / 30f;
		public static Action<object> LevelLoader;
		public static bool QuitRequested;
		public static Touch[] Touches = new Touch[0];
		public static Vector3 Acceleration;
		public static readonly List<Exception> Errors = new List<Exception>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<AudioSource> playing = new List<AudioSource>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		internal static int frame, tick;
		static double clock, realClock;
		static bool inStep;
		static object pendingLevel;

		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear(); coroutines.Clear(); playing.Clear(); doomed.Clear(); Errors.Clear();
			frame = 0; inStep = false; pendingLevel = null; LevelLoader = null; QuitRequested = false;
			Touches = new Touch[0];
			Acceleration = Vector3.zero;
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0f;
			clock = realClock = 0;
			Time.timeScale = 1f;
			Random.rng = new System.Random(1);
			PlayerPrefs.Unload();
		}

		public static void Step()
		{
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time = (float)(clock += Time.deltaTime);
			// realtimeSinceStartup advances by a fixed FrameTime per Step, unaffected by
			// timeScale, in this stub; the engine reads it from the wall clock.
			Time.realtimeSinceStartup = (float)(realClock += FrameTime);
			inStep = true;
			try
			{
				List<MonoBehaviour> live = new List<MonoBehaviour>();
				foreach (GameObject go in objects.ToArray())
					if (go.active)
						foreach (Component c in go.components.ToArray())
							if (c is MonoBehaviour mb) live.Add(mb);
				foreach (MonoBehaviour mb in live)
					if (Live(mb) && !mb.started) { mb.started = true; Send(mb, "Start"); }
				// FixedUpdate runs exactly once per Step here, whatever Time.timeScale is; the
				// engine runs it zero or more times a frame by fixed timestep, and not at all at
				// timeScale 0.
				foreach (string message in new[] { "FixedUpdate", "Update" })
					foreach (MonoBehaviour mb in live) if (Live(mb) && mb.started) Send(mb, message);
				ResumeCoroutines(false);
				foreach (MonoBehaviour mb in live) if (Live(mb) && mb.started) Send(mb, "LateUpdate");
				FlushDestroyed();
				// OnGUI is sent once per Step here; the engine may call it several times a frame,
				// once per GUI event.
				foreach (MonoBehaviour mb in live) if (Live(mb) && mb.started) Send(mb, "OnGUI");
				ResumeCoroutines(true);
				FlushDestroyed();
				foreach (AudioSource a in playing.ToArray()) a.Advance(FrameTime);
			}
			finally { inStep = false; }
			if (pendingLevel != null)
			{
				object level = pendingLevel;
				pendingLevel = null;
				foreach (GameObject go in objects.ToArray())
					if (go.transform.parent is null && !go.keep) Destroy(go, true);
				if (LevelLoader != null) LevelLoader(level);
				else Debug.LogWarning("LoadLevel " + level + ": no LevelLoader set");
			}
		}

		static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.awake && mb.enabled && mb.gameObject.active; }

		internal static void LoadLevel(object level) { pendingLevel = level; }

		internal static void Send(MonoBehaviour mb, string name)
		{
			Type type = mb.GetType();
			if (!messages.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[(type, name)] = m;
			}
			if (m == null) return;
			try { m.Invoke(mb, null); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		internal static void Report(Exception e)
		{
			Errors.Add(e);
			Debug.LogError(e);
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.awake) { mb.awake = true; Send(mb, "Awake"); }
			if (mb.enabled && mb.gameObject.active && !mb.destroyed) Send(mb, "OnEnable");
		}

		internal static void Disable(MonoBehaviour mb)
		{
			if (mb.awake && mb.enabled) Send(mb, "OnDisable");
			StopCoroutines(mb);
		}

		internal static void Destroy(Object obj, bool now)
		{
			if (obj is null || obj.destroyed) return;
			if (inStep && !now) { doomed.Add(obj); return; }
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject, true);
				foreach (Component c in go.components.ToArray()) DestroyComponent(c);
				go.transform.parent = null;
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				// Destroying a Transform is silently ignored here; the engine refuses it and logs
				// an error.
				if (c is Transform) return;
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			}
			obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb && mb.awake)
			{
				if (mb.gameObject.active) Disable(mb);
				Send(mb, "OnDestroy");
				StopCoroutines(mb);
			}
			if (c is AudioSource a) playing.Remove(a);
			c.destroyed = true;
		}

		static void FlushDestroyed()
		{
			while (doomed.Count > 0)
			{
				Object o = doomed[0];
				doomed.RemoveAt(0);
				Destroy(o, true);
			}
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject from = original as GameObject ?? (original as Component)?.gameObject;
			if (from is null)
			{
				Object copy = original.ShallowCopy();
				copy.destroyed = false;
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(from, null, map);
			root.name = from.name + "(Clone)";
			root.transform.position = position ?? from.transform.position;
			root.transform.rotation = position.HasValue ? rotation : from.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Value is MonoBehaviour mb && mb.gameObject.active) Wake(mb);
			return map[original];
		}

		static GameObject CloneTree(GameObject from, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(from.name);
			map[from] = go;
			map[from.transform] = go.transform;
			go.active = from.active;
			go.layer = from.layer;
			go.transform.SetLocal(parent, from.transform);
			foreach (Component c in from.components)
				if (!(c is Transform)) map[c] = go.Attach(c.GetType());
			foreach (Transform child in from.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		// Copies what the engine would: public fields of the project's classes (all fields of the engine's
		// own components), but not [NonSerialized], readonly or delegate fields; references to objects of
		// the cloned hierarchy point to their clones, arrays and lists are copied.
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!f.IsPublic && t.Namespace != "UnityEngine") continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object c) ? c : o;
			if (value is Array a)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			if (owner.destroyed || !owner.gameObject.active)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive");
				co.done = true;
				return co;
			}
			coroutines.Add(co);
			co.Advance();
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (ReferenceEquals(co.owner, owner)) { co.stopped = true; coroutines.Remove(co); }
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			tick++;
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.stopped && !co.done && (co.wait is WaitForEndOfFrame) == endOfFrame && co.Ready()) co.Advance();
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public sealed class WaitForEndOfFrame { }

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal bool done, stopped;
		int yieldFrame, yieldTick;
		float resumeAt;
		readonly List<Coroutine> waiters = new List<Coroutine>();

		internal bool Ready()
		{
			if (wait is WaitForEndOfFrame) return yieldTick < PlayerLoop.tick;
			if (wait is WaitForSeconds) return Time.time >= resumeAt;
			if (wait is Coroutine c) return c.done && PlayerLoop.frame > yieldFrame;
			if (wait is WWW w) return w.isDone;
			if (wait is AsyncOperation a) return a.isDone;
			return PlayerLoop.frame > yieldFrame;
		}

		internal void Advance()
		{
			object y;
			try
			{
				if (!routine.MoveNext()) { Finish(); return; }
				y = routine.Current;
			}
			catch (Exception e) { PlayerLoop.Report(e); Finish(); return; }
			if (stopped) return;
			yieldFrame = PlayerLoop.frame;
			yieldTick = PlayerLoop.tick;
			if (y is IEnumerator inner) y = owner.StartCoroutine(inner);
			if (y is WaitForSeconds s) resumeAt = Time.time + s.seconds;
			if (y is Coroutine child && !child.done) child.waiters.Add(this);
			wait = y;
		}

		void Finish()
		{
			done = true;
			PlayerLoop.coroutines.Remove(this);
			foreach (Coroutine w in waiters)
				if (!w.stopped && ReferenceEquals(w.wait, this)) w.Advance();
		}
	}

	public class AsyncOperation
	{
		/// <summary>
		/// isDone starts true here, so a yielded AsyncOperation holds a coroutine for no time; in
		/// the engine it stays false until the operation finishes.
		/// </summary>
		public bool isDone { get; internal set; } = true;
	}

	public enum TouchPhase { Began, Moved, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position, deltaPosition;
		public float deltaTime;
	}

	public enum KeyCode { F = 102, K = 107 }

	public static class Input
	{
		public static Touch[] touches { get { return PlayerLoop.Touches; } }
		public static int touchCount { get { return PlayerLoop.Touches.Length; } }
		public static Touch GetTouch(int index) { return PlayerLoop.Touches[index]; }
		public static Vector3 acceleration { get { return PlayerLoop.Acceleration; } }
		/// <summary>
		/// Always false in this stub, whatever the key; the engine reports the key's release from
		/// the keyboard.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return false; }
	}
}
