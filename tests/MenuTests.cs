using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	// Issue 3: the main menu's jobs that stay on the menu.
	public class MenuTests : GameTest
	{
		static float SliderValue(string name) { return GameObject.Find(name).GetComponent<Slider>().value; }

		[Fact]
		public void OptionsShowTheSettingsAndTheSlidersChangeThemMusicOffMutingTheMenuMusic()
		{
			Start();
			Run("wait 2.1", "click Options");
			Assert.Equal(new float[] { 1, 1, 1, 1 }, new[] { SliderValue("SliderBGM"), SliderValue("SliderSFX"), SliderValue("SliderVIBRATE"), SliderValue("SliderSIZE") });

			AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
			Run("slide SliderBGM 0");
			Assert.True(GameManager.BGMOFF);
			Assert.True(music.mute);
			Run("slide SliderBGM 1");
			Assert.False(music.mute);

			Run("slide SliderSFX 0", "slide SliderVIBRATE 0", "slide SliderSIZE 2.7", "click ButtonOkPanelOptions");
			Assert.True(GameManager.SFXOFF);
			Assert.True(GameManager.VIBRATEOFF);
			Assert.Equal(2, GameManager.JoystickSize);
			Assert.False(GameManager.BGMOFF);
			Assert.Null(GameObject.Find("PanelGameOptions"));
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void OpeningOptionsWhileOpenLeavesTheSlidersAsMoved()
		{
			Start();
			Run("wait 2.1", "click Options", "slide SliderSIZE 2.7", "click Options");
			Assert.Equal(2.7f, SliderValue("SliderSIZE"));
			Assert.Equal(2, GameManager.JoystickSize);
		}

		[Fact]
		public void MusicOffInTheSaveStartsTheMenuMutedAndOptionsShowIt()
		{
			Start();
			PlayerPrefs.SetInt("BGMOFF", 1);
			Run("wait 2.1", "click Options");
			Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().mute);
			Assert.Equal(0f, SliderValue("SliderBGM"));
		}

		[Fact]
		public void TheLockedColiseumOnlyShowsItsInfoPanelWhichOkCloses()
		{
			Start();
			Run("wait 2.1", "click buttonColosseum");
			Assert.NotNull(GameObject.Find("PanelColosseum"));
			Run("click buttonOK");
			Assert.Null(GameObject.Find("PanelColosseum"));

			PlayerPrefs.SetInt("AlreadyUnlockedColiseum", 0);
			Run("click buttonColosseum");
			Assert.NotNull(GameObject.Find("PanelColosseum"));
			Assert.Equal("COVERANDMAINMENU", Application.loadedLevelName);
			Assert.False(GameManager.IsGameModeColiseum);
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void TheUnlockedColiseumSetsColiseumModeAndLoadsTheColiseumShop()
		{
			Start();
			PlayerPrefs.SetInt("AlreadyUnlockedColiseum", 1);
			Run("wait 2.1", "click buttonColosseum");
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

		// The save's rank and achievement list tint the background.
		[Theory]
		[InlineData(1, false, 0, 0, 0)]
		[InlineData(30, true, 139, 52, 52)]
		[InlineData(1, true, 88, 96, 40)]
		public void RankOneOrAFinishedHardModeTintsTheBackground(int rank, bool hardModeFinished, byte r, byte g, byte b)
		{
			Start();
			PlayerPrefs.SetInt("PlayerRank", rank);
			if (hardModeFinished) PlayerPrefs.SetString("AchievementsUnlocked", AchievementManager.ACHIEVEMENT_BEATING_THE_GAME_IN_HARD_MODE);
			Run("wait 2.1");
			Assert.NotNull(GameObject.Find("RawImageFG"));
			Color32 tint = GameObject.Find("RawImageBG").GetComponent<RawImage>().color;
			Assert.Equal(new byte[] { r, g, b, 255 }, new[] { tint.r, tint.g, tint.b, tint.a });
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void AnyOtherRankWithoutTheHardModeLeavesTheBackgroundUntinted()
		{
			Start();
			PlayerPrefs.SetInt("PlayerRank", 2);
			PlayerPrefs.SetString("AchievementsUnlocked", AchievementManager.ACHIEVEMENT_BEATING_THE_GAME_IN_NORMAL_MODE);
			Run("wait 2.1");
			Assert.Null(GameObject.Find("RawImageBG"));
			Assert.Null(GameObject.Find("RawImageFG"));
		}
	}
}
