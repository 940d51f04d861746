// The host's part of Unity: registers the scenes in build order, starts scene 0, runs the frames at 60 per
// second of game time, and hands in the player's typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

namespace Example
{
	public static class Host
	{
		public const float Frame = 1f / 60f;
		static bool started;

		// Registers everything and loads scene 0 (once per process: scenes and prefabs are registered once).
		public static void Start(string prefsPath)
		{
			PlayerPrefs.FilePath = prefsPath;
			PlayerPrefs.Reload();
			if (!started)
			{
				Scenes.Register();
				Prefabs.Register();
				started = true;
			}
			Store.Register();
			Engine.Restart();
			Engine.LoadScene(0);
		}

		// One frame; when it loaded a scene, that scene's first frame too, before any more input can come.
		public static void Step()
		{
			int loads = Engine.scenesLoaded;
			Engine.Step(Frame);
			CrossPlatformInputManager.EndFrame();
			if (Engine.scenesLoaded != loads) Step();
		}

		public static void Wait(float seconds)
		{
			for (float t = 0; t < seconds - Frame / 2; t += Frame) Step();
		}

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		// Runs one typed command; returns false when it is not known.
		public static bool Run(string line)
		{
			int hash = line.IndexOf('#');
			if (hash >= 0) line = line.Substring(0, hash);
			string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return true;
			switch (w[0])
			{
				case "wait": Wait(F(w[1])); return true;
				case "click": Click(w[1], w.Length > 2 ? w[2] : null); Step(); return true;
				case "slide":
					GameObject.Find(w[1]).GetComponent<Slider>().value = F(w[2]);
					Step();
					return true;
				case "press":
					CrossPlatformInputManager.SetButtonDown(w[1]);
					Step();
					return true;
				case "axis": CrossPlatformInputManager.SetAxis(w[1], F(w[2])); return true;
				case "key":
					float held = w.Length > 2 ? F(w[2]) : Frame;
					Input.HoldKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]), held);
					Wait(held);
					return true;
				case "touch": Input.Tap(F(w[1]), F(w[2])); Wait(2 * Frame); return true;
				case "answer":
					if (!AndroidDialog.Answer(w[1] == "YES")) Console.WriteLine("No dialog is open");
					Step();
					return true;
				case "show": Console.Write(Show()); return true;
				case "opponent":
					if (w[1] == "join") PhotonNetwork.AddRemotePlayer(w[2]);
					else PhotonNetwork.RemoveRemotePlayer();
					Step();
					return true;
				default: return false;
			}
		}

		// A UI button: calls the public method of that name on the first active component that has it
		// (on the object of that name, when one is given).
		public static void Click(string method, string objectName = null)
		{
			foreach (GameObject go in Engine.ActiveObjects())
				foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>())
				{
					MethodInfo info = m.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
					if (info == null || !m.enabled || (objectName != null && go.name != objectName)) continue;
					info.Invoke(m, null);
					return;
				}
			Console.WriteLine("No active button calls " + method);
		}

		// What a player would read: the scene, every enabled text on an active object, and the active panels.
		public static string Show()
		{
			System.Text.StringBuilder s = new System.Text.StringBuilder("Scene: " + Application.loadedLevelName + "\n");
			List<string> panels = new List<string>();
			foreach (GameObject go in Engine.ActiveObjects())
			{
				string text = null;
				Text t = go.GetComponent<Text>();
				GUIText g = go.GetComponent<GUIText>();
				TextMesh m = go.GetComponent<TextMesh>();
				if (t != null && t.enabled && Drawn(go)) text = t.text;
				else if (g != null && g.enabled) text = g.text;
				else if (m != null) text = m.text;
				if (!string.IsNullOrEmpty(text)) s.Append("  " + go.name + ": " + text.Replace("\n", " / ") + "\n");
				if (go.name.StartsWith("Panel", StringComparison.OrdinalIgnoreCase)) panels.Add(go.name);
			}
			s.Append("Panels: " + string.Join(", ", panels) + "\n");
			return s.ToString();
		}

		// A UI element is drawn when its nearest Canvas is enabled.
		static bool Drawn(GameObject go)
		{
			for (Transform t = go.transform; t != null; t = t.parent)
				if (t.GetComponent<Canvas>() != null) return t.GetComponent<Canvas>().enabled;
			return true;
		}
	}
}
