/*
 * Fights the stage through scripted input and reads the results back from the scene and from
 * GameManager's statics. Continue writes the story, the gear level and each zone's life into the
 * save before Start(), so the menu's Continue loads them. A test may call Continue again to
 * restart the app on the same save file; each call overwrites what the last one wrote. Prefs set
 * before Continue, such as an execution level, go into that same file.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class FightTests : GameTest
	{
		// Starts the app on a story save (chapter, scene, gear level, life left in the helmet zone) and continues it
		// from the main menu.
		void Continue(int chapter, int scene, int level, int lifeUp = -1)
		{
			SaveStory(chapter, scene);
			foreach (string piece in new[] { "Helmet", "Torso", "Legs", "SwordShield" })
				PlayerPrefs.SetInt("Current" + piece + "Level", level);
			// A negative lifeUp takes the helmet table's value for the level. Continue(2, 1, 0, 0)
			// saves 0, and Continue(2, 1, 14) saves HelmetLevel[14].
			PlayerPrefs.SetInt("CurrentLifeUp", lifeUp < 0 ? GameManager.HelmetLevel[level] : lifeUp);
			PlayerPrefs.SetInt("CurrentLifeMed", GameManager.TorsoLevel[level]);
			PlayerPrefs.SetInt("CurrentLifeDwn", GameManager.LegsLevel[level]);
			Start();
			// No wait follows the click, so each test waits on its own terms.
			Run("wait 2.1", "click buttonContinue");
		}

		static PlayerBase Player() { return GameObject.Find("Player").GetComponent<PlayerBase>(); }
		static GameObject Enemy() { return GameObject.Find("Enemy"); }
		static string Action() { return GameObject.Find("ACTION").GetComponent<GUIText>().text; }
		/// <summary>
		/// Reads the TextInfo child of a status text object, as GameManager's statusTextFromPlayer
		/// or statusTextFromEnemy.
		/// </summary>
		static string Status(GameObject statusText) { return statusText.transform.Find("TextInfo").GetComponent<UnityEngine.UI.Text>().text; }
		static bool Enabled(string canvas) { return GameObject.Find(canvas).GetComponent<Canvas>().enabled; }

		[Fact]
		public void AChapter2StageIsWonWithItsCoinsAndTheSceneCompletedCanvas()
		{
			Continue(2, 1, 14);
			// The stick is held right, so the player keeps walking on between fights.
			Run("axis Horizontal 1");
			// Each round of three blows takes 1.2 s of game time, and the loop stops at 100 rounds
			// or as soon as ACTION shows any text.
			for (int i = 0; i < 100 && Action() == ""; i++)
				Run("press AtkMed", "wait 0.4", "press AtkDwn", "wait 0.4", "press AtkUp", "wait 0.4");
			Assert.Equal("Scene Completed!", Action());
			// The three execution counters together come to 3, whatever zones the executions fell
			// in.
			Assert.Equal(3, GameManager.PlayerScore["CounterExecutionsUP"] + GameManager.PlayerScore["CounterExecutionsMED"] + GameManager.PlayerScore["CounterExecutionsDWN"]);
			WaitUntil(() => Enabled("CanvasSceneCompleted"), 15);
			Assert.True(Enabled("CanvasSceneCompleted"));
			// The player has walked off to x 15 or beyond by the time the canvas shows.
			Assert.True(GameObject.Find("Player").transform.position.x >= 15);
			// Each of the three foes drops a third of the chapter's sword price (40): 13 coins that fly to the counter.
			Assert.Equal(39, GameManager.Coins);
			Assert.Equal("39", Text("CoinsText"));
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void ThePlayersDeathSlowsTimeAndOpensTheCantGiveUpMenu()
		{
			// The last scene was left with no life in the helmet zone: the enemy's first blow there kills.
			Continue(2, 1, 0, 0);
			Run("axis Horizontal 1");
			WaitUntil(() => Player().isDeath, 30);
			// A death sets the time scale to 0.35, and the menu is still closed at that moment.
			Assert.Equal(0.35f, Time.timeScale);
			Assert.False(Enabled("CanvasInGameMenu"));
			WaitUntil(() => Enabled("CanvasInGameMenu"), 20);
			// The menu opens only once the player has fallen to y -10 or below.
			Assert.True(Player().transform.position.y <= -10);
			Assert.Contains(Text("CantGiveUpMessage"), new[] { "You aren't gonna beat me again!", "I wont give up!", "He is too strong" });
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void ContinueResumesTheSavedStageCappedAtChapter15Scene4()
		{
			Continue(3, 2, 0);
			Assert.Equal("PLAYERVSENEMYATKDEF", Application.loadedLevelName);
			Assert.Equal("Scene 3-2", Text("ChapterSceneText"));
			// The enemy's parent object names the stage's enemy setup, here MOVE_BACK_FWD_1.
			Assert.Equal("MOVE_BACK_FWD_1", Enemy().transform.parent.name);
			Assert.Equal(0, Engine.exceptions);

			// A save past the last stage is shown and played as 15-4, against the boss setup.
			Continue(16, 2, 0);
			Assert.Equal("Scene 15-4", Text("ChapterSceneText"));
			Assert.Equal("BOSSATKDEF_1", Enemy().transform.parent.name);
			Assert.Equal(0, Engine.exceptions);

			// Chapter 14's foes wear the late chapters' gear (shields 12 to 14), not the first of everything.
			Continue(14, 1, 0);
			string shield = Enemy().transform.Find("Shield").GetComponent<SpriteRenderer>().sprite.name;
			// The shield number is parsed from the text after the first underscore of the sprite
			// name: name_13 gives 13.
			Assert.InRange(int.Parse(shield.Substring(shield.IndexOf('_') + 1)), 12, 14);
		}

		[Fact]
		public void TheRateUsPanelPausesScene1OfChapter4UntilClosedAndTheRatingIsRemembered()
		{
			Continue(4, 1, 0);
			Assert.NotNull(GameObject.Find("PanelRateUs"));
			float x = Enemy().transform.position.x;
			Run("wait 1");
			// The enemy has not moved in one second, which shows the panel pauses the fight.
			Assert.Equal(x, Enemy().transform.position.x);
			Run("click ShowRateUsYES");
			Assert.Null(GameObject.Find("PanelRateUs"));
			Assert.NotNull(GameObject.Find("PanelRateUsYES"));
			// Printed runs the click and returns the console output it produced, and the click
			// also closes the YES panel.
			Assert.Contains("page opened: market://details?id=com.QuavoTra.Gladiator", Printed("click OpenAppRatingPage"));
			Assert.Null(GameObject.Find("PanelRateUsYES"));
			Run("wait 1");
			// Once the panel is closed, the enemy moves left again.
			Assert.True(Enemy().transform.position.x < x);

			Continue(4, 1, 0);
			Assert.Null(GameObject.Find("PanelRateUs"));
			// On a second visit the panel stays away and time runs at normal speed.
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void AGuardInTheZoneTheDefenseHelperShowsBlocksTheBlowWithSparks()
		{
			Continue(2, 1, 0);
			Run("axis Horizontal 1", "wait 9.5");
			PlayerBase player = Player();
			Transform helper = player.transform.Find("DefenseHelper");
			WaitUntil(() => helper.GetComponent<SpriteRenderer>().enabled, 20);
			// The vertical axis is set to the helper's local y, so the guard goes into the zone
			// the helper points at.
			Run("axis Vertical " + helper.localPosition.y, "wait 1");
			// The blow took no life: the three zones still hold 5, 6 and 5.
			Assert.Equal(new[] { 5, 6, 5 }, new[] { player.lifeUp, player.lifeMed, player.lifeDwn });
			Assert.Equal("Block", Status(GameManager.statusTextFromPlayer));
			Assert.True(GameManager.sparksFromPlayer.GetComponent<ParticleSystem>().particleCount > 0);
			Assert.Equal(0, Engine.exceptions);
		}

		// Just after the enemy takes a guard, a blow to that zone is blocked; once its shield has shaken it stands at the
		// guard's place again.
		[Fact]
		public void ABlockedBlowShakesTheShieldBackToItsGuard()
		{
			Continue(2, 1, 14);
			Run("axis Horizontal 1");
			EnemyBase enemy = Enemy().GetComponent<EnemyBase>();
			Transform shield = enemy.transform.Find("Shield");
			int blocks = 0;
			// At most 20 attempts are made to collect 3 blocks, since a blow can also land after
			// the guard has moved.
			for (int tries = 0; tries < 20 && blocks < 3; tries++)
			{
				// This waits for the moment just after the enemy has taken a guard in one zone.
				WaitUntil(() => enemy.currentTimeForDefend < 0.05f && (enemy.isDefUp || enemy.isDefMed || enemy.isDefDwn), 5);
				Vector3 guard = shield.localPosition;
				Run("press " + (enemy.isDefUp ? "AtkUp" : enemy.isDefMed ? "AtkMed" : "AtkDwn"), "wait 0.4");
				// A blow that is not reported as Block does not count, and the loop tries again.
				if (Status(GameManager.statusTextFromEnemy) != "Block") continue;
				blocks++;
				Run("wait 0.6");
				Assert.InRange(Vector3.Distance(guard, shield.localPosition), 0, 0.001f);
			}
			Assert.Equal(3, blocks);
			Assert.Equal(0, Engine.exceptions);
		}

		// A thrown spear struck on its way, before it reaches the shield, stops there, falls and is gone a second later.
		[Fact]
		public void ASpearStruckOnItsWayFallsAndIsGone()
		{
			Continue(2, 2, 14);
			Spear spear = null;
			// The lambda assigns spear itself, so the test keeps the first spear found once it has
			// come left of x 3.5.
			WaitUntil(() => (spear = Object.FindObjectOfType<Spear>()) != null && spear.transform.position.x < 3.5f, 10);
			Assert.True(spear.throwup);
			Run("press AtkUp", "wait 0.5");
			// The struck spear stops to the right of the player's shield, before reaching it.
			Assert.True(spear.transform.position.x > Player().transform.Find("Shield").position.x);
			Run("wait 1");
			// Unity's == operator treats a destroyed object as equal to null.
			Assert.True(spear == null);
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void AHitFromOutOfReachMisses()
		{
			Continue(2, 1, 14);
			WaitUntil(() => Enemy().transform.position.x < 2, 15);
			Run("press AtkUp", "wait 0.5");
			Assert.Equal("Miss", Status(GameManager.statusTextFromEnemy));
			// The missed blow takes no life: the enemy's upper zone stays at 13.
			Assert.Equal(13, Enemy().GetComponent<EnemyBase>().lifeUp);
			Assert.Equal(0, Engine.exceptions);
		}

		// The execution's camera shake ends with the camera back in its pose.
		[Fact]
		public void AtExecutionLevel3TheExecutedEnemyIsCutInTwo()
		{
			// Set before Continue, so it goes into the save the stage loads.
			PlayerPrefs.SetFloat("LevelExecutionsMED", 3);
			Continue(2, 1, 14);
			Run("axis Horizontal 1", "wait 9");
			Transform root = Enemy().transform.parent;
			GameObject body = root.Find("Enemy").gameObject;
			// Mid blows repeat, 60 at most, until the enemy's body is deactivated by the
			// execution.
			for (int i = 0; i < 60 && body.activeSelf; i++)
				Run("press AtkMed", "wait 0.4");
			Assert.False(body.activeSelf);
			Assert.Equal(0.5f, Time.timeScale);
			int pieces = 0;
			foreach (Transform child in root)
				if (child.name == "Enemy" && child.gameObject.activeSelf && child.GetComponent<Rigidbody2D>() != null) pieces++;
			Assert.Equal(2, pieces);
			Assert.Equal(1f, GameManager.PlayerScore["CounterExecutionsMED"]);
			// Once the next enemy is current, time is back at normal speed.
			WaitUntil(() => GameManager.EnemyCurrentIndex == 1, 10);
			Assert.Equal(1f, Time.timeScale);
			Transform cam = GameObject.Find("Main Camera").transform;
			Assert.Equal(new[] { 0f, 0f, -10f, 0f, 0f, 0f, 1f }, new[] { cam.position.x, cam.position.y, cam.position.z, cam.rotation.x, cam.rotation.y, cam.rotation.z, cam.rotation.w });
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void AZoneBroughtTo0DropsItsArmour()
		{
			// A helmet zone with 1 life empties on the first blow there.
			Continue(2, 1, 0, 1);
			Run("axis Horizontal 1", "wait 1");
			PlayerBase player = Player();
			Transform helmet = player.transform.Find("Helmet");
			WaitUntil(() => player.lifeUp == 0, 30);
			Assert.Equal("0/5", player.transform.Find("LifeTexts/LifeUpText").GetComponent<UnityEngine.UI.Text>().text);
			Assert.False(player.hasHelmetArmor);
			float y = helmet.position.y;
			Run("wait 0.5");
			// Within half a second the dropped helmet has fallen more than 0.5 units.
			Assert.True(helmet.position.y < y - 0.5f);
			Assert.Equal(0, Engine.exceptions);
		}
	}
}
