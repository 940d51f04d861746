// Stand-in for Unity's player loop and scene manager, with Time, Application, Debug and Screen (Unity is not on this
// machine). The host (example/) registers the scenes in build order and the prefabs, then calls Step once a frame:
// 2D physics, Start, Update, coroutines, animators, LateUpdate, then the end-of-frame destroys and level load. An
// exception in a script is reported and the frame goes on, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static int buildingAsset;
		static int deferAwake;
		public static int frameCount;
		public static int exceptions;
		public static int scenesLoaded;
		static readonly List<KeyValuePair<string, System.Action>> scenes = new List<KeyValuePair<string, System.Action>>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static int pendingLevel = -1;

		public static void RegisterScene(string name, System.Action build)
		{
			scenes.Add(new KeyValuePair<string, System.Action>(name, build));
		}

		internal static int SceneIndex(string name)
		{
			return scenes.FindIndex(s => s.Key == name);
		}

		internal static string SceneName(int index)
		{
			return index >= 0 && index < scenes.Count ? scenes[index].Key : null;
		}

		internal static void RequestLevel(int index)
		{
			if (SceneName(index) == null)
			{
				Debug.LogError("Scene " + index + " couldn't be loaded because it has not been added to the build settings");
				exceptions++;
				return;
			}
			pendingLevel = index;
		}

		// Loads a scene now: every object not kept by DontDestroyOnLoad is destroyed, then the scene is built and awakened.
		public static void LoadScene(int index)
		{
			pendingLevel = -1;
			scenesLoaded++;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			int first = objects.Count;
			deferAwake++;
			try { scenes[index].Value(); }
			finally { deferAwake--; }
			foreach (GameObject go in objects.GetRange(first, objects.Count - first))
				if (go.transform.parent == null) Awaken(go);
		}

		// A fresh start of the player: every object, kept or not, is destroyed and the clock starts again.
		public static void Restart()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) DestroyNow(go);
			pendingDestroy.Clear();
			pendingLevel = -1;
			Time.time = 0;
			Time.timeScale = 1f;
		}

		// Builds a prefab (an asset: never updated, never found) with the host's builder.
		internal static GameObject BuildAsset(Func<GameObject> build)
		{
			buildingAsset++;
			try { return build(); }
			finally { buildingAsset--; }
		}

		// Every live object of the scene, active or not; ActiveObjects gives the active ones.
		public static IEnumerable<GameObject> Objects()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed) yield return go;
		}

		public static IEnumerable<GameObject> ActiveObjects()
		{
			foreach (GameObject go in Objects())
				if (go.activeInHierarchy) yield return go;
		}

		internal static void Awaken(GameObject go)
		{
			if (deferAwake > 0 || go.isAsset || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour m && !m.destroyed && !m.awakened) AwakenOne(m);
			foreach (Transform child in go.transform) Awaken(child.gameObject);
		}

		internal static void AwakenOne(MonoBehaviour m)
		{
			if (deferAwake > 0) return;
			m.awakened = true;
			m.Call("Awake");
		}

		// A deactivated object's coroutines stop, as in Unity.
		internal static void Disable(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour m && m.awakened) m.StopAllCoroutines();
			foreach (Transform child in go.transform) Disable(child.gameObject);
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				go.MarkDestroyed();
				objects.Remove(go);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour m && m.awakened) m.Call("OnDestroy");
				c.MarkDestroyed();
				if (!(c is Transform)) c.gameObject.components.Remove(c);
			}
			else obj.MarkDestroyed();
		}

		public static void Report(object source, string method, Exception e)
		{
			exceptions++;
			Console.Error.WriteLine("Exception in " + source.GetType().Name + "." + method + ": " + e);
		}

		// Runs one frame of frameSeconds (before Time.timeScale).
		public static void Step(float frameSeconds)
		{
			frameCount++;
			Time.deltaTime = frameSeconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.fixedTime = Time.time;
			Physics2D.Step(Time.deltaTime);
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in ActiveObjects())
				foreach (Component c in go.components)
					if (c is MonoBehaviour m && m.awakened) live.Add(m);
			foreach (MonoBehaviour m in live)
				if (!m.started && Runs(m)) { m.started = true; m.Call("Start"); }
			foreach (MonoBehaviour m in live)
				if (m.started && Runs(m)) m.Call("Update");
			foreach (MonoBehaviour m in live)
				if (!m.destroyed && m.gameObject.activeInHierarchy) m.StepCoroutines();
			Animator.StepAll(Time.deltaTime);
			foreach (MonoBehaviour m in live)
				if (m.started && Runs(m)) m.Call("LateUpdate");
			foreach (KeyValuePair<Object, float> due in pendingDestroy.ToArray())
				if (due.Value <= Time.time)
				{
					pendingDestroy.Remove(due);
					DestroyNow(due.Key);
				}
			Input.EndFrame();
			if (pendingLevel >= 0) LoadScene(pendingLevel);
		}

		static bool Runs(MonoBehaviour m) { return !m.destroyed && m.enabled && m.gameObject.activeInHierarchy; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float fixedTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(int index) { Engine.RequestLevel(index); }
		public static void LoadLevel(string name)
		{
			int index = Engine.SceneIndex(name);
			if (index < 0)
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				Engine.exceptions++;
				return;
			}
			Engine.RequestLevel(index);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("ERROR: " + message); }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}
}
