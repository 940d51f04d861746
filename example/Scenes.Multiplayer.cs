using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		// The online arena: WorkerInGame spawns this client's "Player/Player" at the spawn point; PlayerBaseNetwork fills
		// the HUD; the in-game menu (InGameMenu) holds the options and the surrender.
		static void Multiplayer()
		{
			GameObject hud = Arena();
			foreach (string name in new[] { "P1Name", "P1Level", "P1Rank", "P2Name", "P2Level", "P2Rank", "TextWinOrLose", "TextGoldMessage", "DamagePoints" })
				Label(name, hud);
			Make("CoinImage", hud).AddComponent<Image>().enabled = false;

			GameObject spawn = Make("SpawnController");
			spawn.AddComponent<PhotonView>();
			spawn.AddComponent<AudioSource>();
			WorkerInGame worker = spawn.AddComponent<WorkerInGame>();
			worker.playerPrefab = Make("SpawnPoint", spawn).transform;
			worker.playerPrefab.position = new Vector3(GameManager.LeftMargin, Fighters.Ground, 0);
			worker.disconnectTextMessage = Label("TextDisconnect", hud).GetComponent<Text>();

			InGameMenuCanvas();
		}
	}
}
