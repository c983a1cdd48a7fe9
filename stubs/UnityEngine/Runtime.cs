// Stand-in for Unity's runtime services: Time, Debug, Application, Screen, SystemInfo, PlayerPrefs
// (kept in one file under persistentDataPath), Resources (files under Resources/), WWW, scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		/// <summary>
		/// This advances only when the frame loop calls Advance, so it is the sum of frame steps;
		/// Unity's value is wall-clock time since startup and changes even within a frame.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		/// <summary>
		/// No smoothing is done here; Unity averages recent frame deltas.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
		internal static float levelLoadTime;
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt; unscaledTime += dt;
			deltaTime = dt * timeScale; time += deltaTime;
		}
		internal static void Reset() { time = 0f; unscaledTime = 0f; deltaTime = 0f; timeScale = 1f; levelLoadTime = 0f; }
	}

	public static class Debug
	{
		/// <summary>Every log line also goes here, for the host and the tests.</summary>
		public static event Action<string> Logged;
		static void Write(string line) { Console.WriteLine(line); if (Logged != null) Logged(line); }
		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogException(Exception e) { Write("Exception: " + e); }
		/// <summary>
		/// Draws nothing, whereas Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; }
		public static string version { get; set; } = "1.0";
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		/// <summary>Setting PERSISTENT_DATA_PATH; default the folder "persistent" in the working directory.</summary>
		public static string persistentDataPath
		{
			get { return Path.GetFullPath(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? "persistent"); }
		}
		/// <summary>
		/// Always Android, whatever machine runs this, unlike Unity, which reports the real
		/// platform.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static string loadedLevelName { get { return Engine.LoadedScene; } }
		/// <summary>Set by Quit; the host stops when it sees it.</summary>
		public static bool quitRequested { get; private set; }
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoad(name); }
		/// <summary>
		/// Only logs the URL; Unity opens it in the system browser or handler.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("[OpenURL] " + url); }
		public static void Quit()
		{
			Debug.Log("[Application.Quit]");
			Engine.Broadcast("OnApplicationQuit");
			PlayerPrefs.Save();
			quitRequested = true;
		}
	}

	public enum SleepTimeout { NeverSleep = -1, SystemSetting = -2 }

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		/// <summary>
		/// A fixed value here; Unity reports the device screen's real DPI.
		/// </summary>
		public static float dpi { get { return 320f; } }
		public static int sleepTimeout { get; set; }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Stand-in device"; } }
		public static string operatingSystem { get { return "Android OS (stand-in)"; } }
		public static string deviceUniqueIdentifier { get { return "standin-device"; } }
	}

	public static class Handheld
	{
		/// <summary>
		/// Does nothing, unlike Unity, which vibrates the device.
		/// </summary>
		public static void Vibrate() { }
	}

	/// <summary>Saved preferences, kept in one JSON file under Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
				return values;
			}
		}
		internal static void Reload() { values = null; }
		static void Set(string key, object v) { Values[key] = JsonSerializer.SerializeToElement(v); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			JsonElement e; return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int i) ? i : defaultValue;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			JsonElement e; return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			JsonElement e; return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		}
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset() { data = new byte[0]; }
		internal TextAsset(byte[] data) { this.data = data; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
		public byte[] bytes { get { return data; } }
	}

	/// <summary>Reads what Unity would pack from Resources/: text and data files as TextAsset, prefab
	/// files as placeholder GameObjects, art as blank objects.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		internal static string Root { get { return Environment.GetEnvironmentVariable("RESOURCES_PATH") ?? Path.Combine(AppContext.BaseDirectory, "Resources"); } }
		internal static void Clear() { loaded.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			string key = path + "|" + type.Name;
			Object o;
			if (loaded.TryGetValue(key, out o) && Object.Alive(o)) return o;
			o = LoadFile(path, type);
			if (o != null) loaded[key] = o;
			return o;
		}

		static Object LoadFile(string path, Type type)
		{
			string prefab = Path.Combine(Root, path + ".prefab");
			if (File.Exists(prefab) && (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
			{
				GameObject g = Prefab(path, File.ReadAllText(prefab));
				return typeof(Component).IsAssignableFrom(type) ? (Object)g.GetComponent(type) : g;
			}
			if (typeof(Texture).IsAssignableFrom(type) || type == typeof(Sprite) || type == typeof(AudioClip) || type == typeof(Material))
			{
				Object blank = (Object)Activator.CreateInstance(type == typeof(Texture) ? typeof(Texture2D) : type, true);
				blank.name = Path.GetFileName(path);
				return blank;
			}
			string dir = Path.GetDirectoryName(Path.Combine(Root, path));
			if (Directory.Exists(dir))
			{
				string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault(f => !f.EndsWith(".prefab"));
				if (file != null && (type == typeof(Object) || type == typeof(TextAsset)))
					return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
			}
			// An untyped load of a path with no file is art that is missing here: a blank texture.
			if (type == typeof(Object)) return new Texture2D { name = Path.GetFileName(path) };
			return null;
		}

		/// <summary>A placeholder prefab: named after its last segment, carrying the game's component of that
		/// name if one exists and what the file lists.</summary>
		internal static GameObject Prefab(string path, string spec)
		{
			string name = Path.GetFileName(path);
			GameObject g = new GameObject(name, true) { placeholder = true };
			Type own = Engine.TypeByName(name);
			if (own != null && typeof(MonoBehaviour).IsAssignableFrom(own) && own.Assembly == typeof(Engine).Assembly)
				spec = name + "\n" + spec;
			Engine.Build(spec, g);
			return g;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return new T[0];
			return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)).Replace('\\', '/'), typeof(T)) as T)
				.Where(o => o != null).Distinct().ToArray();
		}
		public static Object[] LoadAll(string path) { return LoadAll<Object>(path); }
		/// <summary>Scene objects, inactive ones included.</summary>
		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			return Engine.AllObjects().SelectMany(g => g.components.Cast<Object>().Prepend(g)).OfType<T>().Where(o => Object.Alive(o)).ToArray();
		}
	}

	/// <summary>
	/// A real HTTP GET (or a file:// read). The setting CDN_PATH points every http(s) URL at a folder on
	/// this machine, by the URL's file name; a missing file answers as a 404 does.
	/// </summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<byte[]> task;
		string failure;
		public string url { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			string cdn = Environment.GetEnvironmentVariable("CDN_PATH");
			if (url.StartsWith("file://")) task = Task.FromResult(ReadLocal(new Uri(url).LocalPath));
			else if (cdn != null)
			{
				string file = Path.GetFileName(new Uri(url).AbsolutePath);
				task = Task.FromResult(file.Length == 0 ? ReadLocal(null) : ReadLocal(Path.Combine(cdn, file)));
			}
			else task = client.GetByteArrayAsync(url);
		}
		byte[] ReadLocal(string path)
		{
			if (path != null && File.Exists(path)) return File.ReadAllBytes(path);
			failure = "404 Not Found";
			return new byte[0];
		}

		public bool isDone { get { return task.IsCompleted; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error
		{
			get
			{
				if (!isDone) return null;
				if (task.IsFaulted) return task.Exception.GetBaseException().Message;
				if (task.IsCanceled) return "Request timeout";
				return failure;
			}
		}
		public byte[] bytes { get { return isDone && !task.IsFaulted && !task.IsCanceled ? task.Result : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }
		/// <summary>
		/// Returns a new 1x1 texture every time and ignores the downloaded bytes, while Unity
		/// decodes the response into the texture.
		/// </summary>
		public Texture2D texture { get { return new Texture2D(1, 1); } }
		public void Dispose() { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }
	}
}
