/*
 * Plays the story's ending from a last-scene save and checks what it records and shows.
 * EndingFromLastScene writes the save, continues from the menu and calls up the scene-completed
 * screen, so it needs a prior Start(). It then asserts that the ending level has loaded, and each
 * test follows with what the ending left behind: achievements, saved prefs, push channels and
 * local notifications. The normal-mode test also follows the cutscene back to the main menu.
 */
using Parse;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

namespace Tests
{
	public class EndingTests : GameTest
	{
		// A save at chapter 15 scene 4, continued from the menu. The fight is skipped: the scene-completed screen is called
		// up as the player's walk-off after the last enemy calls it, and its tap takes the game's own way on.
		static void EndingFromLastScene(GameManager.Difficulty difficulty, bool storyFinished)
		{
			// The save is written through the game's own statics and SaveGameData, so Continue
			// finds chapter 15 scene 4 with the given difficulty and story flag.
			GameManager.Chapter = 15;
			GameManager.Scene = 4;
			GameManager.GameDemand = difficulty;
			GameManager.GameStoryFinished = storyFinished;
			GameDataManager.SaveGameData();
			Run("wait 2.1", "click buttonContinue", "wait 3");
			// The notification has a null sender; the scene-completed screen is raised directly
			// instead of being reached through the fight.
			GameManager.Notifications.PostNotification(null, "ShowSceneCompletedUI");
			Run("wait 10", "touch 400 300", "wait 0.5");
			Assert.Equal("ENDINGSTORYMODE", Application.loadedLevelName);
		}

		static SpriteRenderer Sprite(string objectName)
		{
			return GameObject.Find(objectName).GetComponent<SpriteRenderer>();
		}

		[Fact]
		public void NormalEndingRollsTheCreditsAndReturnsToTheMenuWithContinuePlus()
		{
			Start();
			EndingFromLastScene(GameManager.Difficulty.NORMAL, false);
			Assert.Contains(AchievementManager.ACHIEVEMENT_BEATING_THE_GAME_IN_NORMAL_MODE, GameManager.AchievementsUnlocked);
			// After the ending, the save holds the finished-story flag and is set back to chapter
			// 1, scene 1.
			Assert.Equal(1, PlayerPrefs.GetInt("GameStoryFinished"));
			Assert.Equal(1, PlayerPrefs.GetInt("Chapter"));
			Assert.Equal(1, PlayerPrefs.GetInt("Scene"));
			Assert.Contains("BEATING_THE_GAME_IN_NORMAL_MODE", ParseInstallation.CurrentInstallation.Channels);
			// The ending leaves no local notification scheduled.
			Assert.Empty(SA_Singleton<AndroidNotificationManager>.instance.scheduled);

			GameObject player = GameObject.Find("Player");
			Run("wait 3");
			Assert.False(player.GetComponent<Animator>().enabled);	// knelt
			float kneelX = player.transform.position.x;
			Assert.False(Sprite("Wife").enabled);
			// After 22 more seconds the player has moved left of where he knelt, and the wife and
			// child are drawn.
			Run("wait 22");
			Assert.True(player.transform.position.x < kneelX);	// walking off to the left
			Assert.True(Sprite("Wife").enabled && Sprite("Child").enabled);
			Run("wait 15");
			Assert.Equal("COVERANDMAINMENU", Application.loadedLevelName);
			Assert.Equal("CONTINUE+", Text("ButtonContinue/Text"));
			// The menu after a finished story grades its camera, with saturation at 0.7.
			ColorCorrectionCurves grading = GameObject.Find("Main Camera").GetComponent<ColorCorrectionCurves>();
			Assert.True(grading.enabled);
			Assert.Equal(0.7f, grading.saturation);
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void HardEndingAfterContinuePlusUnlocksTheFromContinueAchievementsAndItsButtonRestartsTheGame()
		{
			Start();
			// The normal-mode channel is added beforehand, so the test can show the hard ending
			// removing it.
			PushNotificationsManager.AddParseChannel("BEATING_THE_GAME_IN_NORMAL_MODE");
			EndingFromLastScene(GameManager.Difficulty.HARD, true);
			// Because this save was continued after the story was finished, the from-continue
			// achievements for hard and easy unlock, and the plain hard one does not.
			Assert.Contains(AchievementManager.ACHIEVEMENT_BEATING_THE_GAME_IN_HARD_MODE_FROM_CONTINUE, GameManager.AchievementsUnlocked);
			Assert.Contains(AchievementManager.ACHIEVEMENT_BEATING_THE_GAME_IN_EASY_MODE_FROM_CONTINUE, GameManager.AchievementsUnlocked);
			Assert.DoesNotContain(AchievementManager.ACHIEVEMENT_BEATING_THE_GAME_IN_HARD_MODE, GameManager.AchievementsUnlocked);
			Assert.Contains("BEATING_THE_GAME_IN_HARD_MODE", ParseInstallation.CurrentInstallation.Channels);
			Assert.DoesNotContain("BEATING_THE_GAME_IN_NORMAL_MODE", ParseInstallation.CurrentInstallation.Channels);

			// The button restarts the game at the splash level.
			Run("click ContinuePlayingButton");
			Assert.Equal("splash", Application.loadedLevelName);
			Assert.Equal(0, Engine.exceptions);
		}
	}
}
