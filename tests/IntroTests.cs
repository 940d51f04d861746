using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

namespace Tests
{
	public class IntroTests : GameTest
	{
		// The menu of an app with a story saved at chapter 3, with 120 coins.
		void StartWithASave()
		{
			Start();
			SaveStory(3);
			PlayerPrefs.SetInt("Coins", 120);
			Run("wait 2.1");
		}

		// A new game without a save: the login dialog is declined and the difficulty chosen.
		void StartTheIntro(string difficulty)
		{
			Start();
			Run("wait 2.1", "click buttonNewGame", "answer NO", "click " + difficulty, "wait 0.1");
			Assert.Equal("INTROSTORYMODE", Application.loadedLevelName);
		}

		static CinematicNPC Actor(string name)
		{
			return GameObject.Find(name).GetComponent<CinematicNPC>();
		}

		static string Sprite(string name)
		{
			return GameObject.Find(name).GetComponent<SpriteRenderer>().sprite.name;
		}

		[Fact]
		public void NewGameOnASaveThroughYesStartsTheIntroWithTheChosenDifficulty()
		{
			StartWithASave();
			Run("click buttonNewGame");
			Assert.NotNull(GameObject.Find("PanelNewGame"));

			Run("click buttonYES");
			Assert.False(PlayerPrefs.HasKey("LastSavedDate"));
			Assert.Equal(1, GameManager.Chapter);
			Assert.Equal(0, GameManager.Coins);
			Assert.False(GameObject.Find("Main Camera").GetComponent<ColorCorrectionCurves>().enabled);
			Assert.Null(GameObject.Find("ButtonContinue"));
			Assert.Null(GameObject.Find("PanelNewGame"));
			Assert.NotNull(GameObject.Find("PanelGameDifficulty"));

			Run("answer YES");
			Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
			Assert.True(GameDataManager.GetGameCenterConnected());

			Run("click buttonHard");
			Assert.Equal("INTROSTORYMODE", Application.loadedLevelName);
			Assert.Equal(GameManager.Difficulty.HARD, GameManager.GameDemand);
			Assert.Equal(GameManager.GameModeEnum.STORY, GameManager.gamemode);
			Assert.Equal(1, GameManager.PlayerScore["LevelExecutionsUP"]);
			Assert.Equal(0, GameManager.PlayerScore["TotalDamageDWN"]);
			Assert.Equal(GameManager.HelmetLevel[0], PlayerPrefs.GetInt("CurrentLifeUp"));
			Assert.Equal(GameManager.LegsLevel[0], PlayerPrefs.GetInt("CurrentLifeDwn"));
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void NoOnTheConfirmationKeepsTheSave()
		{
			StartWithASave();
			Run("click buttonNewGame", "click buttonNO");
			Assert.Null(GameObject.Find("PanelNewGame"));
			Assert.Null(GameObject.Find("PanelGameDifficulty"));
			Assert.NotNull(GameObject.Find("ButtonContinue"));
			Assert.True(PlayerPrefs.HasKey("LastSavedDate"));
			Assert.Equal(3, GameManager.Chapter);
			Assert.Equal(120, PlayerPrefs.GetInt("Coins"));
			Assert.Equal("COVERANDMAINMENU", Application.loadedLevelName);
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void TheIntroPlaysToTheLoadOfTheFight()
		{
			StartTheIntro("buttonEasy");
			Assert.Null(GameObject.Find("ButtonSkipIntro"));
			// A tap on the joystick, pushed up, leaves it centred when the finger lifts.
			Run("touch 128 300", "wait 0.1");
			Assert.Equal(Vector2.zero, VirtualJoystickRegion.VJRnormals);

			// Wife and child come in, the soldiers kill them, the player enters and the HUD shows.
			Run("wait 33");
			Assert.Equal("Character Woman 1_16", Sprite("Wife"));
			Assert.Equal("Character Base 1_16", Sprite("Child"));
			Assert.Equal(-15, GameManager.LeftMargin);
			Assert.NotNull(GameObject.Find("ButtonUp"));

			// He walks right and kneels by his son, then by his wife.
			Run("key D 1.5");
			Assert.Equal("My son!!", Text("MessageText"));
			Run("wait 4", "key D 1.2");
			Assert.Equal("What have you done?!", Text("MessageText"));
			Run("wait 3.5");
			Assert.Equal("How dare you!!", Text("MessageText"));

			// The camera pans to NPC2, who beats him; he is carried off and the fight loads.
			Run("wait 1", "key D 2", "wait 2");
			Assert.True(GameObject.Find("Main Camera").transform.position.x >= 1);
			Assert.Equal(-3, GameManager.LeftMargin);
			Run("wait 12");
			Assert.False(GameObject.Find("Player").GetComponent<Animator>().enabled);
			Assert.Equal("Character Base 1_16", Sprite("Player"));
			Assert.Equal(-1, GameObject.Find("Player").transform.localScale.x);
			Run("wait 16");
			Assert.Equal("PLAYERVSENEMYATKDEF", Application.loadedLevelName);
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void SkipIsHiddenUntilTheIntroWasWatchedThenLoadsTheFightAtOnce()
		{
			StartTheIntro("buttonNormal");
			Assert.Null(GameObject.Find("ButtonSkipIntro"));
			Run("click buttonSkipIntro");
			Assert.Equal("INTROSTORYMODE", Application.loadedLevelName);

			// The fight's first scene records the intro as watched; a later new game offers the skip.
			GameDataManager.SaveAlreadyWatchedIntro();
			StartTheIntro("buttonNormal");
			Assert.NotNull(GameObject.Find("ButtonSkipIntro"));
			Run("click buttonSkipIntro");
			Assert.Equal("PLAYERVSENEMYATKDEF", Application.loadedLevelName);
			Assert.Equal(-4, GameManager.LeftMargin);
			Assert.Equal(0, Engine.exceptions);
		}
	}
}
