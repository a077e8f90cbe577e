// Stand-in for the engine's rendering side: cameras, renderers, materials, lights, animations, text meshes,
// colliders and particles. Nothing is drawn; they hold the values set on them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public float farClipPlane { get; set; } = 1000f;
		public Color backgroundColor { get; set; }
		/// <summary>
		/// Fixed at 960 by 640 in this stub; the engine reports the camera's actual pixel size.
		/// </summary>
		public float pixelWidth { get { return 960f; } }
		public float pixelHeight { get { return 640f; } }
		public float aspect { get { return pixelWidth / pixelHeight; } }

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> found = new List<Camera>();
				foreach (GameObject go in PlayerLoop.objects)
					if (go.active)
						foreach (Component c in go.components)
							if (c is Camera cam && cam.enabled) found.Add(cam);
				return found.ToArray();
			}
		}

		/// <summary>
		/// Returns the first enabled camera on an active object, whatever its tag; the engine's
		/// main camera must be tagged MainCamera.
		/// </summary>
		public static Camera main { get { Camera[] all = allCameras; return all.Length > 0 ? all[0] : null; } }

		// Orthographic projection along the camera's z axis, the camera's rotation ignored.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / pixelWidth - 0.5f) * 2 * orthographicSize * aspect, c.y + (p.y / pixelHeight - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * pixelWidth, ((p.y - c.y) / (2 * orthographicSize) + 0.5f) * pixelHeight, p.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), Vector3.forward); }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material() { }
		internal Material(Material source)
		{
			colors = new Dictionary<string, Color>(source.colors);
			mainTexture = source.mainTexture;
			mainTextureScale = source.mainTextureScale;
			mainTextureOffset = source.mainTextureOffset;
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureScale { get; set; } = new Vector2(1, 1);
		public Vector2 mainTextureOffset { get; set; }
		public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out Color c) ? c : Color.white; }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
	}

	public class Renderer : Component
	{
		Material[] m_materials = new Material[0];
		[NonSerialized] bool ownMaterials;

		public bool enabled { get; set; } = true;
		/// <summary>
		/// Built only from the transform's position and lossy scale here; the engine takes renderer
		/// bounds from the mesh.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		public Material[] sharedMaterials { get { return m_materials; } }

		// Like the engine, the first use of material(s) gives this renderer its own copies.
		public Material[] materials
		{
			get
			{
				if (!ownMaterials)
				{
					ownMaterials = true;
					if (m_materials.Length == 0) m_materials = new[] { new Material() };
					else m_materials = Array.ConvertAll(m_materials, m => m == null ? null : new Material(m));
				}
				return m_materials;
			}
			set { m_materials = value; ownMaterials = true; }
		}

		public Material material
		{
			get { return materials[0]; }
			set
			{
				if (materials.Length == 0) m_materials = new Material[1];
				m_materials[0] = value;
			}
		}
	}

	public class MeshRenderer : Renderer { }
	public class MeshFilter : Component { }

	public class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Skybox : Behaviour
	{
		public Material material { get; set; }
	}

	public enum QueueMode { CompleteOthers }

	public class AnimationState
	{
		public float speed { get; set; } = 1f;
		public float normalizedTime { get; set; }
	}

	public class AnimationClip : Object { }

	// Clips have no length here: an animation is over as soon as it starts.
	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// <summary>
		/// Always false here, even right after Play; the engine reports true while a clip is
		/// playing.
		/// </summary>
		public bool isPlaying { get { return false; } }
		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; State(newName); }
		public AnimationClip GetClip(string name) { return clips.TryGetValue(name, out AnimationClip c) ? c : null; }
		public bool Play() { return states.Count > 0; }
		public void Stop() { }
		public AnimationState PlayQueued(string animation, QueueMode queue) { return State(animation); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return State(animation); }
		public IEnumerator GetEnumerator() { return new List<AnimationState>(states.Values).GetEnumerator(); }

		AnimationState State(string name)
		{
			if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState();
			return s;
		}
	}

	public enum TextAnchor { }
	public enum TextAlignment { }

	public class Font : Object { }

	public class TextMesh : Component
	{
		public string text { get; set; }
		public TextAlignment alignment { get; set; }
		public TextAnchor anchor { get; set; }
		public float characterSize { get; set; } = 1f;
		public Font font { get; set; }
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class ParticleEmitter : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class ParticleAnimator : Component
	{
		public Color[] colorAnimation { get; set; } = new Color[5];
	}

	public class ParticleRenderer : Renderer { }
}
