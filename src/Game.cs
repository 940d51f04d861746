/*
 * Sets up and runs one fight scene. Awake creates the shared spark and status-text objects, sizes
 * the joystick, fills the scene or coliseum labels, loads the enemy list into GameManager and
 * spawns the first enemy. After that it listens for the ScrollBG, StopScrollBG,
 * AdvanceToNextEnemy, NextScene and UpdateCoins notifications, each of which matches a method of
 * the same name. GameManager.EnemyCurrentIndex is a shared cursor that AdvanceToNextEnemy
 * increments before reading, so any code that sets it leaves it one below the enemy to spawn.
 * While scrolling is on, Update moves the background left and wraps it.
 */
using UnityEngine;

public class Game : MonoBehaviour {
	
	/// <summary>
	/// The enemy instance currently in the fight, replaced each time AdvanceToNextEnemy spawns one.
	/// </summary>
	GameObject EnemyOBJ;
	GameObject background;

    GameObject CoinsText;

	/// <summary>
	/// Set by ScrollBG and cleared by StopScrollBG; Update moves the background only while it is
	/// true.
	/// </summary>
	bool isScrollingBG;

	//Rate us window
	public GameObject PanelRateUs, PanelRateUsYES, PanelRateUsNotReally;
	void Awake () 
	{
		// Runs before the enemy is spawned at the end of Awake, so the shared sparks and status
		// texts already exist by then.
		InitialiazeInstances ();
		CheckJoystickSize ();
        AchievementManager.CheckForAchievementsAtStartingScene();

		//Resetting this value in case the player re-start the game and wasnt killed a single time;
		if (GameManager.EnemyCurrentIndex <= 0 || GameManager.IsGameModeColiseum) {
			GameManager.EnemyCurrentIndex = -1;		//-1 because we increment it in AdvanceToNextEnemy
		} else {
			// Steps back one so that the increment in AdvanceToNextEnemy lands on the same enemy
			// again: an index of 2 becomes 1 here and 2 again at spawn.
			GameManager.EnemyCurrentIndex--;
		}		

		// Both objects must exist in the scene, because a failed Find yields null and the member
		// access that follows would throw.
		background = GameObject.Find ("Background").gameObject;
        CoinsText = GameObject.Find("CoinsText").gameObject;

        UpdateCoins();
		
		//Listen
		GameManager.Notifications.AddListener (this, "ScrollBG");
		GameManager.Notifications.AddListener (this, "StopScrollBG");
		GameManager.Notifications.AddListener (this, "AdvanceToNextEnemy");
		GameManager.Notifications.AddListener (this, "NextScene");
        GameManager.Notifications.AddListener(this, "UpdateCoins");

        if (!GameManager.IsGameModeColiseum)
        {
            GameObject.Find("ChapterSceneText").GetComponent<UnityEngine.UI.Text>().text = "Scene " + GameManager.Chapter + "-" + GameManager.Scene;
            GameObject.Find("Difficulty").GetComponent<UnityEngine.UI.Text>().text = GameManager.GameDemand.ToString();
        }
        else
        {
            GameObject.Find("ChapterSceneText").GetComponent<UnityEngine.UI.Text>().text = "Rank " + GameManager.PlayerRank;
            GameObject.Find("Difficulty").GetComponent<UnityEngine.UI.Text>().text = "Level " +(GameManager.currentClass+1);
            // The target is capped at index 14: class 3 shows DamagePoints over entry 4, and class
            // 14 or higher shows entry 14.
            GameObject.Find("DamagePoints").GetComponent<UnityEngine.UI.Text>().text = GameManager.DamagePoints + "/" +
            GameManager.DamageNeededForNextClass[(GameManager.currentClass < 14) ? GameManager.currentClass + 1 : 14];
            GameObject.Find("KillsPoints").GetComponent<UnityEngine.UI.Text>().text = "Kills "+ GameManager.KillsPoints;

            
        }

        // Story mode loads the enemies for the scene and coliseum loads its own list; in any other
        // mode EnemiesArray keeps what it already held.
        if (GameManager.gamemode == GameManager.GameModeEnum.STORY)
        {
            GameManager.EnemiesArray = Enemies.GetEnemiesFromScene(GameManager.Scene, GameManager.Chapter);
        }
        if (GameManager.IsGameModeColiseum)
        {
            GameManager.EnemiesArray = Enemies.GetEnemiesForColiseum();
        }
			
		Backgrounds.SetBackdrop ();
		// Spawns the first enemy from the cursor set above, so it has to follow the EnemiesArray
		// assignment.
		AdvanceToNextEnemy ();

        if(!GameManager.IsGameModeColiseum)
        {
            // The prompt appears only outside coliseum, on scene 1 of chapters 4, 6 and 12, and
            // only until GameDataManager records a rating.
            if (GameManager.Scene == 1 && (GameManager.Chapter == 4 || GameManager.Chapter == 6 || GameManager.Chapter == 12))
            {
                if (!GameDataManager.GetAlreadyRateUs())
                {
                    ShowRateUs();
                }
            }
        }

	}

