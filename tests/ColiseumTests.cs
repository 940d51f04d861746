/*
 * Tests the coliseum by playing through it: each test starts the game with Start, steps through
 * scenes with Run commands (clicks on named objects, screen touches, waits in seconds), sets
 * GameManager or component fields directly where an outcome must be forced, and then reads shown
 * texts, PlayerPrefs and component fields. Rank 1 is the best rank and 30 the lowest, and the
 * shown level is the saved class plus one. Most tests end by requiring Engine.exceptions to be
 * zero.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	// The coliseum's unlock, its shop, a ranked fight and the class and rank it changes.
	public class ColiseumTests : GameTest
	{
		// Reaching chapter 4 unlocks the coliseum; back in the menu its shop opens, with these coins.
		void ColiseumShopWith(int coins)
		{
			Start();
			Run("wait 2.1");
			GameManager.Chapter = 4;
			Application.LoadLevel("PLAYERVSENEMYATKDEF");
			Run("wait 0.1", "click ShowRateUsNotReally", "click HideRateUsNotReally", "click Options", "click ButtonSaveExit", "wait 0.1");
			GameManager.Coins = coins;
			Run("click buttonColosseum", "wait 3");
			Assert.Equal("COLISEUMSHOP", Application.loadedLevelName);
		}

		static Button Weapon(int i)
		{
			return GameObject.Find("ColiseumWeapon" + i).GetComponent<Button>();
		}

		[Fact]
		public void BuyingAWeaponTakesItsPriceLocksTheWeaponsUpToItAndArmsThePlayer()
		{
			ColiseumShopWith(500);
			Run("click buttonColiseumWeapon ColiseumWeapon3");
			Assert.Equal("Cost 300G", Text("InfoCost"));
			Assert.Equal("Damage +25", Text("InfoEffect"));
			Run("click buttonBuy");
			// 500 coins less the 300G shown in InfoCost leave 200.
			Assert.Equal(200, GameManager.Coins);
			Assert.Equal(3, GameManager.currentColiseumWeapon);
			// Every weapon up to the one bought is locked, while the next one, weapon 4, stays
			// buyable.
			Assert.False(Weapon(1).interactable || Weapon(2).interactable || Weapon(3).interactable);
			Assert.True(Weapon(4).interactable);
			Assert.Equal("enemyShields_3", GameObject.Find("Player").transform.Find("Shield").GetComponent<SpriteRenderer>().sprite.name);

			Run("click buttonExit", "wait 4");
			Assert.Equal("COLISEUM", Application.loadedLevelName);
			// The +25 from InfoEffect becomes the player's weaponsAttackPower once the fight scene
			// has loaded.
			Assert.Equal(25, GameObject.Find("Player").GetComponent<PlayerBase>().weaponsAttackPower);
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void AStoreBoughtWeaponIsGrantedAndTheShopLocksItsButton()
		{
			ColiseumShopWith(0);
			Run("click OpenPanelInAppPurchase");
			Assert.Equal("$0.99", Text("WeaponNextCostLabel"));
			AndroidInAppPurchaseManager.PayNextPurchase();
			// With zero coins, weapon 1 is expected to come from this click, with PayNextPurchase
			// called before it.
			Run("click PurchaseNextColiseumWeapon");
			Assert.Equal(1, GameManager.currentColiseumWeapon);
			Assert.False(Weapon(1).interactable);
			Assert.True(Weapon(2).interactable);
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void AWonFightRaisesTheClassAndTheRankSavesThemAndATouchGoesBackToTheShop()
		{
			ColiseumShopWith(0);
			// 190 points going in and 205/200 expected after the win means the fight adds 15
			// points, against a 200-point target for the class the fight starts in.
			GameManager.DamagePoints = 190;
			Run("click buttonExit", "wait 4");
			EnemyBase enemy = Object.FindObjectOfType<EnemyBase>();
			// The test takes the player's rank to be 30 here, so rankUp is how far above the
			// player the enemy stands; an enemy at 28 gives rankUp 2, and after the win the saved
			// PlayerRank must be 28, the enemy's own rank.
			int rankUp = 30 - enemy.enemyRank;
			Assert.InRange(rankUp, 1, 3);
			// A spear that reaches the player's head knocks the helmet off, a second before the win puts it back on.
			PlayerBase player = GameObject.Find("Player").GetComponent<PlayerBase>();
			player.lifeUp = 1;
			GameManager.Notifications.PostNotification(new AtkInfo(1, 10, player.transform.position), "HitUpByEnemy");
			Assert.False(player.hasHelmetArmor);
			Run("wait 1.1");
			// The enemy is executed after 15 hits to the head.
			GameManager.HitUpCounter = 15;
			enemy.diedFatalityUp = true;
			enemy.AfterFatality();
			Run("wait 12");
			// The points are shown against the class the fight started in, then the class rises.
			Assert.Equal("205/200", Text("DamagePoints"));
			Assert.Contains("Level UP to 2", Text("Difficulty"));
			Assert.Equal("Kills 1", Text("KillsPoints"));
			Assert.Equal("1", Text("UpperExec"));
			Assert.Equal(1, PlayerPrefs.GetInt("CurrentClass"));
			Assert.Equal(30 - rankUp, PlayerPrefs.GetInt("PlayerRank"));
			Assert.Equal(205, PlayerPrefs.GetInt("DamagePoints"));
			Assert.Contains("RANKING_GREATER_THAN_20", Parse.ParseInstallation.CurrentInstallation.Channels);
			Assert.True(player.hasHelmetArmor);
			Assert.Null(player.transform.Find("Helmet").GetComponent<Rigidbody2D>());

			// A touch at (100, 100) after the results goes back to the shop, where the raised
			// class shows 75/75 life.
			Run("touch 100 100", "wait 0.5");
			Assert.Equal("COLISEUMSHOP", Application.loadedLevelName);
			Assert.Equal("75/75", Text("LifeUpText"));
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void LosingToALowerRankedEnemyCostsTheRankDifference()
		{
			ColiseumShopWith(0);
			GameManager.PlayerRank = 10;
			Run("click buttonExit", "wait 4");
			EnemyBase enemy = Object.FindObjectOfType<EnemyBase>();
			enemy.enemyRank = 12;
			PlayerBase player = GameObject.Find("Player").GetComponent<PlayerBase>();
			player.lifeUp = -1;
			player.Damage();
			// Losing at rank 10 to an enemy ranked 12 moves the player down by the gap of 2, to
			// rank 12.
			Assert.Equal(12, GameManager.PlayerRank);
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void ThePickedEnemysRankIsNearThePlayersWithinOneToThirty()
		{
			Start();
			GameManager.IsGameModeColiseum = true;
			GameObject enemy = Object.Instantiate(Resources.Load<GameObject>("Enemies/ATKDEF"));
			EnemyBase e = enemy.transform.Find("Enemy").GetComponent<EnemyBase>();
			foreach (int rank in new[] { 30, 15, 1 })
			{
				GameManager.PlayerRank = rank;
				for (int i = 0; i < 200; i++)
				{
					Enemies.AssignRank(enemy);
					// For rank 30 the bounds are 27..30, and the NotEqual check narrows that to
					// 27..29; for rank 1 they are 1..2, which leaves only 2; rank 15 allows
					// 12..16, including 15 itself.
					Assert.InRange(e.enemyRank, System.Math.Max(1, rank - 3), System.Math.Min(30, rank + 1));
					if (rank != 15) Assert.NotEqual(rank, e.enemyRank);
					Assert.Equal(rank - e.enemyRank, GameManager.RankDifference);
				}
			}
		}

		[Fact]
		public void CoinsGrowAsTheEnemysRankGetsBetterAndMultiplyByTheRankGap()
		{
			Start();
			GameManager.IsGameModeColiseum = true;
			GameObject enemy = Object.Instantiate(Resources.Load<GameObject>("Enemies/ATKDEF"));
			EnemyBase e = enemy.transform.Find("Enemy").GetComponent<EnemyBase>();
			int[] ranks = { 26, 25, 16, 11, 6, 4, 3, 2, 1 };
			int[] coins = { 10, 50, 100, 200, 300, 400, 800, 1200, 1200 };
			for (int i = 0; i < ranks.Length; i++)
			{
				e.enemyRank = ranks[i];
				GameManager.RankDifference = 0;
				Enemies.SetCoins(enemy, 1, 1);
				// With no rank gap, rank 26 pays 10 and rank 25 pays 50, while the best ranks, 2
				// and 1, both pay 1200.
				Assert.Equal(coins[i], e._coinsToDrop);
			}
			e.enemyRank = 3;
			GameManager.RankDifference = 2;
			Enemies.SetCoins(enemy, 1, 1);
			// Rank 3 pays 800 with no gap; a gap of 2 doubles that to 1600.
			Assert.Equal(1600, e._coinsToDrop);
		}

		[Fact]
		public void TheColiseumRecordSurvivesARestart()
		{
			Start();
			GameManager.currentClass = 2;
			GameManager.PlayerRank = 17;
			GameManager.DamagePoints = 640;
			GameManager.KillsPoints = 9;
			GameManager.currentColiseumWeapon = 4;
			GameDataManager.SaveColiseumData();
			GameDataManager.SaveAlreadyUnlockedColiseum();

			Start();
			// The coliseum button works here although chapter 4 is never reached again, so the
			// unlock has to come from the saved flag.
			Run("wait 2.1", "click buttonColosseum", "wait 1", "click buttonExit", "wait 4");
			Assert.Equal("COLISEUM", Application.loadedLevelName);
			Assert.Equal("Rank 17", Text("ChapterSceneText"));
			Assert.Equal("Level 3", Text("Difficulty"));
			// Class 2 shows as Level 3 with a 900-point target.
			Assert.Equal("640/900", Text("DamagePoints"));
			Assert.Equal("Kills 9", Text("KillsPoints"));
			Assert.Equal("100/100", Text("LifeUpText"));
			// Weapon 4 gives 32 attack power, against 25 for weapon 3.
			Assert.Equal(32, GameObject.Find("Player").GetComponent<PlayerBase>().weaponsAttackPower);
			Assert.Equal(0, Engine.exceptions);
		}
	}
}
