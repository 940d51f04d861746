using UnityEngine;
using Xunit;

namespace Tests
{
	public class OnlineTests : GameTest
	{
		// From the main menu through the lobby into a room of one's own, waiting for an opponent.
		static void EnterArena()
		{
			Run("wait 2.1", "click buttonMultiplayer");
			Assert.Equal("MULTIPLAYERLOBBY", Application.loadedLevelName);
			Run("wait 0.1");
			Assert.Equal("MULTIPLAYER", Application.loadedLevelName);
		}

		static string SaveExitLabel()
		{
			return GameObject.Find("PanelOptions").transform.Find("ButtonSaveExit/Text").GetComponent<UnityEngine.UI.Text>().text;
		}

		// A restart that reloads the save, as the main menu does.
		void Restart()
		{
			Start();
			Run("wait 2.1");
		}

		[Fact]
		public void AloneInTheArenaSurrenderGoesBackToTheLobby()
		{
			Start();
			EnterArena();
			Assert.Equal(PhotonNetwork.playerName, Text("P1Name"));
			Assert.Equal("Wait for Opponent", Text("TextWinOrLose"));
			Assert.NotNull(GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite);

			Run("click Options");
			Assert.Equal("LEAVE ARENA", SaveExitLabel());
			Run("click ButtonSurrenderMultiplayer");
			Assert.Equal("MULTIPLAYERLOBBY", Application.loadedLevelName);
			Assert.Equal(0, GameManager.MultiplayerLosses);
			Assert.Equal(0, Engine.exceptions);
		}

		// The opponent has the player's own name: its leaving still counts.
		[Fact]
		public void OpponentLeavingIsASavedWin()
		{
			Start();
			EnterArena();
			Run("opponent join " + PhotonNetwork.playerName, "wait 0.5");
			Assert.Equal(PhotonNetwork.playerName, Text("P2Name"));
			Assert.Equal("", Text("TextWinOrLose"));

			Run("opponent leave");
			Assert.Equal("Opponent Rage Quit", Text("TextDisconnect"));
			Run("wait 0.02");
			Assert.Equal("MULTIPLAYERLOBBY", Application.loadedLevelName);
			Assert.Equal(0, Engine.exceptions);

			Restart();
			Assert.Equal(1, GameManager.MultiplayerWins);
			Assert.Equal(1, GameManager.MultiplayerConsecutiveWins);
		}

		[Fact]
		public void SurrenderToAnOpponentLosesCoinsAndTheLossIsSaved()
		{
			Start();
			PlayerPrefs.SetInt("Coins", 100);
			PlayerPrefs.SetInt("MultiplayerConsecutiveWins", 3);
			EnterArena();
			string room = Text("DamagePoints");
			Run("opponent join Maximus", "wait 0.5", "click Options");
			Assert.Equal("SAVE & EXIT", SaveExitLabel());

			Run("click ButtonSurrenderMultiplayer");
			int lost = 100 - GameManager.Coins;
			Assert.InRange(lost, 25, 50);
			Assert.Equal("You lost " + lost + "G", Text("TextGoldMessage"));
			Assert.Equal("YOU FAILED!", Text("TextWinOrLose"));
			Assert.True(GameObject.Find("CoinImage").GetComponent<UnityEngine.UI.Image>().enabled);
			// After the wait the room is left, and the lobby finds another.
			Run("wait 4.2");
			Assert.NotEqual(room, Text("DamagePoints"));
			Assert.Equal(0, Engine.exceptions);

			Restart();
			Assert.Equal(100 - lost, GameManager.Coins);
			Assert.Equal(1, GameManager.MultiplayerLosses);
			Assert.Equal(0, GameManager.MultiplayerConsecutiveWins);
		}

		// The room is left after the surrender's wait: an opponent leaving before that counts no win.
		[Fact]
		public void OpponentLeavingAfterASurrenderIsNoWin()
		{
			Start();
			EnterArena();
			Run("opponent join Maximus", "wait 0.5", "click Options", "click ButtonSurrenderMultiplayer", "wait 1", "opponent leave");
			Assert.Equal("", Text("TextDisconnect"));
			Assert.Equal(0, GameManager.MultiplayerWins);
			Assert.Equal(1, GameManager.MultiplayerLosses);
		}

		// Opened without a connection, the arena sends the player to the lobby.
		[Fact]
		public void ArenaWithoutConnectionGoesToTheLobby()
		{
			Start();
			Run("wait 2.1");
			Application.LoadLevel("MULTIPLAYER");
			Run("wait 0.04");
			Assert.Equal("MULTIPLAYERLOBBY", Application.loadedLevelName);
			Assert.Equal(0, Engine.exceptions);
		}

		// The opponent's gear and life come from the first data its client sends (here class 3 and weapon 2), not from
		// the defaults its avatar has before that.
		[Fact]
		public void TheOpponentWearsTheGearItsDataNames()
		{
			Start();
			EnterArena();
			Run("opponent join Maximus", "wait 0.5");
			GameObject opponent = GameObject.Find("Player2");
			PhotonStream stream = new PhotonStream(false);
			foreach (object value in new object[] { 0, 0, 0, 2, 3, opponent.transform.position, Quaternion.identity,
				false, false, false, false, true, false, false, false, false, 125, 125, 125, 0f, 0f, 0f })
				stream.SendNext(value);
			typeof(PlayerBaseNetwork).GetMethod("OnPhotonSerializeView", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(opponent.GetComponent<PlayerBaseNetwork>(), new object[] { stream, new PhotonMessageInfo(PhotonNetwork.playerList[1]) });
			Run("wait 0.1");
			Assert.Equal("125/125", opponent.transform.Find("LifeTexts/LifeUpText").GetComponent<UnityEngine.UI.Text>().text);
			Assert.Equal("enemyShields_2", opponent.transform.Find("Shield").GetComponent<SpriteRenderer>().sprite.name);
			Assert.Equal(0, Engine.exceptions);
		}

		// Close enough, an attack runs on this client (an RPC to all) and the opponent, whose guard is in the middle,
		// blocks it; the status text fades without the coliseum's enemy rank.
		[Fact]
		public void AttackOnTheOpponentIsBlocked()
		{
			Start();
			EnterArena();
			Run("opponent join Maximus", "axis Horizontal 1", "wait 1", "axis Horizontal 0", "press AtkMed", "wait 0.6");
			Assert.Equal("Block", GameObject.Find("statusTextFromPlayer").GetComponentInChildren<UnityEngine.UI.Text>().text);
			Run("wait 1.5");
			Assert.Equal("50/50", GameObject.Find("Player2").transform.Find("LifeTexts/LifeMedText").GetComponent<UnityEngine.UI.Text>().text);
			Assert.Equal(0, Engine.exceptions);
		}
	}
}
