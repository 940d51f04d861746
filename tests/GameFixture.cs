using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	// Each test starts the game afresh from scene 0 with an empty save file of its own, as the start command does; what
	// it writes to PlayerPrefs before its first Start() goes to that file too. Engine.exceptions counts the script
	// exceptions of the whole test, restarts included.
	public abstract class GameTest : IDisposable
	{
		readonly string prefs = Path.Combine(Path.GetTempPath(), "gladiator-test-" + System.Guid.NewGuid() + ".json");

		protected GameTest()
		{
			Engine.exceptions = 0;
			PlayerPrefs.FilePath = prefs;
			PlayerPrefs.Reload();
		}

		// The test's objects go while the state they knew is still there, then its save file.
		public void Dispose()
		{
			Engine.Restart();
			File.Delete(prefs);
		}

		// A restart of the app: the objects of the last run go (with the state they knew), the game's and the services'
		// static state starts again, then scene 0 loads.
		protected void Start()
		{
			Engine.Restart();	// the last run's objects go first, while the state their OnDestroy reads is still there
			foreach (Type t in typeof(GameManager).Assembly.GetTypes().Concat(typeof(SA_Singleton<>).Assembly.GetTypes()))
			{
				if (t.IsGenericTypeDefinition || (t.Namespace ?? "").StartsWith("UnityEngine")) continue;
				Reset(t);
				if (t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(SA_Singleton<>))
					Reset(t.BaseType);
			}
			Example.Host.Start(prefs);
		}

		// Each static field cleared (the compiler emits no initializer for a field set to its default: 0, false, null),
		// then the static constructor called again (TypeInitializer.Invoke does not run one twice on this runtime).
		static unsafe void Reset(Type t)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly)
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (t.TypeInitializer != null) ((delegate*<void>)t.TypeInitializer.MethodHandle.GetFunctionPointer())();
		}

		// A story saved at this chapter and scene, as the menu's Continue finds it; written before the menu loads the save.
		protected static void SaveStory(int chapter, int scene = 1)
		{
			PlayerPrefs.SetString("LastSavedDate", "2024-01-01 10:00:00");
			PlayerPrefs.SetInt("Chapter", chapter);
			PlayerPrefs.SetInt("Scene", scene);
		}

		protected static void Run(params string[] commands)
		{
			foreach (string c in commands) Assert.True(Example.Host.Run(c), "unknown command " + c);
		}

		// Plays on until the condition holds, for at most the given seconds of game time.
		protected static void WaitUntil(Func<bool> done, float seconds)
		{
			for (float t = 0; t < seconds && !done(); t += 0.1f) Run("wait 0.1");
		}

		// What the game and the stand-in services print while the commands run.
		protected static string Printed(params string[] commands)
		{
			TextWriter console = Console.Out;
			StringWriter printed = new StringWriter();
			Console.SetOut(printed);
			try { Run(commands); }
			finally { Console.SetOut(console); }
			return printed.ToString();
		}

		protected static string Text(string objectName)
		{
			return GameObject.Find(objectName).GetComponent<UnityEngine.UI.Text>().text;
		}
	}
}
