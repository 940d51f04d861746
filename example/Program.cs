// Starts the game at scene 0 and reads the player's commands from standard input, one a line ('#' starts a comment).
// The PlayerPrefs file is taken from --prefs PATH, or GLADIATOR_PREFS, or kept beside the user's data.
using System;
using System.IO;

namespace Example
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			string prefs = Environment.GetEnvironmentVariable("GLADIATOR_PREFS");
			for (int i = 0; i + 1 < args.Length; i++)
				if (args[i] == "--prefs") prefs = args[i + 1];
			if (string.IsNullOrEmpty(prefs))
			{
				string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "gladiator");
				Directory.CreateDirectory(dir);
				prefs = Path.Combine(dir, "playerprefs.json");
			}
			Host.Start(prefs);
			bool any = false;
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				any = true;
				if (!Host.Run(line)) Console.WriteLine("Unknown command: " + line);
			}
			if (!any)
			{
				Host.Wait(3f);
				Console.Write(Host.Show());
			}
		}
	}
}
