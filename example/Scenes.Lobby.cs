using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		// The online lobby: WorkerMenu connects, joins or creates a room and loads the arena.
		static void MultiplayerLobby()
		{
			Make("WorkerMenu").AddComponent<WorkerMenu>();
		}
	}
}
