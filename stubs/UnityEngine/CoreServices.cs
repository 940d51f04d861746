// Stand-in for UnityEngine's Input, Touch, KeyCode, Camera, PlayerPrefs and Resources (Unity is not on this machine).
// The host hands the player's keys and touches in; PlayerPrefs live in a file whose path the host sets, so that
// saves survive a restart as on a phone; Resources serves the prefabs the host registered, and blank art named
// after the path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum KeyCode { None, A, D, S, W, UpArrow, DownArrow, RightArrow, KeypadEnter }

	public enum TouchPhase { Began, Ended }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly Dictionary<KeyCode, float> held = new Dictionary<KeyCode, float>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		static readonly List<Touch> current = new List<Touch>();

		// Host: holds the key for the given seconds of game time (down on the next frame, up when it ends).
		public static void HoldKey(KeyCode key, float seconds)
		{
			held[key] = Time.time + seconds;
			down.Add(key);
		}

		// Host: a finger touches the screen at (x, y) in pixels; it begins on the next frame and ends on the one after.
		public static void Tap(float x, float y)
		{
			current.Clear();
			current.Add(new Touch { fingerId = 0, position = new Vector2(x, y), phase = TouchPhase.Began });
		}

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			foreach (KeyCode key in new List<KeyCode>(held.Keys))
				if (held[key] <= Time.time) { held.Remove(key); up.Add(key); }
			for (int i = current.Count - 1; i >= 0; i--)
			{
				if (current[i].phase == TouchPhase.Ended) current.RemoveAt(i);
				else current[i] = new Touch { fingerId = current[i].fingerId, position = current[i].position, phase = TouchPhase.Ended };
			}
		}

		public static bool GetKey(KeyCode key) { return held.ContainsKey(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static int touchCount { get { return current.Count; } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static Touch[] touches { get { return current.ToArray(); } }
	}

	// An orthographic camera: a screen point maps to the world through its position and orthographicSize.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}
	}

	public static class PlayerPrefs
	{
		// Host: the file the prefs are kept in.
		public static string FilePath;
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = FilePath != null && File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
						: new Dictionary<string, string>();
				return values;
			}
		}

		// Host and tests: forget what was read, so the file is read again (a restart).
		public static void Reload() { values = null; }

		// The file is written only when a value changes (a save repeated every frame would otherwise write it dozens of times a frame).
		static void Set(string key, string value)
		{
			if (Values.TryGetValue(key, out string old) && old == value) return;
			Values[key] = value;
			Write();
		}

		static void Write()
		{
			if (FilePath != null) File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Set(key, "i:" + value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			return Values.TryGetValue(key, out string v) && v.StartsWith("i:") ? int.Parse(v.Substring(2)) : defaultValue;
		}
		public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key, float defaultValue)
		{
			return Values.TryGetValue(key, out string v) && v.StartsWith("f:") ? float.Parse(v.Substring(2), System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
		}
		public static void SetString(string key, string value) { Set(key, "s:" + value); }
		public static string GetString(string key)
		{
			return Values.TryGetValue(key, out string v) && v.StartsWith("s:") ? v.Substring(2) : "";
		}
		public static void DeleteKey(string key)
		{
			if (Values.Remove(key)) Write();
		}
		public static void Save() { }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, Type> artFolders = new Dictionary<string, Type>();
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static readonly Dictionary<string, Sprite[]> sheets = new Dictionary<string, Sprite[]>();
		// Frames made for a sprite sheet: enough for the highest index the game reads.
		const int FramesPerSheet = 64;

		// Host: a prefab, built the first time it is loaded.
		public static void RegisterPrefab(string path, Func<GameObject> build) { builders[path] = build; loaded.Remove(path); }
		// Host: the kind of art an untyped Load finds in a folder (e.g. "SFX" holds AudioClips).
		public static void RegisterArt(string folder, Type type) { artFolders[folder] = type; }

		public static Object Load(string path)
		{
			if (builders.ContainsKey(path)) return Load(path, typeof(GameObject));
			int slash = path.IndexOf('/');
			Type type;
			return slash > 0 && artFolders.TryGetValue(path.Substring(0, slash), out type) ? Load(path, type) : null;
		}

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type type)
		{
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				if (!builders.ContainsKey(path)) return null;
				if (!loaded.TryGetValue(path, out Object prefab) || prefab == null)
					loaded[path] = prefab = Engine.BuildAsset(builders[path]);
				return type == typeof(GameObject) ? prefab : ((GameObject)prefab).GetComponent(type);
			}
			string key = type.Name + ":" + path;
			if (!loaded.TryGetValue(key, out Object art))
			{
				art = (Object)Activator.CreateInstance(type);
				art.name = path.Substring(path.LastIndexOf('/') + 1);
				loaded[key] = art;
			}
			return art;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			if (typeof(T) != typeof(Sprite)) return new T[0];
			string sheet = path.Substring(path.LastIndexOf('/') + 1);
			if (!sheets.TryGetValue(sheet, out Sprite[] frames))
			{
				frames = new Sprite[FramesPerSheet];
				for (int i = 0; i < frames.Length; i++) frames[i] = new Sprite { name = sheet + "_" + i };
				sheets[sheet] = frames;
			}
			return (T[])(object)frames;
		}
	}
}
