using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	// The main menu's jobs that stay on the menu.
	public class MenuTests : GameTest
	{
		static float SliderValue(string name) { return GameObject.Find(name).GetComponent<Slider>().value; }

		// Music off in the save mutes the menu music from the start; the sliders show the settings and change them; Options
		// clicked again while open leaves the sliders as moved; OK applies them all.
		[Fact]
		public void OptionsShowTheSavedSettingsAndTheSlidersChangeThemMusicMutingTheMenuMusic()
		{
			Start();
			PlayerPrefs.SetInt("BGMOFF", 1);
			Run("wait 2.1", "click Options");
			AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
			Assert.True(music.mute);
			Assert.Equal(new float[] { 0, 1, 1, 1 }, new[] { SliderValue("SliderBGM"), SliderValue("SliderSFX"), SliderValue("SliderVIBRATE"), SliderValue("SliderSIZE") });

			Run("slide SliderBGM 1");
			Assert.False(GameManager.BGMOFF);
			Assert.False(music.mute);
			Run("slide SliderBGM 0");
			Assert.True(GameManager.BGMOFF);
			Assert.True(music.mute);

			Run("slide SliderSFX 0", "slide SliderVIBRATE 0", "slide SliderSIZE 2.7", "click Options");
			Assert.Equal(2.7f, SliderValue("SliderSIZE"));
			Run("click ButtonOkPanelOptions");
			Assert.True(GameManager.SFXOFF);
			Assert.True(GameManager.VIBRATEOFF);
			Assert.Equal(2, GameManager.JoystickSize);
			Assert.Null(GameObject.Find("PanelGameOptions"));
			Assert.Equal(0, Engine.exceptions);
		}

		// Locked (no key, or 0) the coliseum button only opens the info panel, which OK closes; unlocked it loads the
		// coliseum shop in coliseum mode.
		[Fact]
		public void TheColiseumOpensOnlyOnceUnlockedBeforeThatItsInfoPanel()
		{
			Start();
			Run("wait 2.1", "click buttonColosseum");
			Assert.NotNull(GameObject.Find("PanelColosseum"));
			Run("click buttonOK");
			Assert.Null(GameObject.Find("PanelColosseum"));

			PlayerPrefs.SetInt("AlreadyUnlockedColiseum", 0);
			Run("click buttonColosseum");
			Assert.NotNull(GameObject.Find("PanelColosseum"));
			Assert.False(GameManager.IsGameModeColiseum);

			PlayerPrefs.SetInt("AlreadyUnlockedColiseum", 1);
			Run("click buttonColosseum");
			Assert.Equal("COLISEUMSHOP", Application.loadedLevelName);
			Assert.True(GameManager.IsGameModeColiseum);
			Assert.Equal(GameManager.GameModeEnum.COLISEUM, GameManager.gamemode);
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void OnlineInfoLeadsToTheConnectedMultiplayerPanelAndReturnGoesBack()
		{
			Start();
			Run("wait 2.1", "click buttonMultiplayerInfo");
			Assert.NotNull(GameObject.Find("PanelMultiplayerInfo"));

			Run("click buttonPanelMultiplayer");
			Assert.Null(GameObject.Find("PanelMultiplayerInfo"));
			Assert.Null(GameObject.Find("PanelOptions"));
			Assert.NotNull(GameObject.Find("PanelMultiplayer"));
			Assert.Equal("GOOGLE PLAY GAMES STATE:STATE_CONNECTED", Text("ServiceState"));

			Run("click buttonReturn");
			Assert.NotNull(GameObject.Find("PanelOptions"));
			Assert.Null(GameObject.Find("PanelMultiplayer"));
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void ShareHandsTheTextAndTheStoreLinkToTheShareIntent()
		{
			Start();
			Run("wait 2.1");
			string printed = Printed("click Share");
			Assert.Contains("share intent \"Share with friends\": Hey what’s up?!?! I was just playing this cool game called RTR", printed);
			Assert.Contains("market://details?id=com.QuavoTra.Gladiator", printed);
		}

		// The save's rank and achievement list tint the background: rank 1, hard mode finished, both; neither shows none.
		[Theory]
		[InlineData(1, false, new byte[] { 0, 0, 0, 255 })]
		[InlineData(30, true, new byte[] { 139, 52, 52, 255 })]
		[InlineData(1, true, new byte[] { 88, 96, 40, 255 })]
		[InlineData(2, false, null)]
		public void RankOneOrAFinishedHardModeTintsTheBackground(int rank, bool hardModeFinished, byte[] tint)
		{
			Start();
			PlayerPrefs.SetInt("PlayerRank", rank);
			PlayerPrefs.SetString("AchievementsUnlocked", hardModeFinished ? AchievementManager.ACHIEVEMENT_BEATING_THE_GAME_IN_HARD_MODE
				: AchievementManager.ACHIEVEMENT_BEATING_THE_GAME_IN_NORMAL_MODE);
			Run("wait 2.1");
			Assert.Equal(tint != null, GameObject.Find("RawImageFG") != null);
			GameObject bg = GameObject.Find("RawImageBG");
			if (tint == null) Assert.Null(bg);
			else
			{
				Color32 c = bg.GetComponent<RawImage>().color;
				Assert.Equal(tint, new[] { c.r, c.g, c.b, c.a });
			}
			Assert.Equal(0, Engine.exceptions);
		}
	}
}
