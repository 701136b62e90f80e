// Plain stand-in for the Unity engine's services: Application (levels), Screen, Input, Debug,
// PlayerPrefs (kept in a file), Resources (host-registered assets and shipped text files) and the
// script attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Application {
		public static int loadedLevel { get; private set; }
		public static int targetFrameRate { get; set; } = -1;
		public static string persistentDataPath { get { return Host.PersistentDataPath; } }

		// as in Unity, a load asked for during a frame happens when the frame ends
		public static void LoadLevel (int index) {
			if (Host.inStep) Host.pendingLevel = index; else Load(index);
		}

		internal static void Load (int index) {
			foreach (GameObject go in GameObject.Live().Where(g => g.transform.parent == null && !g.keep)) Host.DestroyNow(go);
			loadedLevel = index;
			Host.scenes[index]();
		}
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 720 by 1280 unless the host sets them, unlike Unity, which reports the real
		/// screen or window size.
		/// </summary>
		public static int width { get; internal set; } = 720;
		public static int height { get; internal set; } = 1280;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode { None = 0, Escape = 27, A = 97, D = 100, R = 114 }

	public static class Input {
		internal static bool[] held = new bool[3], down = new bool[3];
		internal static List<Touch> touchList = new List<Touch>();
		internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch (int index) { return touchList[index]; }
		public static bool GetKeyUp (KeyCode key) { return keysUp.Contains(key); }
		/// <summary>
		/// An axis the host never set reads 0, unlike Unity, which throws for an axis name missing
		/// from its input settings.
		/// </summary>
		public static float GetAxis (string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }

		// the "this frame" flags end with the frame; a touch that began goes on as stationary, an ended one goes
		internal static void EndFrame () {
			Array.Clear(down, 0, 3);
			keysUp.Clear();
			touchList = touchList.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
				.Select(t => new Touch { fingerId = t.fingerId, position = t.position, phase = TouchPhase.Stationary }).ToList();
		}
	}

	public static class Debug {
		/// <summary>
		/// Always false, unlike Unity, which gives true in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }
		public static void Log (object message) { Console.WriteLine(message); }
		public static void LogWarning (object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError (object message) { Console.WriteLine("Error: " + message); }
		public static void LogException (Exception exception) { Console.WriteLine("Exception: " + exception); }
	}

	// saved to a file under Application.persistentDataPath on every change, so saves carry across runs
	public static class PlayerPrefs {
		internal static Dictionary<string, object> loaded;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Prefs {
			get {
				if (loaded != null) return loaded;
				loaded = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath)) {
						string[] p = line.Split('\t');
						string v = Uri.UnescapeDataString(p[2]);
						loaded[Uri.UnescapeDataString(p[0])] = p[1] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
							: p[1] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
					}
				return loaded;
			}
		}

		static void Set (string key, object value) { Prefs[key] = value; Save(); }
		static T Get<T> (string key, T defaultValue) { return Prefs.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }

		public static int GetInt (string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat (string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString (string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt (string key, int value) { Set(key, value); }
		public static void SetFloat (string key, float value) { Set(key, value); }
		public static void SetString (string key, string value) { Set(key, value); }
		public static bool HasKey (string key) { return Prefs.ContainsKey(key); }
		public static void DeleteAll () { Prefs.Clear(); Save(); }

		public static void Save () {
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Prefs.Select(p => Uri.EscapeDataString(p.Key) + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s")
				+ "\t" + Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
		}
	}

	public class TextAsset : Object {
		public string text { get; }
		public TextAsset (string text) { this.text = text; }
	}

	// assets the host registered by path, then text files shipped in <program folder>/Resources/<path>.txt
	public static class Resources {
		public static Object Load (string path) { return Load(path, typeof(Object)); }
		public static T Load<T> (string path) where T : Object { return (T)Load(path, typeof(T)); }
		static Object Load (string path, Type type) {
			if (Host.resources.TryGetValue(path, out List<Object> list)) {
				Object found = list.FirstOrDefault(o => o != null && type.IsInstanceOfType(o));
				if (found != null) return found;
			}
			return type.IsAssignableFrom(typeof(TextAsset)) ? Text(path) : null;
		}

		public static T[] LoadAll<T> (string folder) where T : Object {
			string prefix = folder.TrimEnd('/') + "/";
			// Text files on disk come back only once Load has registered them, unlike Unity, which
			// loads every asset under the folder.
			return Host.resources.Where(r => r.Key.Equals(folder, StringComparison.OrdinalIgnoreCase) || r.Key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
				.SelectMany(r => r.Value).OfType<T>().Where(o => o != null).ToArray();
		}

		// a text file becomes a registered TextAsset on first load, so later loads give the same one
		static TextAsset Text (string path) {
			// Only .txt is tried, while Unity also makes TextAssets from other text extensions
			// such as .json or .bytes.
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (!File.Exists(file)) return null;
			var asset = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			Host.RegisterResource(path, asset);
			return asset;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public Type type;
		public RequireComponent (Type type) { this.type = type; }
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu (string menuName) { }
	}
}
