// Stand-in for the engine's application services: Application, PlayerPrefs, Resources, Debug, SystemInfo,
// GUI and the device calls (iPhoneUtils, AndroidJava*), with the members the scripts in src call.
// persistentDataPath is $GAME_DATA_PATH, else ./GameData; PlayerPrefs live in PlayerPrefs.json there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool runInBackground { get; set; }
		// The project's platform plug-ins are the Android ones, so the stand-in runs as that player.
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "GameData");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void LoadLevel(int index) { PlayerLoop.LoadLevel(index); }
		public static void LoadLevel(string name) { PlayerLoop.LoadLevel(name); }
		public static void Quit() { PlayerLoop.QuitRequested = true; }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public enum RuntimePlatform { IPhonePlayer, Android }

	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;
		static string file;

		internal static void Unload() { store = null; }

		static Store Prefs
		{
			get
			{
				string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				if (store == null || path != file)
				{
					file = path;
					store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
				}
				return store;
			}
		}

		/// <summary>
		/// Each SetInt, SetString and DeleteAll writes the whole store to disk at once, unlike
		/// Unity, which keeps changes in memory until PlayerPrefs.Save or quit.
		/// </summary>
		static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(store)); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Prefs.Ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static string GetString(string key) { return Prefs.Strings.TryGetValue(key, out string v) ? v : ""; }
		public static bool HasKey(string key) { return Prefs.Ints.ContainsKey(key) || Prefs.Strings.ContainsKey(key); }

		public static void SetInt(string key, int value)
		{
			Prefs.Strings.Remove(key);
			store.Ints[key] = value;
			Save();
		}

		public static void SetString(string key, string value)
		{
			Prefs.Ints.Remove(key);
			store.Strings[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Prefs.Ints.Clear();
			store.Strings.Clear();
			Save();
		}
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type type)
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			foreach (string f in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
			{
				if (Path.GetFileNameWithoutExtension(f) != Path.GetFileName(full)) continue;
				byte[] bytes = File.ReadAllBytes(f);
				string kind = Path.GetExtension(f).ToLowerInvariant();
				Object asset = kind == ".wav" ? AudioClip.FromWav(bytes) : kind == ".prefab" ? AssetBundle.Build(bytes) : new TextAsset(bytes);
				if (asset == null || !type.IsInstanceOfType(asset)) continue;
				asset.name = Path.GetFileName(full);
				return asset;
			}
			return null;
		}

		/// <summary>
		/// Frees nothing in this stub, unlike Unity, which unloads assets nothing references.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Headless"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
	}

	public static class GUI
	{
		/// <summary>
		/// Draws nothing in this stub, unlike Unity, which draws the texture during OnGUI.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public enum iPhoneMovieControlMode { CancelOnTouch = 2, Hidden = 3 }
	public enum iPhoneMovieScalingMode { Fill = 3 }

	public static class iPhoneUtils
	{
		public static void Vibrate() { }
		/// <summary>
		/// Only logs the path in this stub; Unity plays the movie full screen.
		/// </summary>
		public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode, iPhoneMovieScalingMode scalingMode) { Debug.Log("PlayMovie " + path); }
	}

	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		/// <summary>
		/// No Java object is reached in this stub: GetStatic and Call give the type's default,
		/// where Unity returns the Java field's or method's value.
		/// </summary>
		public T GetStatic<T>(string fieldName) { return default(T); }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public void Call(string methodName, params object[] args) { }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
