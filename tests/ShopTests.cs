/*
 * Sets up a story game directly, loads the stage or shop scene, and checks coins, armour levels
 * and lives through the screen texts, the GameManager fields and the save. StoryAt must run first:
 * it starts the game and loads the save, then overwrites chapter, scene, coins and the three
 * lives. Load then enters a scene and waits for it to settle.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	// The scene-completed screen, the arms and armour shop, and the progress they save.
	public class ShopTests : GameTest
	{
		// A story game at chapter/scene with these coins, whose player left the last stage with these lives.
		void StoryAt(int chapter, int scene, int coins, int lifeUp, int lifeMed, int lifeDwn)
		{
			// Start, then LoadGameData, so the values below replace whatever the save held rather
			// than being replaced by it.
			Start();
			GameDataManager.LoadGameData();
			GameManager.Chapter = chapter;
			GameManager.Scene = scene;
			GameManager.Coins = coins;
			// The chained assignment puts each life in both the GameManager field and the save
			// key, so the scene and a later restart agree.
			PlayerPrefs.SetInt("CurrentLifeUp", GameManager.currentLifeUp = lifeUp);
			PlayerPrefs.SetInt("CurrentLifeMed", GameManager.currentLifeMed = lifeMed);
			PlayerPrefs.SetInt("CurrentLifeDwn", GameManager.currentLifeDwn = lifeDwn);
		}

		static void Load(string scene)
		{
			Application.LoadLevel(scene);
			// The wait lets the scene's own start-up run; the assertion after it checks the scene
			// did not hand over to another one.
			Run("wait 2.5");
			Assert.Equal(scene, Application.loadedLevelName);
		}

		[Fact]
		public void TheCompletedScreenCountsTheStageAndATouchOpensTheShopAtTheNextScene()
		{
			// Starting at 1-4, the touch below leads to 2-1, and chapter 2 is written to the save.
			StoryAt(1, 4, 0, 5, 6, 5);
			Load("PLAYERVSENEMYATKDEF");
			// Set before the fatality so that the completed screen reports LevelDamageUP as 1 and
			// shows the NewUpperDamage text.
			GameManager.HitUpCounter = 80;
			// The stage's only enemy is executed: it falls, Game runs out of enemies and the player walks off.
			GameManager.EnemyCurrentIndex = GameManager.EnemiesArray.Length - 1;
			Object.FindObjectOfType<EnemyBase>().AfterFatality();
			Run("wait 12");
			Assert.True(GameObject.Find("CanvasSceneCompleted").GetComponent<Canvas>().enabled);
			Assert.Equal(1f, GameManager.PlayerScore["LevelDamageUP"]);
			Assert.True(GameObject.Find("NewUpperDamage").GetComponent<UnityEngine.UI.Text>().enabled);
			Assert.True(GameObject.Find("TapToContinue").GetComponent<UnityEngine.UI.Text>().enabled);

			Run("touch 100 100", "wait 0.5");
			Assert.Equal("ARMSANDARMORSHOP", Application.loadedLevelName);
			Assert.Equal(2, GameManager.Chapter);
			Assert.Equal(1, GameManager.Scene);
			Assert.Equal(2, PlayerPrefs.GetInt("Chapter"));
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void BuyingATorsoTakesItsPriceRaisesItsLevelAndTheNewTorsoStaysOnThePlayer()
		{
			StoryAt(2, 1, 100, 5, 6, 5);
			Load("ARMSANDARMORSHOP");
			Run("click buttonTorso");
			Assert.Equal("Cost 15G", Text("InfoCost"));
			Assert.True(GameObject.Find("ButtonBuy").GetComponent<UnityEngine.UI.Button>().interactable);
			Run("click buttonBuy", "wait 2");
			// The torso costs 15G, so 100 - 15 leaves 85. The level-1 torso raises the middle life
			// to 13/13, against 6 at level 0.
			Assert.Equal(85, GameManager.Coins);
			Assert.Equal("85", GameObject.Find("CoinsText").GetComponent<TextMesh>().text);
			Assert.Equal(1, GameManager.currentTorsoLevel);
			Assert.Equal("13/13", Text("LifeMedText"));
			// The body has moved on to other frames since: the torso follows them from the new sheet.
			Assert.StartsWith("torso2_", GameObject.Find("Player").transform.Find("Torso").GetComponent<SpriteRenderer>().sprite.name);
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void ARepairAddsAFifthOfThePiecesArmourForAFifthOfItsPrice()
		{
			StoryAt(2, 1, 50, 5, 1, 5);
			GameManager.currentTorsoLevel = 3;
			Load("ARMSANDARMORSHOP");
			// The level-3 torso holds 27, and the middle life was set to 1.
			Assert.Equal("1/27", Text("LifeMedText"));
			Run("click buttonRepair");
			Assert.NotNull(GameObject.Find("PanelHowToRepair"));
			Run("click ClosePanelHowToRepair", "click buttonFixMed");
			// A fifth of 27 is 5.4, shown as +5. Repairing takes 50 to 38 coins (50 - 12) and the
			// middle life from 1 to 6.
			Assert.Equal("Cost 12G", Text("InfoCost"));
			Assert.Equal("Effect +5", Text("InfoEffect"));
			Run("click buttonRepair");
			Assert.Equal("6/27", Text("LifeMedText"));
			Assert.Equal(38, GameManager.Coins);
			Assert.Equal(6, GameManager.currentLifeMed);
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void BuyIsRefusedWhenTheCoinsDoNotCoverThePrice()
		{
			StoryAt(2, 1, 10, 5, 6, 5);
			Load("ARMSANDARMORSHOP");
			Run("click buttonSwordShield");
			Assert.Equal("Cost 20G", Text("InfoCost"));
			// 10 coins are below the 20G price, so the button is disabled, the click only reports
			// that, and neither the coins nor the level change.
			Assert.False(GameObject.Find("ButtonBuy").GetComponent<UnityEngine.UI.Button>().interactable);
			Assert.Contains("not interactable", Printed("click buttonBuy"));
			Assert.Equal(10, GameManager.Coins);
			Assert.Equal(0, GameManager.currentSwordShieldLevel);
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void LeavingTheShopStoresTheLivesAndTheNextStageLoads()
		{
			StoryAt(2, 1, 0, 5, 4, 5);
			Load("ARMSANDARMORSHOP");
			Run("click buttonExit", "wait 4");
			Assert.Equal("PLAYERVSENEMYATKDEF", Application.loadedLevelName);
			Assert.Equal("Scene 2-1", Text("ChapterSceneText"));
			Assert.Equal(4, PlayerPrefs.GetInt("CurrentLifeMed"));
			// The middle life of 4 set in StoryAt carries into the next stage, out of the level-0
			// torso's 6.
			Assert.Equal("4/6", Text("LifeMedText"));
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void AfterARestartContinueResumesAtTheSavedSceneWithTheCoinsAndGear()
		{
			StoryAt(3, 2, 40, 5, 6, 5);
			GameManager.currentHelmetLevel = 2;
			// After this load, the only step before the restart is Start, so Continue relies on
			// the shop scene having kept scene 3-2, the 40 coins and helmet level 2.
			Load("ARMSANDARMORSHOP");

			Start();
			Run("wait 2.1", "click buttonContinue", "wait 1");
			Assert.Equal("PLAYERVSENEMYATKDEF", Application.loadedLevelName);
			Assert.Equal("Scene 3-2", Text("ChapterSceneText"));
			Assert.Equal("40", Text("CoinsText"));
			Assert.Equal(2, GameManager.currentHelmetLevel);
			Assert.Equal(0, Engine.exceptions);
		}
	}
}
