// Stand-in for the engine's downloads and media: WWW (a real GET for http and file: addresses), AssetBundle,
// TextAsset, AudioClip/AudioSource (playing on the frame clock) and textures, with the members src calls.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.Json;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task task;
		byte[] m_bytes;
		string m_error;

		public WWW(string url)
		{
			this.url = url;
			task = Task.Run(Fetch);
		}

		async Task Fetch()
		{
			try
			{
				if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
				{
					m_bytes = File.ReadAllBytes(new Uri(url).LocalPath);
					return;
				}
				using (HttpResponseMessage response = await client.GetAsync(url))
				{
					m_bytes = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode) m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e) { m_error = e.Message; }
		}

		public string url { get; private set; }
		public bool isDone { get { return task.IsCompleted; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? m_error : null; } }
		public byte[] bytes { get { return isDone ? m_bytes ?? new byte[0] : null; } }
		public string text { get { return bytes == null ? null : new StreamReader(new MemoryStream(bytes)).ReadToEnd(); } }

		public Texture2D texture
		{
			get
			{
				// Data that is no image gives the engine's 8x8 placeholder.
				Texture2D t = new Texture2D(8, 8);
				if (bytes != null) t.LoadImage(bytes);
				return t;
			}
		}

		public AssetBundle assetBundle { get { return bytes == null ? null : new AssetBundle { data = bytes }; } }
		// Asked before the download is done, the clip is not ready to play until then.
		public AudioClip GetAudioClip(bool threeD) { return bytes == null ? new AudioClip { source = this } : AudioClip.FromWav(bytes) ?? new AudioClip(); }
		public void Dispose() { }
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		public AssetBundle assetBundle { get; internal set; }
	}

	// A bundle here is JSON naming its main asset, a GameObject, and the components on it with their
	// public field values, and its children in the same form: {"name": "...", "components":
	// {"TypeName": {"field": value, ...}, ...}, "children": [...]}. Data that is no such JSON holds no
	// main asset. Resources.Load reads a .prefab file in this form too.
	public class AssetBundle : Object
	{
		internal byte[] data;
		GameObject m_main;

		public Object mainAsset
		{
			get
			{
				if (m_main == null) m_main = Build(data);
				return m_main;
			}
		}

		public Object[] LoadAll() { return mainAsset == null ? new Object[0] : new Object[] { mainAsset }; }

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects && m_main != null) DestroyImmediate(m_main);
		}

		public static AssetBundleCreateRequest CreateFromMemory(byte[] binary) { return new AssetBundleCreateRequest { assetBundle = new AssetBundle { data = binary } }; }

		internal static GameObject Build(byte[] data)
		{
			JsonElement root;
			try { root = JsonDocument.Parse(data).RootElement; }
			catch (JsonException) { return null; }
			return Build(root);
		}

		static GameObject Build(JsonElement root)
		{
			GameObject go = new GameObject(root.GetProperty("name").GetString());
			foreach (JsonProperty component in root.GetProperty("components").EnumerateObject())
			{
				Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(component.Name)).First(t => t != null);
				Component c = go.AddComponent(type);
				foreach (JsonProperty field in component.Value.EnumerateObject())
				{
					FieldInfo f = type.GetField(field.Name);
					f.SetValue(c, f.FieldType.IsEnum ? Enum.ToObject(f.FieldType, field.Value.GetInt32())
						: Convert.ChangeType(field.Value.ToString(), f.FieldType, CultureInfo.InvariantCulture));
				}
			}
			if (root.TryGetProperty("children", out JsonElement children))
				foreach (JsonElement child in children.EnumerateArray()) Build(child).transform.parent = go.transform;
			return go;
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		internal TextAsset(byte[] data) { this.data = data; }
		public string text { get { return new StreamReader(new MemoryStream(data)).ReadToEnd(); } }
	}

	public class AudioClip : Object
	{
		internal int frequency = 44100;
		public int samples { get; internal set; }
		public float length { get { return frequency == 0 ? 0f : (float)samples / frequency; } }
		internal WWW source;

		public bool isReadyToPlay
		{
			get
			{
				AudioClip sound = source != null && source.isDone ? FromWav(source.bytes) : null;
				if (sound != null) { frequency = sound.frequency; samples = sound.samples; }
				if (source != null && source.isDone) source = null;
				return source == null;
			}
		}

		// A PCM wave file: sample rate and sample count from its header; null for other formats.
		internal static AudioClip FromWav(byte[] b)
		{
			if (b.Length < 44 || b[0] != 'R' || b[1] != 'I' || b[2] != 'F' || b[3] != 'F') return null;
			int channels = BitConverter.ToInt16(b, 22), rate = BitConverter.ToInt32(b, 24), bits = BitConverter.ToInt16(b, 34);
			for (int i = 12; i + 8 <= b.Length; i += 8 + BitConverter.ToInt32(b, i + 4))
				if (b[i] == 'd' && b[i + 1] == 'a' && b[i + 2] == 't' && b[i + 3] == 'a')
					return new AudioClip { frequency = rate, samples = BitConverter.ToInt32(b, i + 4) / Math.Max(1, channels * bits / 8) };
			return null;
		}
	}

	public class AudioSource : Behaviour
	{
		[NonSerialized] float m_time;
		[NonSerialized] bool m_paused;
		public float time { get { return m_time; } }
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public bool isPlaying { get { return PlayerLoop.playing.Contains(this); } }
		public int timeSamples { get { return clip == null ? 0 : (int)(m_time * clip.frequency); } }

		// Play after Pause resumes where the clip was paused.
		public void Play()
		{
			if (!m_paused) m_time = 0f;
			m_paused = false;
			if (clip != null && !isPlaying) PlayerLoop.playing.Add(this);
		}

		public void Pause() { m_paused = isPlaying; PlayerLoop.playing.Remove(this); }
		public void Stop() { PlayerLoop.playing.Remove(this); m_time = 0f; m_paused = false; }
		public void PlayOneShot(AudioClip clip) { }

		internal void Advance(float seconds)
		{
			m_time += seconds;
			if (clip != null && m_time < clip.length) return;
			if (loop && clip != null && clip.length > 0) m_time %= clip.length;
			else Stop();
		}
	}

	public class AudioListener : Behaviour { }

	public enum TextureFormat { ARGB32 = 5 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height) { Resize(width, height); }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { Resize(width, height); }

		void Resize(int w, int h)
		{
			width = w;
			height = h;
			pixels = new Color[w * h];
		}

		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
		public void Apply() { }

		// Takes the size from a PNG header; the pixels are not decoded.
		public bool LoadImage(byte[] data)
		{
			if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			Resize(data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19], data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23]);
			return true;
		}
	}
}
