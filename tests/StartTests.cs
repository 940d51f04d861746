/*
 * After Start, the splash gives way to the main menu within 2.1 seconds. Continue appears only
 * after SaveGameData has written a save and the game is restarted.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class StartTests : GameTest
	{
		[Fact]
		public void SplashLeadsToTheMenuWhoseContinueShowsOnlyWithASave()
		{
			Start();
			Assert.Equal("splash", Application.loadedLevelName);
			Run("wait 2.1");
			Assert.Equal("COVERANDMAINMENU", Application.loadedLevelName);
			Assert.Equal("All game data loaded.", Text("ServiceState"));
			Assert.Null(GameObject.Find("ButtonContinue"));

			GameDataManager.SaveGameData();
			Start();
			Run("wait 2.1");
			Assert.NotNull(GameObject.Find("ButtonContinue"));
			Assert.Equal(0, Engine.exceptions);
		}
	}
}
