/*
 * Checks what the game sends to Google Play Games, Parse push channels and the Android
 * notification scheduler through GooglePlayManager, ParseInstallation and
 * AndroidNotificationManager. ContinueAtChapter restarts the app, writes a save and continues it,
 * and any menu clicks given run before the Continue. Several tests call Start() again midway: the
 * save file outlives the restart, so achievements recorded offline and the remembered connection
 * carry over, while the services' state starts again.
 */
using Parse;
using UnityEngine;
using Xunit;

namespace Tests
{
	// Google Play Games sign-in, achievements and leaderboards; push notifications.
	public class GooglePlayTests : GameTest
	{
		/// <summary>
		/// The achievement unlocked when chapter 1 starts.
		/// </summary>
		static readonly string Novicius = AchievementManager.ACHIEVEMENT_YOU_HAVE_ATTAINED_THE_NOVICIUS_TITLE;

		// A story saved at scene 1 of the chapter, continued from the menu after the given clicks: the fight stage starts.
		void ContinueAtChapter(int chapter, params string[] onTheMenu)
		{
			Start();
			// The save is written after Start(), which works because the menu reads it only after
			// the 2.1 s wait.
			SaveStory(chapter);
			Run("wait 2.1");
			Run(onTheMenu);
			Run("click buttonContinue", "wait 0.1");
		}

		[Fact]
		public void ConnectingUnlocksOnlineTheAchievementRecordedOffline()
		{
			ContinueAtChapter(1);
			// When not connected, the achievement is recorded locally and nothing goes online.
			Assert.Equal(new[] { Novicius }, GameManager.AchievementsUnlocked);
			Assert.Empty(GooglePlayManager.instance.unlockedAchievements);

			// After a restart, connecting from the menu sends the locally recorded achievement and
			// submits 30 to the top-ranks leaderboard.
			Start();
			Run("wait 2.1", "click GameCenter");
			Assert.Equal(new[] { Novicius }, GooglePlayManager.instance.unlockedAchievements);
			Assert.Equal(30, GooglePlayManager.instance.submittedScores["YOUR_LEADERBOARD_ID_TOP_RANKS"]);
			Assert.Equal("GOOGLE PLAY GAMES STATE:STATE_CONNECTED", Text("ServiceState"));
			Assert.NotNull(GameObject.Find("PanelGameCenter"));
			Assert.True(GameDataManager.GetGameCenterConnected());
			Assert.Contains("achievements shown: 1 of 16 unlocked", Printed("click ShowAchievements"));
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void TheLeaderboardShowsOnlyAfterTheLoad()
		{
			Start();
			Run("wait 2.1");
			// Before connecting, the leaderboard prints nothing and the state text reports the
			// failure.
			Assert.DoesNotContain("leaderboard", Printed("click ShowLeaderboardTopRanks"));
			Assert.Equal("Unable to show Top Ranks leaderboard...", Text("ServiceState"));

			Run("click GameCenter");
			Assert.Contains("leaderboard YOUR_LEADERBOARD_ID_TOP_RANKS shown: your score 30", Printed("click ShowLeaderboardTopRanks"));
			Assert.Equal("Loading leaderboard Top Ranks", Text("ServiceState"));
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void AStageStartSetsItsChannelAndReplacesTheLocalNotification()
		{
			ContinueAtChapter(4);
			// Starting chapter 4 adds the coliseum channel and schedules that stage's single
			// notification line.
			Assert.Contains("ALREADY_UNLOCKED_COLISEUM", ParseInstallation.CurrentInstallation.Channels);
			Assert.Equal(new[] { "RTR: We just got our freedom, are we going to stop here? Lets start my revenge!" },
				SA_Singleton<AndroidNotificationManager>.instance.scheduled.Values);

			// Leaving and continuing the same stage still leaves one notification, because the new
			// one replaces the old.
			Run("click Options", "click ButtonSaveExit", "wait 0.1", "click buttonContinue", "wait 0.1");
			Assert.Equal("PLAYERVSENEMYATKDEF", Application.loadedLevelName);
			Assert.Single(SA_Singleton<AndroidNotificationManager>.instance.scheduled);
			Assert.Equal(0, Engine.exceptions);

			// A stage with no line of its own schedules none.
			ContinueAtChapter(13);
			Assert.Empty(SA_Singleton<AndroidNotificationManager>.instance.scheduled);
		}

		[Fact]
		public void TheStartOfChapterOneWhileConnectedUnlocksItsAchievementOnlineAtOnceAndKeepsIt()
		{
			// The connection is made on the menu before Continue, so the achievement goes online
			// when the stage starts.
			ContinueAtChapter(1, "click GameCenter", "click buttonReturn");
			Assert.Equal("PLAYERVSENEMYATKDEF", Application.loadedLevelName);
			Assert.Contains(Novicius, GooglePlayManager.instance.unlockedAchievements);

			Start();
			Run("wait 2.1");
			// After a restart the local list holds the achievement once.
			Assert.Equal(new[] { Novicius }, GameManager.AchievementsUnlocked);
			Assert.Equal(0, Engine.exceptions);
		}

		// A connection is remembered, so a later new game reconnects without asking; a disconnect forgets it.
		[Fact]
		public void TheConnectionIsRememberedUntilADisconnectSoANewGameAsksAgain()
		{
			Start();
			Run("wait 2.1", "click GameCenter");
			Start();
			Run("wait 2.1");
			// A remembered connection lets New Game go on without the login dialog.
			Assert.DoesNotContain("dialog", Printed("click buttonNewGame"));
			Assert.Equal("GOOGLE PLAY GAMES STATE: STATE_CONNECTED", Text("ServiceState"));

			Assert.Contains("message \"Google Play Games Logout\"", Printed("click Options", "click GameCenterDisconnect"));
			Assert.Equal("GOOGLE PLAY GAMES STATE: STATE_DISCONNECTED", Text("ServiceState"));
			Assert.False(GameDataManager.GetGameCenterConnected());
			Assert.Contains("dialog \"Google Play Games Login\"", Printed("click buttonNewGame"));
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void SigningInAfterAReturnToTheMenuReachesOnlyTheLiveMenu()
		{
			ContinueAtChapter(4);
			// After Save & Exit, the GameCenter click on the menu updates the state text of the
			// menu now showing.
			Run("click Options", "click ButtonSaveExit", "wait 0.1", "click GameCenter");
			Assert.Equal("GOOGLE PLAY GAMES STATE:STATE_CONNECTED", Text("ServiceState"));
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void TheRankingChannelFollowsTheRankBand()
		{
			Start();
			GameManager.PlayerRank = 15;
			// Rank 15 gives two channels. Rank 1 then replaces them with only the top-one channel.
			PushNotificationsManager.AddParseChannelRanking(GameManager.PlayerRank);
			Assert.Equal(new[] { "RANKING_GREATER_THAN_10", "RANKING_GREATER_THAN_2" }, ParseInstallation.CurrentInstallation.Channels);
			GameManager.PlayerRank = 1;
			PushNotificationsManager.AddParseChannelRanking(GameManager.PlayerRank);
			Assert.Equal(new[] { "RANKING_TOP_ONE" }, ParseInstallation.CurrentInstallation.Channels);
		}
	}
}