    public void ShowRateUs()
    {
        // A timeScale of 0 stops the game clock while the panel is open; only hiding the YES or
        // NotReally panel restores it.
        Time.timeScale = 0;
        GameManager.gameIsPaused = true;
        PanelRateUs.SetActive(true);
    }
    /// <summary>
    /// Hides the panel but leaves time frozen, because the YES and NotReally paths call this just
    /// before opening their own panel.
    /// </summary>
    public void HideRateUs()
    {
        PanelRateUs.SetActive(false);
    }
    public void ShowRateUsYES()
    {
        HideRateUs();
        PanelRateUsYES.SetActive(true);
    }
    public void HideRateUsYES()
    {
        PanelRateUsYES.SetActive(false);
        Time.timeScale = 1;
        GameManager.gameIsPaused = false;
    }
    public void ShowRateUsNotReally()
    {
        HideRateUs();
        PanelRateUsNotReally.SetActive(true);
    }
    public void HideRateUsNotReally()
    {
        PanelRateUsNotReally.SetActive(false);
        Time.timeScale = 1;
        GameManager.gameIsPaused = false;
    }
    /// <summary>
    /// Closes both follow-up panels, which also restores time and unpauses the game, and records
    /// the rating so Awake stops offering it before opening the store page.
    /// </summary>
    public void OpenAppRatingPage()
    {
        HideRateUsYES();
        HideRateUsNotReally();
        GameDataManager.SaveAlreadyRateUs();
        AndroidNativeUtility.OpenAppRatingPage("market://details?id=com.QuavoTra.Gladiator");
    }

	void Update () 
	{
		if (isScrollingBG) {
			// Moves left at 2 units per second of scaled time, so scrolling halts while timeScale
			// is 0.
			background.transform.position -= new Vector3 (2f * Time.deltaTime, 0f, 0f);
			// Past x -17.82 the background jumps back to the origin, which makes the scroll loop.
			if (background.transform.position.x < -17.82) {
				background.transform.position = new Vector3 (0f, 0f, 0f);
			}
		}
	}

    /// <summary>
    /// Redraws the coin counter from GameManager.Coins; it runs from Awake and again on each
    /// UpdateCoins notification.
    /// </summary>
    void UpdateCoins()
    {
        if (!GameManager.IsGameModeColiseum)
        {
            CoinsText.GetComponent<UnityEngine.UI.Text>().text = GameManager.Coins.ToString();
        }
        else
        {
            CoinsText.GetComponent<UnityEngine.UI.Text>().text = GameManager.Coins.ToString();
        }
    }

	void ScrollBG()
	{
		isScrollingBG = true;
	}

	void StopScrollBG()
	{
		isScrollingBG = false;
		// Handlers of ResetScriptedAction run every time scrolling stops.
		GameManager.Notifications.PostNotification (this, "ResetScriptedAction");
	}

	void AdvanceToNextEnemy()
	{
		GameManager.EnemyCurrentIndex++;
		// The scene ends when the cursor runs past the array or reaches a null entry. With 3
		// enemies, index 3 ends it, and after NextScene clears every entry to null, any index ends
		// it.
		if (GameManager.EnemyCurrentIndex >= GameManager.EnemiesArray.Length || GameManager.EnemiesArray[GameManager.EnemyCurrentIndex] == null) 
		{	
			GameObject.Find ("Main Camera").GetComponent<AudioSource> ().Stop ();
			GameObject.Find ("Main Camera").GetComponent<AudioSource> ().clip = Resources.Load ("BGM/Angelic Strain") as AudioClip;
			GameObject.Find ("Main Camera").GetComponent<AudioSource> ().Play ();
		
			GameManager.Notifications.PostNotification (this, "PlayVictoryAnimation");
        if (!GameManager.IsGameModeColiseum)
        {
                // Scenes 1 to 3 report a finished scene, and scene 4 or above is reported as the
                // end of a chapter.
                GameObject.Find ("ACTION").GetComponent<GUIText>().text = (GameManager.Scene < 4)? "Scene Completed!": "Chapter Completed!";
        }
        else
        {
            GameObject.Find("ACTION").GetComponent<GUIText>().text = "Victory!";
        }
			return;
		}

        // This check comes after the end-of-scene branch, so shutting down blocks only the spawn
        // itself.
        if (GameManager.isShuttingDown) return;

        EnemyOBJ = Instantiate(GameManager.EnemiesArray[GameManager.EnemyCurrentIndex]);
        // Enemies spawn at x 20 at a fixed ground height; the giant and lion beast types are moved
        // to their own heights below.
        EnemyOBJ.transform.position = new Vector2(20, 2.363755f);
        // Names are one-based: the enemy at index 0 from prefab P becomes P_1.
        EnemyOBJ.name = GameManager.EnemiesArray[GameManager.EnemyCurrentIndex].name + "_" + (GameManager.EnemyCurrentIndex + 1);

		Enemies.InitializeEnemy (EnemyOBJ,GameManager.Scene,GameManager.Chapter,GameManager.EnemyCurrentIndex);

		// The AI type is read from the child object named Enemy, so every enemy prefab needs that
		// child with an EnemyBase on it.
		if (EnemyOBJ.transform.Find("Enemy").GetComponent<EnemyBase>()._enemyIA == GameManager.EnemyAI.GIANT) {
			EnemyOBJ.transform.position = new Vector2 (EnemyOBJ.transform.position.x, 3.16f);
		}
		if (EnemyOBJ.transform.Find("Enemy").GetComponent<EnemyBase>()._enemyIA == GameManager.EnemyAI.LIONBEAST) {
			EnemyOBJ.transform.position = new Vector2 (EnemyOBJ.transform.position.x, 0.83f);
		}

		//Notify
		GameManager.Notifications.PostNotification (this, "ScrollBG");

		// Time resumes only when the game is not paused, so a pause set by ShowRateUs is kept.
		if (!GameManager.gameIsPaused) {
			Time.timeScale = 1;
		}
		// Each new enemy starts with all three fatality flags cleared.
		GameManager.FatalityDwnReady = GameManager.FatalityMedReady = GameManager.FatalityUpReady = false;
	}

