using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class InGameMenuTests : GameTest
	{
		// The menu's Continue with a story saved at its start (chapter 1, scene 1): the fight stage.
		void StartStage()
		{
			Start();
			SaveStory(1);
			Run("wait 2.1", "click buttonContinue", "wait 1");
			Assert.Equal("PLAYERVSENEMYATKDEF", Application.loadedLevelName);
		}

		static Canvas MenuCanvas { get { return GameObject.Find("CanvasInGameMenu").GetComponent<Canvas>(); } }

		static string Action { get { return GameObject.Find("ACTION").GetComponent<GUIText>().text; } }

		// The player loses: a zone's life under 0 kills him (the game's own Damage), he falls through the floor and
		// the in-game menu opens.
		static void LoseTheFight()
		{
			PlayerBase player = GameObject.Find("Player").GetComponent<PlayerBase>();
			player.lifeUp = -1;
			player.Damage();
			WaitUntil(() => MenuCanvas.enabled, 10);
			Assert.True(MenuCanvas.enabled);
		}

		[Fact]
		public void OptionsPausesTheFightAndOptionsAgainResumesIt()
		{
			StartStage();
			Run("click Options");
			Assert.True(GameObject.Find("PanelOptions").activeInHierarchy);
			Assert.Equal(0, Time.timeScale);
			Assert.True(GameManager.gameIsPaused);
			Assert.Equal("PAUSED", Action);

			Run("click Options");
			Assert.Null(GameObject.Find("PanelOptions"));
			Assert.Equal(1, Time.timeScale);
			Assert.False(GameManager.gameIsPaused);
			Assert.Equal("", Action);

			// The pause toggle: the paused flag follows it both ways.
			Run("click PauseUnpause");
			Assert.Equal(0, Time.timeScale);
			Assert.True(GameManager.gameIsPaused);
			Run("click PauseUnpause");
			Assert.Equal(1, Time.timeScale);
			Assert.False(GameManager.gameIsPaused);
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void TheSlidersShowAndChangeTheSettingsAndOkResumes()
		{
			StartStage();
			Run("click Options");
			Assert.Equal(1, GameObject.Find("SliderSIZE").GetComponent<Slider>().value);
			Assert.Equal(1, GameObject.Find("SliderBGM").GetComponent<Slider>().value);

			Run("slide SliderSIZE 2", "slide SliderBGM 0", "slide SliderSFX 0", "slide SliderVIBRATE 0");
			Assert.Equal(2, GameManager.JoystickSize);
			Assert.Equal(new Vector2(200, 200), GameObject.Find("BGJoystick").GetComponent<Image>().rectTransform.sizeDelta);
			Assert.Equal(new Vector2(150, 150), GameObject.Find("MobileJoystick").GetComponent<Image>().rectTransform.sizeDelta);
			Assert.True(GameManager.BGMOFF && GameManager.SFXOFF && GameManager.VIBRATEOFF);
			Assert.True(GameObject.Find("Main Camera").GetComponent<AudioSource>().mute);
			Run("slide SliderSIZE 0");
			Assert.Equal(new Vector2(135, 135), GameObject.Find("BGJoystick").GetComponent<Image>().rectTransform.sizeDelta);

			Run("click ButtonOkPanelOptions");
			Assert.Null(GameObject.Find("PanelOptions"));
			Assert.Equal(1, Time.timeScale);
			Assert.Equal("", Action);
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void PauseUnpauseTogglesOnlyWhileTheOptionsAreClosed()
		{
			StartStage();
			Run("click PauseUnpause");
			Assert.Equal(0, Time.timeScale);
			Assert.Equal("PAUSED", Action);
			Run("click PauseUnpause");
			Assert.Equal(1, Time.timeScale);
			Assert.Equal("", Action);

			Run("click Options", "click PauseUnpause");
			Assert.Equal(0, Time.timeScale);
			Assert.Equal("PAUSED", Action);
			Assert.Equal(0, Engine.exceptions);
		}

		// Save and exit, then the app restarts and the menu's Continue loads the saved stage.
		void SaveExitAndContinue()
		{
			Run("click Options", "click ButtonSaveExit", "wait 0.1");
			Assert.Equal("COVERANDMAINMENU", Application.loadedLevelName);
			Assert.Equal(1, Time.timeScale);
			Start();
			Run("wait 2.1", "click buttonContinue", "wait 1");
			Assert.Equal("PLAYERVSENEMYATKDEF", Application.loadedLevelName);
		}

		[Fact]
		public void SaveAndExitThenContinueResumesTheSameChapterAndScene()
		{
			StartStage();
			// Each enemy of the line-up dies by the game's own Damage; the stage then runs past its last enemy, so the
			// save holds the next scene.
			for (int i = 0; i < GameManager.EnemiesArray.Length; i++)
			{
				EnemyBase enemy = GameObject.Find("Enemy").GetComponent<EnemyBase>();
				enemy.lifeUp = -1;
				enemy.Damage();
				Run("wait 6");
			}
			Assert.Equal(GameManager.EnemiesArray.Length, GameManager.EnemyCurrentIndex);
			SaveExitAndContinue();
			Assert.Equal("Scene 1-2", Text("ChapterSceneText"));

			// In the middle of a stage the save holds that stage.
			SaveExitAndContinue();
			Assert.Equal("Scene 1-2", Text("ChapterSceneText"));
			Assert.Equal(2, GameManager.Scene);
			Assert.Equal(1, GameManager.Chapter);
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void RetryAfterADefeatRestartsTheStage()
		{
			StartStage();
			LoseTheFight();
			Assert.Contains(Text("CantGiveUpMessage"), new[] { "You aren't gonna beat me again!", "I wont give up!", "He is too strong" });

			Run("click ButtonContinue", "wait 1");
			Assert.Equal("PLAYERVSENEMYATKDEF", Application.loadedLevelName);
			Assert.False(MenuCanvas.enabled);
			Assert.Equal(1, Time.timeScale);
			Assert.True(GameManager.isPlayerAlive);
			Assert.Equal(0, GameManager.EnemyCurrentIndex);
			Assert.Equal(1, GameManager.killedBySameEnemy);
			Assert.Equal(0, Engine.exceptions);
		}

		// The coliseum, once unlocked: the menu's coliseum button opens its shop, and leaving the shop loads the arena.
		void StartColiseum()
		{
			Start();
			GameDataManager.SaveAlreadyUnlockedColiseum();
			Run("wait 2.1", "click buttonColosseum", "wait 0.1");
			Assert.Equal("COLISEUMSHOP", Application.loadedLevelName);
			// Entering a shop saves the story too (Shop.Awake); forget that save, so that only what follows writes one.
			PlayerPrefs.DeleteKey("LastSavedDate");
			Run("click buttonExit", "wait 4");
			Assert.Equal("COLISEUM", Application.loadedLevelName);
		}

		[Fact]
		public void InTheColiseumContinueAndShopStayInTheColiseum()
		{
			StartColiseum();
			LoseTheFight();
			Run("click ButtonContinue", "wait 1");
			Assert.Equal("COLISEUM", Application.loadedLevelName);
			Assert.False(MenuCanvas.enabled);
			Assert.True(GameManager.isPlayerAlive);

			LoseTheFight();
			Run("click ButtonGotoShop", "wait 0.1");
			Assert.Equal("COLISEUMSHOP", Application.loadedLevelName);
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void InTheColiseumSaveAndExitSavesTheColiseumRecordNotTheStory()
		{
			StartColiseum();
			LoseTheFight();
			Run("click Options", "click ButtonSaveExit", "wait 0.1");
			Assert.Equal("COVERANDMAINMENU", Application.loadedLevelName);
			Assert.Equal(30, PlayerPrefs.GetInt("PlayerRank"));
			Assert.False(PlayerPrefs.HasKey("LastSavedDate"));
			Assert.Equal(0, Engine.exceptions);
		}
	}
}
