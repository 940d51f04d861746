using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	// Each test starts the game afresh from scene 0 with an empty save file of its own, as the start command does.
	public abstract class GameTest
	{
		protected readonly string prefs = Path.Combine(Path.GetTempPath(), "gladiator-test-" + System.Guid.NewGuid() + ".json");

		protected void Start()
		{
			Time.timeScale = 1f;
			Engine.exceptions = 0;
			Example.Host.Start(prefs);
		}

		protected static void Run(params string[] commands)
		{
			foreach (string c in commands) Assert.True(Example.Host.Run(c), "unknown command " + c);
		}

		protected static string Text(string objectName)
		{
			return GameObject.Find(objectName).GetComponent<UnityEngine.UI.Text>().text;
		}
	}
}