	void NextScene()
	{
		if (!GameManager.IsGameModeColiseum) {
			GameManager.Scene++;
			GameManager.ScenesCompletedCounter++;

			// Scene 4 becomes 5 here, 5 % 5 is 0 so the chapter advances, and the check below then
			// wraps the scene back to 1.
			if((GameManager.Scene % 5) == 0)
            {
                GameManager.Chapter++;
            }
		}

		// The cursor is set to 0 and every array entry is cleared to null; Awake later turns a
		// cursor of 0 into -1 before the next spawn.
		GameManager.EnemyCurrentIndex = 0;
		System.Array.Clear (GameManager.EnemiesArray, 0, GameManager.EnemiesArray.Length);

		if (GameManager.Scene > 4) 
		{
			GameManager.Scene = 1;
		}

    }
	/// <summary>
	/// Creates two sparks and two status texts from Resources and stores them on GameManager; the
	/// status texts start off-screen at (-10, -10).
	/// </summary>
	void InitialiazeInstances()
	{
		GameManager.sparksFromPlayer = Instantiate (Resources.Load<GameObject> ("Sparks/Sparks"));
		GameManager.sparksFromEnemy = Instantiate (Resources.Load<GameObject> ("Sparks/Sparks"));
		GameManager.sparksFromPlayer.name = "sparksFromPlayer";
		GameManager.sparksFromEnemy.name = "sparksFromEnemy";

		GameManager.statusTextFromPlayer = Instantiate (Resources.Load<GameObject> ("UI/DamagePlayer"),new Vector3(-10f, -10f, 0),Quaternion.identity) as GameObject;
		GameManager.statusTextFromEnemy = Instantiate (Resources.Load<GameObject> ("UI/DamageEnemy"),new Vector3(-10f, -10f, 0),Quaternion.identity) as GameObject;
		GameManager.statusTextFromPlayer.name = "statusTextFromPlayer";
		GameManager.statusTextFromEnemy.name = "statusTextFromEnemy";
	}

	void CheckJoystickSize()
	{
		UnityEngine.UI.Image BG = GameObject.Find ("BGJoystick").GetComponent<UnityEngine.UI.Image> ();
		UnityEngine.UI.Image Mobile = GameObject.Find ("MobileJoystick").GetComponent<UnityEngine.UI.Image> ();

		// Any value other than 0, 1 or 2 leaves both images at their scene sizes; in each case the
		// knob is smaller than its background.
		switch (GameManager.JoystickSize) 
		{
			case 0:
			BG.rectTransform.sizeDelta = new Vector2 (135, 135);
			Mobile.rectTransform.sizeDelta = new Vector2 (90 , 90);
			break;

			case 1:
			BG.rectTransform.sizeDelta = new Vector2 (150, 150);
			Mobile.rectTransform.sizeDelta = new Vector2 (110 , 110);
			break;

			case 2:
			BG.rectTransform.sizeDelta = new Vector2 (200, 200);
			Mobile.rectTransform.sizeDelta = new Vector2 (150 , 150);
			break;
		}
	}

	void RateUs()
	{
        // Opens the rating page only on chapter 6, scene 1, and only while the AlreadyRateUs
        // preference is empty; it is set before the page opens, so this fires once.
        if (GameManager.Chapter == 6 && GameManager.Scene == 1 && string.IsNullOrEmpty(PlayerPrefs.GetString("AlreadyRateUs")))
        {

            string url = "market://details?id=com.QuavoTra.Gladiator";

            PlayerPrefs.SetString("AlreadyRateUs", "RATED");

            AndroidNativeUtility.OpenAppRatingPage(url);
        }
	}
}
