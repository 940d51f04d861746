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

		// A word of a typed command: missing, or not one of the names given, it is a typing mistake (FormatException).
		static string Word(string[] w, int i, params string[] names)
		{
			if (i >= w.Length) throw new FormatException("a word is missing");
			if (names.Length > 0 && Array.IndexOf(names, w[i]) < 0) throw new FormatException("unknown name " + w[i]);
			return w[i];
		}

		static float F(string[] w, int i)
		{
			float f;
			if (!float.TryParse(Word(w, i), NumberStyles.Float, CultureInfo.InvariantCulture, out f)) throw new FormatException(w[i] + " is not a number");
			return f;
		}

		// Runs one typed command; returns false when it is not known. A typing mistake prints one line and runs nothing.
		public static bool Run(string line)
		{
			int hash = line.IndexOf('#');
			if (hash >= 0) line = line.Substring(0, hash);
			string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return true;
			try { return Run(w); }
			catch (FormatException e)
			{
				Console.WriteLine("Can't run '" + line.Trim() + "': " + e.Message);
				return true;
			}
		}

		static bool Run(string[] w)
		{
			switch (w[0])
			{
				case "wait": Wait(F(w, 1)); return true;
				case "click": Click(Word(w, 1), w.Length > 2 ? w[2] : null); Step(); return true;
				case "slide":
					GameObject go = GameObject.Find(Word(w, 1));
					Slider slider = go != null ? go.GetComponent<Slider>() : null;
					if (slider == null) throw new FormatException("no slider " + w[1] + " is shown");
					float value = F(w, 2);
					try { slider.value = value; }
					catch (Exception e) { Engine.Report(slider, "onValueChanged", e); }
					Step();
					return true;
				case "press":
					CrossPlatformInputManager.SetButtonDown(Word(w, 1, "AtkUp", "AtkMed", "AtkDwn"));
					Step();
					return true;
				case "axis": CrossPlatformInputManager.SetAxis(Word(w, 1, "Horizontal", "Vertical"), F(w, 2)); return true;
				case "key":
					KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), Word(w, 1, Enum.GetNames(typeof(KeyCode))));
					float held = w.Length > 2 ? F(w, 2) : Frame;
					Input.HoldKey(key, held);
					Wait(held);
					return true;
				case "touch": Input.Tap(F(w, 1), F(w, 2)); Wait(2 * Frame); return true;
				case "answer":
					if (!AndroidDialog.Answer(Word(w, 1, "YES", "NO") == "YES")) Console.WriteLine("No dialog is open");
					Step();
					return true;
				case "show": Console.Write(Show()); return true;
				case "opponent":
					if (Word(w, 1, "join", "leave") == "join") PhotonNetwork.AddRemotePlayer(Word(w, 2));
					else PhotonNetwork.RemoveRemotePlayer();
					Step();
					return true;
				default: return false;
			}
		}

		// A UI button, tapped: calls the public method of that name on the first active component that has it (on the
		// object of that name, when one is given). The scene's button that calls it, the named object's or else the one
		// named after the method (ButtonBuy for buttonBuy; DISCONNECT's is ButtonDisconnect), must be shown and
		// interactable; a scene with no such button takes the tap as it is. An exception in the method is reported as
		// the engine reports a script's.
		public static void Click(string method, string objectName = null)
		{
			Button button = ButtonNamed(objectName ?? (method == "GameCenterDisconnect" ? "ButtonDisconnect" : method));
			if (button != null && !(button.gameObject.activeInHierarchy && button.interactable && button.GetComponent<Image>().enabled && Drawn(button.gameObject)))
			{
				Console.WriteLine("The button that calls " + method + " is hidden or not interactable");
				return;
			}
			foreach (GameObject go in Engine.ActiveObjects())
				foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>())
				{
					MethodInfo info = m.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
					if (info == null || !m.enabled || (objectName != null && go.name != objectName)) continue;
					try { info.Invoke(m, null); }
					catch (TargetInvocationException e) { Engine.Report(m, method, e.InnerException); }
					return;
				}
			Console.WriteLine("No active button calls " + method);
		}

		static Button ButtonNamed(string name)
		{
			foreach (GameObject go in Engine.Objects())
				if (string.Equals(go.name, name, StringComparison.OrdinalIgnoreCase) && go.GetComponent<Button>() != null) return go.GetComponent<Button>();
			return null;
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
