/*
 * Drives the title menu. At start it loads saved game, coliseum and achievement data and starts
 * the store. It then uses the saved date and the story-finished flag to decide whether Continue
 * shows and how the camera tint and background look. Public handlers then toggle panels, set
 * GameManager's mode and difficulty, and load the story intro, fight, coliseum shop or multiplayer
 * lobby scenes. A successful Google Play Games connection result loads leaderboards and
 * achievements, and their callbacks set the two flags that gate the Show methods. The push handler
 * added in Awake and the connection handler added in Start are both removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Parse;

public class CoverMenuCanvas : MonoBehaviour
{
    public GameObject continuebutton;
    public GameObject newgamebutton;
    public GameObject colosseumbutton;
    public GameObject yesbutton;
    public GameObject nobutton;
    /// <summary>
    /// Holds the Text component that every status message in this class is written to, so it must
    /// carry a Text for any of those writes to work.
    /// </summary>
    public GameObject ServiceState;
    public GameObject panelnewgame;
    public GameObject paneloptions;
    public GameObject panelgamedifficulty;
    public GameObject panelcolosseum;
    public GameObject panelgameoptions;
    public GameObject paneldonations;
    public GameObject panelthankyou;
    public GameObject panelgamecenter;
    public GameObject panelmultiplayer;
    public GameObject panelmultiplayerinfo;
    /// <summary>
    /// Both raw images keep their scene state unless Start finds the hard-mode achievement or rank
    /// 1, in which case both are switched on and the background image is tinted.
    /// </summary>
    public GameObject rawImageFG;
    public GameObject rawImageBG;


    /// <summary>
    /// Read from PlayerPrefs once in Start; buttonContinue checks GameManager.GameStoryFinished
    /// instead of this field.
    /// </summary>
    private bool gameStoryFinished;
    /// <summary>
    /// Set true only by a successful achievements load and never reset, so once set,
    /// ShowAchievements keeps opening the UI for this menu instance.
    /// </summary>
    private bool successAchievemtsLoaded = false;
    private bool successLeadersBoardLoaded = false;
    /// <summary>
    /// Empty means no saved game, because PlayerPrefs.GetString returns an empty string for a
    /// missing key; that hides Continue and turns off the colour correction.
    /// </summary>
    string lastSavedDate = string.Empty;
    System.EventHandler<ParsePushNotificationEventArgs> pushReceived;

    void Awake()
    {
        // Each push payload goes to a Java-side helper along with the current Android activity, so
        // the native code shows the notification itself. The handler is kept so that OnDestroy
        // takes it off again, and a menu loaded again does not show each push twice.
        ParsePush.ParsePushNotificationReceived += pushReceived = (sender, args) =>
        {
            // Get references to Android core classes
            AndroidJavaClass parsePushClass = new AndroidJavaClass("com.parse.ParsePushUnityHelper");
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

            // Get a reference to current context and call JAVA static method
            parsePushClass.CallStatic("handleParsePushNotificationReceived", activity, args.StringPayload);
        };
    }

    // Use this for initialization
    public void Start()
    {
        // Clears any global audio pause so the menu sounds and music can play.
        AudioListener.pause = false;

        SA_Singleton<ImmersiveMode>.instance.EnableImmersiveMode();

        // Subscribed before any connect() call in this class, so connection results started from
        // this menu reach ActionConnectionResultReceived, including those started from the sign-in
        // dialog.
        GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;

        // Each status line replaces the one before it, so the text left visible is the one written
        // after InAppPurchaseManager.init().
        GameDataManager.LoadGameData();
        ServiceState.GetComponent<Text>().text = "Loading game data...";

        GameDataManager.LoadColiseumData();
        ServiceState.GetComponent<Text>().text = "Loading coliseum game data...";

        GameDataManager.LoadUnlockAchievement();
        ServiceState.GetComponent<Text>().text = "Loading unlocked achievments...";

        InAppPurchaseManager.init();
        ServiceState.GetComponent<Text>().text = "Loading store data...";

        ServiceState.GetComponent<Text>().text = "All game data loaded.";

        lastSavedDate = PlayerPrefs.GetString("LastSavedDate");
        // Any stored value other than 1 counts as not finished, including a missing key, which
        // GetInt reads as 0.
        gameStoryFinished = PlayerPrefs.GetInt("GameStoryFinished") == 1 ? true : false;

        // Colour correction is on only when a save exists. Its saturation is then 0.7 after the
        // story is finished and 0 otherwise, so a save with an unfinished story shows the camera
        // image fully desaturated.
        GameObject.Find("Main Camera").GetComponent<ColorCorrectionCurves>().enabled = lastSavedDate.Length > 0;

        continuebutton.SetActive(lastSavedDate.Length > 0);

        GameObject.Find("Main Camera").GetComponent<ColorCorrectionCurves>().saturation = gameStoryFinished ? 0.7f : 0f;

        if (gameStoryFinished)
        {
            continuebutton.transform.Find("Text").GetComponent<Text>().text = "CONTINUE+";
        }
        // The checks run in order and the last matching assignment wins. Rank 1 alone gives
        // Color(0,0,0,255), whose alpha clamps to 255 on conversion to Color32. The achievement
        // alone gives (139,52,52,255), and both together end with (88,96,40,255).
        if (GameManager.AchievementsUnlocked.Contains(AchievementManager.ACHIEVEMENT_BEATING_THE_GAME_IN_HARD_MODE) || GameManager.PlayerRank == 1)
        {
            Color32 color = new Color32();
            rawImageBG.SetActive(true);
            rawImageFG.SetActive(true);
            if (GameManager.PlayerRank == 1)
            {
                color = new Color(0, 0, 0, 255);
            }
            if (GameManager.AchievementsUnlocked.Contains(AchievementManager.ACHIEVEMENT_BEATING_THE_GAME_IN_HARD_MODE))
            {
                color = new Color32(139, 52, 52, 255);
            }
            if (GameManager.AchievementsUnlocked.Contains(AchievementManager.ACHIEVEMENT_BEATING_THE_GAME_IN_HARD_MODE) && GameManager.PlayerRank == 1)
            {
                color = new Color32(88, 96, 40, 255);
            }

            rawImageBG.GetComponent<RawImage>().color = color;
        }

        // Registers this object under the name ShowThankYouPanel, which matches the public method
        // of that name further down.
        GameManager.Notifications.AddListener(this, "ShowThankYouPanel");

        //Parse Notifications
        SA_Singleton<GoogleCloudMessageService>.instance.InitParsePushNotifications();
    }

    void OnDestroy()
    {
        // Both removals pair with the subscriptions in Start and Awake. Without them, the static
        // events would keep referencing a destroyed menu and call its handlers.
        GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
        ParsePush.ParsePushNotificationReceived -= pushReceived;
    }

    /// <summary>
    /// Adds each score counter only when its key is missing, so values from a loaded save survive.
    /// New keys start at 0, except the three LevelExecutions keys, which start at 1. The
    /// CurrentLife PlayerPrefs are seeded the same way from the helmet, torso and legs level tables
    /// at the current indices, which must be in range. The three GameManager.currentLife fields are
    /// set to -1 on every call, whether or not the keys existed.
    /// </summary>
    private void InitialiazeScore()
    {
        if (!GameManager.PlayerScore.ContainsKey("CounterDamageUP"))
            GameManager.PlayerScore.Add("CounterDamageUP", 0);
        if (!GameManager.PlayerScore.ContainsKey("CounterDamageMED"))
            GameManager.PlayerScore.Add("CounterDamageMED", 0);
        if (!GameManager.PlayerScore.ContainsKey("CounterDamageDWN"))
            GameManager.PlayerScore.Add("CounterDamageDWN", 0);

        if (!GameManager.PlayerScore.ContainsKey("CounterExecutionsUP"))
            GameManager.PlayerScore.Add("CounterExecutionsUP", 0);
        if (!GameManager.PlayerScore.ContainsKey("CounterExecutionsMED"))
            GameManager.PlayerScore.Add("CounterExecutionsMED", 0);
        if (!GameManager.PlayerScore.ContainsKey("CounterExecutionsDWN"))
            GameManager.PlayerScore.Add("CounterExecutionsDWN", 0);

        if (!GameManager.PlayerScore.ContainsKey("TotalDamageUP"))
            GameManager.PlayerScore.Add("TotalDamageUP", 0);
        if (!GameManager.PlayerScore.ContainsKey("TotalDamageMED"))
            GameManager.PlayerScore.Add("TotalDamageMED", 0);
        if (!GameManager.PlayerScore.ContainsKey("TotalDamageDWN"))
            GameManager.PlayerScore.Add("TotalDamageDWN", 0);

        if (!GameManager.PlayerScore.ContainsKey("TotalExecutionsUP"))
            GameManager.PlayerScore.Add("TotalExecutionsUP", 0);
        if (!GameManager.PlayerScore.ContainsKey("TotalExecutionsMED"))
            GameManager.PlayerScore.Add("TotalExecutionsMED", 0);
        if (!GameManager.PlayerScore.ContainsKey("TotalExecutionsDWN"))
            GameManager.PlayerScore.Add("TotalExecutionsDWN", 0);

        if (!GameManager.PlayerScore.ContainsKey("LevelDamageUP"))
            GameManager.PlayerScore.Add("LevelDamageUP", 0);
        if (!GameManager.PlayerScore.ContainsKey("LevelDamageMED"))
            GameManager.PlayerScore.Add("LevelDamageMED", 0);
        if (!GameManager.PlayerScore.ContainsKey("LevelDamageDWN"))
            GameManager.PlayerScore.Add("LevelDamageDWN", 0);

        if (!GameManager.PlayerScore.ContainsKey("LevelExecutionsUP"))
            GameManager.PlayerScore.Add("LevelExecutionsUP", 1);
        if (!GameManager.PlayerScore.ContainsKey("LevelExecutionsMED"))
            GameManager.PlayerScore.Add("LevelExecutionsMED", 1);
        if (!GameManager.PlayerScore.ContainsKey("LevelExecutionsDWN"))
            GameManager.PlayerScore.Add("LevelExecutionsDWN", 1);

        if (!PlayerPrefs.HasKey("CurrentLifeUp"))
            PlayerPrefs.SetInt("CurrentLifeUp", GameManager.HelmetLevel[GameManager.currentHelmetLevel]);
        if (!PlayerPrefs.HasKey("CurrentLifeMed"))
            PlayerPrefs.SetInt("CurrentLifeMed", GameManager.TorsoLevel[GameManager.currentTorsoLevel]);
        if (!PlayerPrefs.HasKey("CurrentLifeDwn"))
            PlayerPrefs.SetInt("CurrentLifeDwn", GameManager.LegsLevel[GameManager.currentLegsLevel]);

        GameManager.currentLifeUp = -1;
        GameManager.currentLifeMed = -1;
        GameManager.currentLifeDwn = -1;
    }

    

    // Update is called once per frame
    public void Update()
    {
    }

    

    /// <summary>
    /// Resumes the story from the saved chapter and scene. A chapter above 15 is pinned to chapter
    /// 15, scene 4: for example, Chapter 17 becomes Chapter 15 with Scene 4 before the fight scene
    /// loads.
    /// </summary>
    public void buttonContinue()
    {
        if (!GameManager.SFXOFF)
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordHitsShield2"), transform.position);

        // This method sets the continue-plus flag but never clears it.
        if (GameManager.GameStoryFinished)
			GameManager.isPlayingFromContinuePlus = true;

        GameManager.IsGameModeColiseum = false;
        GameManager.gamemode = GameManager.GameModeEnum.STORY;

        if (GameManager.Chapter > 15)
        {
            GameManager.Chapter = 15;
            GameManager.Scene = 04;
        }
        Application.LoadLevel("PLAYERVSENEMYATKDEF");
    }

    /// <summary>
    /// With a save present, only the confirm panel opens, and nothing else changes until buttonYES
    /// or buttonNO runs. With no save, it goes straight to sign-in and the difficulty panel.
    /// </summary>
    public void buttonNewGame()
    {
        if (!GameManager.SFXOFF)
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordHitsShield2"), transform.position);

        // Re-read so the check reflects PlayerPrefs at the moment of the click rather than the
        // value read in Start.
        lastSavedDate = PlayerPrefs.GetString("LastSavedDate");
        if (!string.IsNullOrEmpty(lastSavedDate))
        {
            panelnewgame.SetActive(true);
        }
        else
        {
            // A remembered earlier sign-in connects without asking; otherwise the login dialog is
            // offered.
            if (GameDataManager.GetGameCenterConnected())
            {
                SA_Singleton<GooglePlayConnection>.instance.connect();
            }
            else
            {
                GameCenterConnectDialog();
            }
            paneloptions.SetActive(false);
            panelgamedifficulty.SetActive(true);

            GameManager.IsGameModeColiseum = false;
            GameManager.gamemode = GameManager.GameModeEnum.STORY;
        }
    }

    /// <summary>
    /// The three difficulty handlers differ only in the GameDemand value. Each seeds missing score
    /// keys before loading the intro scene, so the story starts with every counter present.
    /// </summary>
    public void buttonEasy()
    {
        if (!GameManager.SFXOFF)
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordHitsShield2"), transform.position);

        GameManager.GameDemand = GameManager.Difficulty.EASY;

        InitialiazeScore();
        GameManager.IsGameModeColiseum = false;
        GameManager.gamemode = GameManager.GameModeEnum.STORY;
        Application.LoadLevel("INTROSTORYMODE");
    }

    public void buttonNormal()
    {
        if (!GameManager.SFXOFF)
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordHitsShield2"), transform.position);

        GameManager.GameDemand = GameManager.Difficulty.NORMAL;

        InitialiazeScore();
        GameManager.IsGameModeColiseum = false;
        GameManager.gamemode = GameManager.GameModeEnum.STORY;
        Application.LoadLevel("INTROSTORYMODE");
    }

    public void buttonHard()
    {
        if (!GameManager.SFXOFF)
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordHitsShield2"), transform.position);

        GameManager.GameDemand = GameManager.Difficulty.HARD;

        InitialiazeScore();
        GameManager.IsGameModeColiseum = false;
        GameManager.gamemode = GameManager.GameModeEnum.STORY;
        Application.LoadLevel("INTROSTORYMODE");
    }

    /// <summary>
    /// Does nothing when already connected; otherwise it shows a two-button dialog whose answer
    /// goes to onDialogClose.
    /// </summary>
    private void GameCenterConnectDialog()
    {
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            return;
        }

        AndroidDialog dialog = AndroidDialog.Create("Google Play Games Login", "Login in Google Play Games is recommended to track your unlock achivements and top scores, would you like to log in?", "CONNECT", "NOT YET");

        dialog.OnComplete += onDialogClose;
    }

    /// <summary>
    /// Only YES starts a connection. The status line shows the state read right after, while the
    /// connection result reaches ActionConnectionResultReceived through the event subscribed in
    /// Start.
    /// </summary>
    private void onDialogClose(AndroidDialogResult result)
    {
        if (result == AndroidDialogResult.YES)
        {
            SA_Singleton<GooglePlayConnection>.instance.connect();
        }

        ServiceState.GetComponent<Text>().text = "GOOGLE PLAY GAMES STATE: " + GooglePlayConnection.state.ToString();
    }

    /// <summary>
    /// Shared back action for the difficulty, game-center and multiplayer panels: it reopens the
    /// options panel and hides all three.
    /// </summary>
    public void buttonReturn()
    {
        if (!GameManager.SFXOFF)
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/MenuOption"), transform.position);

        paneloptions.SetActive(true);
        panelmultiplayer.SetActive(false);
        panelgamecenter.SetActive(false);
        panelgamedifficulty.SetActive(false);
    }

    /// <summary>
    /// Until PlayerPrefs holds a nonzero AlreadyUnlockedColiseum, only the locked notice opens,
    /// which buttonOK closes. Once unlocked, coliseum mode is set and the shop scene loads.
    /// </summary>
    public void buttonColosseum()
    {
        if (!GameManager.SFXOFF)
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordHitsShield2"), transform.position);

        if (!PlayerPrefs.HasKey("AlreadyUnlockedColiseum") || PlayerPrefs.GetInt("AlreadyUnlockedColiseum") == 0)
        {
            panelcolosseum.SetActive(true);
        }
        else
        {
            GameManager.IsGameModeColiseum = true;
            GameManager.gamemode = GameManager.GameModeEnum.COLISEUM;
            Application.LoadLevel("COLISEUMSHOP");
        }
    }

    /// <summary>
    /// Confirms replacing the save. It clears stored data, turns off the colour correction and
    /// hides Continue so the menu matches a fresh start, then follows the same sign-in and
    /// difficulty path as buttonNewGame with no save.
    /// </summary>
    public void buttonYES()
    {

        if (!GameManager.SFXOFF)
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordHitsShield2"), transform.position);

        GameDataManager.ClearGameData();

        GameObject.Find("Main Camera").GetComponent<ColorCorrectionCurves>().enabled = false;

        if (GameDataManager.GetGameCenterConnected())
        {
            SA_Singleton<GooglePlayConnection>.instance.connect();
        }
        else
        {
            GameCenterConnectDialog();
        }

        continuebutton.SetActive(false);
        panelnewgame.SetActive(false);

        paneloptions.SetActive(false);
        panelgamedifficulty.SetActive(true);
    }

    public void buttonNO()
    {
        if (!GameManager.SFXOFF)
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/MenuOption"), transform.position);

        panelnewgame.SetActive(false);

    }

    public void buttonOK()
    {
        if (!GameManager.SFXOFF)
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/MenuOption"), transform.position);

        panelcolosseum.SetActive(false);
    }

    /// <summary>
    /// A second open while the panel is up is ignored, so the sliders are not reset. The panel is
    /// activated first because GameObject.Find returns only active objects, and the sliders sit
    /// inside it.
    /// </summary>
    public void Options()
    {
        if (panelgameoptions.activeSelf)
        {
            return;
        }
        panelgameoptions.SetActive(true);

        // A toggle slider maps off to 0 and on to 1, while the size slider takes JoystickSize
        // directly.
        GameObject.Find("SliderBGM").GetComponent<Slider>().value = GameManager.BGMOFF ? 0 : 1;
        GameObject.Find("SliderSFX").GetComponent<Slider>().value = GameManager.SFXOFF ? 0 : 1;
        GameObject.Find("SliderVIBRATE").GetComponent<Slider>().value = GameManager.VIBRATEOFF ? 0 : 1;
        GameObject.Find("SliderSIZE").GetComponent<Slider>().value = GameManager.JoystickSize;

        // Disconnect is usable only when a sign-in is remembered, not from the live connection
        // state.
        GameObject.Find("ButtonDisconnect").GetComponent<Button>().interactable = GameDataManager.GetGameCenterConnected();
    }

    public void BGMONOFF()
    {
        // Any slider value other than 0 counts as on. The new state is also broadcast as MuteBGM
        // or UnmuteBGM so listeners can act on it at once.
        GameManager.BGMOFF = (GameObject.Find("SliderBGM").GetComponent<Slider>().value == 0) ? true : false;
        if (GameManager.BGMOFF)
            GameManager.Notifications.PostNotification(this, "MuteBGM");
        else
            GameManager.Notifications.PostNotification(this, "UnmuteBGM");
    }

    public void SFXONOFF()
    {
        GameManager.SFXOFF = (GameObject.Find("SliderSFX").GetComponent<Slider>().value == 0) ? true : false;
    }

    public void VIBRATEONOFF()
    {
        GameManager.VIBRATEOFF = (GameObject.Find("SliderVIBRATE").GetComponent<Slider>().value == 0) ? true : false;
    }

    public void ChangeJoystickSize()
    {
        // The cast truncates toward zero, so a slider value of 2.7 stores 2.
        GameManager.JoystickSize = (int)GameObject.Find("SliderSIZE").GetComponent<Slider>().value;
    }

    /// <summary>
    /// Reads all four sliders again before closing, so the stored settings match the sliders even
    /// when no change handler ran.
    /// </summary>
    public void ButtonOkPanelOptions()
    {
        if (!GameManager.SFXOFF)
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordHitsShield2"), transform.position);

        GameManager.BGMOFF = (GameObject.Find("SliderBGM").GetComponent<Slider>().value == 0) ? true : false;
        if (GameManager.BGMOFF)
            GameManager.Notifications.PostNotification(this, "MuteBGM");
        else
            GameManager.Notifications.PostNotification(this, "UnmuteBGM");
        GameManager.SFXOFF = (GameObject.Find("SliderSFX").GetComponent<Slider>().value == 0) ? true : false;
        GameManager.VIBRATEOFF = (GameObject.Find("SliderVIBRATE").GetComponent<Slider>().value == 0) ? true : false;
        GameManager.JoystickSize = (int)GameObject.Find("SliderSIZE").GetComponent<Slider>().value;


        // Hidden only after the reads, since GameObject.Find does not return objects under an
        // inactive panel.
        panelgameoptions.SetActive(false);
    }

    public void Share()
    {
        string subject = "Hey what’s up?!?! I was just playing this cool game called RTR and I thought you would like, you can download it from the Play Store here ";
        string link = "market://details?id=com.QuavoTra.Gladiator";

        // Opens the Android share sheet with the message and the store link joined into one text.
        AndroidSocialGate.StartShareIntent("Share with friends", subject + link, string.Empty);
    }


    /// <summary>
    /// Starts a sign-in when not connected and reports the state read right after connect()
    /// returns. The game-center panel opens either way.
    /// </summary>
    public void GameCenter()
    {
        if (!GameManager.SFXOFF)
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordHitsShield2"), transform.position);

        if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED)
        {
            ServiceState.GetComponent<Text>().text = "Starting Google Play Games connection...";
            SA_Singleton<GooglePlayConnection>.instance.connect();

            if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
            {
                ServiceState.GetComponent<Text>().text = "GOOGLE PLAY GAMES STATE:" + GooglePlayConnection.state.ToString();
            }
            else
            {
                ServiceState.GetComponent<Text>().text = "Unable to connect to Google Play Games";
            }
        }
        paneloptions.SetActive(false);
        panelgamecenter.SetActive(true);
    }

    /// <summary>
    /// Disconnects and stores the not-connected flag. The next new game then shows the dialog
    /// instead of connecting on its own, and the options Disconnect button stays disabled.
    /// </summary>
    public void GameCenterDisconnect()
    {
        if (!GameManager.SFXOFF)
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/MenuOption"), transform.position);

        SA_Singleton<GooglePlayConnection>.instance.disconnect();

        GameDataManager.SaveGameCenterConnected(false);

        panelgameoptions.SetActive(false);
        AndroidMessage.Create("Google Play Games Logout", "Disconnected from Google Play Games, reconnect anytime to keep tracking of achievements and scores.");

        ServiceState.GetComponent<Text>().text = "GOOGLE PLAY GAMES STATE: " + GooglePlayConnection.state.ToString();

    }

    /// <summary>
    /// On success, each loader's callback is subscribed before its load call. The callbacks remove
    /// themselves, so a later successful connection subscribes them again without doubling them.
    /// Saving the connected flag lets later new games connect without the dialog. A failure shows
    /// the result code instead.
    /// </summary>
    void ActionConnectionResultReceived(GooglePlayConnectionResult result)
    {
        if (result.IsSuccess)
        {
            GooglePlayManager.ActionLeaderboardsLoaded += OnLeaderBoardsLoaded;
            SA_Singleton<GooglePlayManager>.instance.LoadLeaderBoards();

            GooglePlayManager.ActionAchievementsLoaded += OnAchivmentsLoaded;
            SA_Singleton<GooglePlayManager>.instance.LoadAchievements();

            GameDataManager.SaveGameCenterConnected(true);

            ServiceState.GetComponent<Text>().text = "GOOGLE PLAY GAMES STATE: " + GooglePlayConnection.state.ToString();
        }
        else
        {
            ServiceState.GetComponent<Text>().text = "GOOGLE PLAY GAMES STATE: " + result.code.ToString();
        }
    }

    /// <summary>
    /// Unsubscribes first, so each load runs it once. On success it sets the flag ShowAchievements
    /// checks, has AchievementManager check for achievements not yet unlocked, and reports how many
    /// achievements were loaded.
    /// </summary>
    private void OnAchivmentsLoaded(GooglePlayResult result)
    {
        GooglePlayManager.ActionAchievementsLoaded -= OnAchivmentsLoaded;
        if (result.isSuccess)
        {
            successAchievemtsLoaded = true;

            AchievementManager.CheckForAchivementsNotUnlocked();            

            Debug.Log("Total Achievements:" + SA_Singleton<GooglePlayManager>.instance.achievements.Count.ToString());

            ServiceState.GetComponent<Text>().text = "Loading " + SA_Singleton<GooglePlayManager>.instance.achievements.Count.ToString() + " achievments";
        }
        else
        {
            ServiceState.GetComponent<Text>().text = "Achievements loaded error";
        }
    }

    /// <summary>
    /// All five leaderboard viewers open a board only after a successful leaderboard load in this
    /// menu instance; otherwise they only report on the status line.
    /// </summary>
    public void ShowLeaderboardTopRanks()
    {
        if (successLeadersBoardLoaded)
        {
            ServiceState.GetComponent<Text>().text = "Loading leaderboard Top Ranks";
            SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardById("YOUR_LEADERBOARD_ID_TOP_RANKS");
        }
        else
        {
            ServiceState.GetComponent<Text>().text = "Unable to show Top Ranks leaderboard...";
        }
    }

    public void ShowLeaderboardTopExcecutors()
    {
        if (successLeadersBoardLoaded)
        {
            ServiceState.GetComponent<Text>().text = "Loading leaderboard Top Excecutors";
            SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardById("YOUR_LEADERBOARD_ID_TOP_EXECUTORS");
        }
        else
        {
            ServiceState.GetComponent<Text>().text = "Unable to show Top Excecutors leaderboard...";
        }
    }

    public void ShowLeaderboardTopDamagers()
    {
        if (successLeadersBoardLoaded)
        {
            ServiceState.GetComponent<Text>().text = "Loading leaderboard Top Damagers";
            SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardById("YOUR_LEADERBOARD_ID_TOP_DAMAGERS");
        }
        else
        {
            ServiceState.GetComponent<Text>().text = "Unable to show Top Damagers leaderboard...";
        }
    }

    public void ShowLeaderboardMostVictories()
    {
        if (successLeadersBoardLoaded)
        {
            ServiceState.GetComponent<Text>().text = "Loading leaderboard Most Victories";
            SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardById("YOUR_LEADERBOARD_ID_MOST_VICTORIES");
        }
        else
        {
            ServiceState.GetComponent<Text>().text = "Unable to show Most Victories leaderboard...";
        }
    }

    public void ShowLeaderboardVictoriesStreak()
    {
        if (successLeadersBoardLoaded)
        {
            ServiceState.GetComponent<Text>().text = "Loading leaderboard Victories Streak";
            SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardById("YOUR_LEADERBOARD_ID_VICTORIES_STREAK");
        }
        else
        {
            ServiceState.GetComponent<Text>().text = "Unable to show Victories Streak leaderboard...";
        }
    }

    /// <summary>
    /// Unsubscribes itself, then on success marks the leaderboards ready. It submits the current
    /// damage, kills, rank, wins and win-streak values to their boards after each successful
    /// connection.
    /// </summary>
    private void OnLeaderBoardsLoaded(GooglePlayResult result)
    {
        GooglePlayManager.ActionLeaderboardsLoaded -= OnLeaderBoardsLoaded;


        if (result.isSuccess)
        {
            successLeadersBoardLoaded = true;
            SA_Singleton<GooglePlayManager>.instance.SubmitScoreById("YOUR_LEADERBOARD_ID_TOP_DAMAGERS", GameManager.DamagePoints);
            SA_Singleton<GooglePlayManager>.instance.SubmitScoreById("YOUR_LEADERBOARD_ID_TOP_EXECUTORS", GameManager.KillsPoints);
            SA_Singleton<GooglePlayManager>.instance.SubmitScoreById("YOUR_LEADERBOARD_ID_TOP_RANKS", GameManager.PlayerRank);
            SA_Singleton<GooglePlayManager>.instance.SubmitScoreById("YOUR_LEADERBOARD_ID_MOST_VICTORIES", GameManager.MultiplayerWins);
            SA_Singleton<GooglePlayManager>.instance.SubmitScoreById("YOUR_LEADERBOARD_ID_VICTORIES_STREAK", GameManager.MultiplayerConsecutiveWins);

            ServiceState.GetComponent<Text>().text = "Leaderboards loaded succesfully";
        }
        else
        {
            ServiceState.GetComponent<Text>().text = "Leaderboards loaded error";
        }
    }

    /// <summary>
    /// Gated by successAchievemtsLoaded, which only OnAchivmentsLoaded sets.
    /// </summary>
    public void ShowAchievements()
    {
        if (successAchievemtsLoaded)
        {
            ServiceState.GetComponent<Text>().text = "Loading achievements...";
            SA_Singleton<GooglePlayManager>.instance.ShowAchievementsUI();
        }
        else
        {
            ServiceState.GetComponent<Text>().text = "Unable to show achievements...";
        }
    }

    public void buttonRemoveAds()
    {
        // Starts a purchase of the remove_ads product; nothing in this class reacts to its result.
        InAppPurchaseManager.purchase("remove_ads");
    }

    /// <summary>
    /// Opens the panel first so GameObject.Find can reach the price labels inside it. If the store
    /// is not ready, it warns, calls init() again and leaves the labels unchanged.
    /// </summary>
    public void buttonPanelDonations()
    {
        ServiceState.GetComponent<Text>().text = "Loading donations panel...";
        paneldonations.SetActive(true);

        if (InAppPurchaseManager.isInited)
        {
            GameObject.Find("Donation1CostLabel").GetComponent<Text>().text = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("donation_1").price;
            GameObject.Find("Donation2CostLabel").GetComponent<Text>().text = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("donation_2").price;
            GameObject.Find("Donation3CostLabel").GetComponent<Text>().text = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("donation_3").price;
        }
        else
        {
            AndroidMessage.Create("ERROR IN CONNECTION", "You can't connect to the online store, check you have internet connection");
            InAppPurchaseManager.init();
        }
    }

    public void buttonClosePanelDonations()
    {
        if (!GameManager.SFXOFF)
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/MenuOption"), transform.position);
        paneldonations.SetActive(false);

        // Restores the status line to the Play Games state after the donations messages.
        ServiceState.GetComponent<Text>().text = "GOOGLE PLAY GAMES STATE: " + GooglePlayConnection.state.ToString();
    }

    /// <summary>
    /// The three donation buttons differ only in the product id passed to purchase.
    /// </summary>
    public void buttonBuyDonation1()
    {
        InAppPurchaseManager.purchase("donation_1");
    }

    public void buttonBuyDonation2()
    {
        InAppPurchaseManager.purchase("donation_2");
    }

    public void buttonBuyDonation3()
    {
        InAppPurchaseManager.purchase("donation_3");
    }

    /// <summary>
    /// Named by the notification registration in Start. It swaps the donations panel for the
    /// thank-you panel, and buttonClosePanelThankYou swaps them back.
    /// </summary>
    public void ShowThankYouPanel()
    {
        paneldonations.SetActive(false);

        panelthankyou.SetActive(true);
    }

    public void buttonClosePanelThankYou()
    {
        if (!GameManager.SFXOFF)
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/MenuOption"), transform.position);
        panelthankyou.SetActive(false);

        paneldonations.SetActive(true);
    }

    /// <summary>
    /// Only opens the info panel; buttonPanelMultiplayer closes it and moves on.
    /// </summary>
    public void buttonMultiplayerInfo()
    {
        panelmultiplayerinfo.SetActive(true);
        if (!GameManager.SFXOFF)
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordHitsShield2"), transform.position);
    }

    /// <summary>
    /// Runs the same connection attempt as GameCenter, then swaps the options panel for the
    /// multiplayer panel.
    /// </summary>
    public void buttonPanelMultiplayer()
    {
        panelmultiplayerinfo.SetActive(false);

        if (!GameManager.SFXOFF)
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/MenuOption"), transform.position);

        if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED)
        {
            ServiceState.GetComponent<Text>().text = "Starting Google Play Games connection...";
            SA_Singleton<GooglePlayConnection>.instance.connect();

            if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
            {
                ServiceState.GetComponent<Text>().text = "GOOGLE PLAY GAMES STATE:" + GooglePlayConnection.state.ToString();
            }
            else
            {
                ServiceState.GetComponent<Text>().text = "Unable to connect to Google Play Games";
            }
        }
        paneloptions.SetActive(false);
        panelmultiplayer.SetActive(true);
    }

    /// <summary>
    /// Multiplayer sets the same coliseum mode flags as the coliseum shop before loading the lobby
    /// scene.
    /// </summary>
    public void buttonMultiplayer()
    {
        if (!GameManager.SFXOFF)
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordHitsShield2"), transform.position);

        GameManager.IsGameModeColiseum = true;
        GameManager.gamemode = GameManager.GameModeEnum.COLISEUM;
        Application.LoadLevel("MULTIPLAYERLOBBY");
    }
}
