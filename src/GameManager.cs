using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's shared state: the story position, the gear and its tables, the coliseum and online
/// records, the options, the fight state the fighters share each frame, and the notifications
/// every script posts and listens to. GameDataManager saves and loads the parts that last.
/// </summary>
public static class GameManager
{
    public enum GameModeEnum
    {
        STORY,
        COLISEUM
    }

    public enum Difficulty
    {
        EASY,
        NORMAL,
        HARD,
        LEVELDIE,
        DEMO
    }

    public enum EnemyAI
    {
        ATKDEF,
        MOVE_BACK_AND_FOWARD,
        RUN_AND_ATTACK,
        LANCERUNNER,
        LONG_LANCER,
        WEAPON_THROWER,
        NETFIGHTER,
        GIANT,
        LIONBEAST,
        PERSECUTOR,
        NOSHIELD,
        BERSERKER,
        EVADER,
        MIDSHIELDED,
        LONGSHIELDED
    }

    public enum ScriptedActEnum
    {
        NONE,
        MOVETOLEFTMARGIN,
        MOVETOLEFTMARGINFATATLITY,
        MOVEENEMYTOCENTER,
        MOVEENEMYTOPLAYER,
        MOVEENEMYAWAYPLAYER,
        SLIDEBACK,
        GORIGHTOFFSCREEN,
        GOLEFTOFFSCREEN,
        ENTERFROMLEFT,
        ENTERFROMLEFTANDKNEEL
    }

    public static NotificationsManager Notifications = new NotificationsManager();
    public static System.Random randomNumberGenerator = new System.Random();

    // MODE AND STORY POSITION (chapters 1 to 15, scenes 1 to 4)
    public static GameModeEnum gamemode = GameModeEnum.STORY;
    public static bool IsGameModeColiseum = false;
    public static Difficulty GameDemand = Difficulty.NORMAL;
    public static int Chapter = 1;
    public static int Scene = 1;
    public static int ScenesCompletedCounter = 0;
    public static bool GameStoryFinished = false;
    public static bool isPlayingFromContinuePlus = false;
    public static int Coins = 0;

    // STORY GEAR: the level of each piece, 0 to 14 (the shop reads one level above, so the tables hold 16)
    public static int currentHelmetLevel = 0;
    public static int currentTorsoLevel = 0;
    public static int currentLegsLevel = 0;
    public static int currentSwordShieldLevel = 0;
    // Life left in each zone when the shop was left; -1 means not set in this game.
    public static int currentLifeUp = -1;
    public static int currentLifeMed = -1;
    public static int currentLifeDwn = -1;

    // Armour (life of the zone), weapon damage and price of each level. A piece's price is also what
    // the foes of the scene that pays for it drop: scene 1 the sword, 2 the helmet, 3 the torso, 4 the
    // legs, at the chapter's index.
    public static int[] HelmetLevel = { 5, 11, 17, 23, 29, 35, 41, 47, 53, 59, 65, 71, 77, 83, 89, 95 };
    public static int[] TorsoLevel = { 6, 13, 20, 27, 34, 41, 48, 55, 62, 69, 76, 83, 90, 97, 104, 111 };
    public static int[] LegsLevel = { 5, 11, 17, 23, 29, 35, 41, 47, 53, 59, 65, 71, 77, 83, 89, 95 };
    public static int[] AttackLevel = { 2, 4, 6, 8, 10, 12, 14, 16, 18, 20, 22, 24, 26, 28, 30, 32 };
    public static int[] HelmetCost = { 0, 12, 25, 50, 80, 120, 170, 230, 300, 380, 470, 570, 680, 800, 930, 1070 };
    public static int[] TorsoCost = { 0, 15, 30, 60, 95, 140, 195, 260, 335, 420, 515, 620, 735, 860, 995, 1140 };
    public static int[] LegsCost = { 0, 10, 20, 40, 70, 105, 150, 205, 270, 345, 430, 525, 630, 745, 870, 1005 };
    public static int[] AttackCost = { 0, 20, 40, 75, 115, 165, 225, 295, 375, 465, 565, 675, 795, 925, 1065, 1215 };

    // SCORE: CounterDamage/CounterExecutions, TotalDamage/TotalExecutions, LevelDamage/LevelExecutions,
    // each with UP, MED and DWN. Execution levels run 1 to 5, damage levels from 0.
    public static Dictionary<string, float> PlayerScore = new Dictionary<string, float>();
    public static float ExcecutionsNeededForLevelUp = 5f;
    public static int HitUpCounter = 0, HitMedCounter = 0, HitDwnCounter = 0;
    public static bool FatalityUpReady = false, FatalityMedReady = false, FatalityDwnReady = false;
    public static List<string> AchievementsUnlocked = new List<string>();

    // COLISEUM: class 0 to 14, rank 30 (lowest) to 1 (best), weapons 0 to 9
    public static int currentClass = 0;
    public static int PlayerRank = 30;
    public static int RankDifference = 0;
    public static int DamagePoints = 0;
    public static int KillsPoints = 0;
    public static int currentColiseumWeapon = 0;
    public static int ColiseumHitCounterUP = 0, ColiseumHitCounterMED = 0, ColiseumHitCounterDWN = 0;
    public static int ColiseumKillsUP = 0, ColiseumKillsMED = 0, ColiseumKillsDWN = 0;
    // Life of each zone per class, and the damage points that reach each class.
    public static int[] ClassLife = { 50, 75, 100, 125, 150, 175, 200, 225, 250, 275, 300, 325, 350, 375, 400 };
    public static int[] DamageNeededForNextClass = { 0, 200, 500, 900, 1400, 2000, 2800, 3800, 5000, 6500, 8200, 10000, 12500, 15500, 19000 };
    // Damage and price of each coliseum weapon, and its frame in the sheet Weapons/enemyWeapons.
    public static int[] AttackColiseumWeapon = { 10, 14, 19, 25, 32, 40, 49, 59, 70, 82 };
    public static int[] AttackColiseumCost = { 0, 50, 150, 300, 600, 1000, 1600, 2400, 3500, 5000 };
    public static int[] weaponDictionary = { 0, 2, 4, 6, 8, 10, 12, 14, 16, 18 };

    // ONLINE
    public static int MultiplayerWins = 0;
    public static int MultiplayerLosses = 0;
    public static int MultiplayerConsecutiveWins = 0;
    public static bool MultiplayerOpponentPunished = false;
    public static bool LeavingRoomFromSurrender = false;
    // Seconds in a row an online fighter may stay out of reach before its opponent is told to punish it
    // (PlayerBase.CheckForMultiplayerPunishment: "With a limit of 5, five seconds straight out of range").
    public static float MaxStayBackCounter = 5f;

    // OPTIONS
    public static bool BGMOFF = false;
    public static bool SFXOFF = false;
    public static bool VIBRATEOFF = false;
    public static int JoystickSize = 1;
    public static bool IsRemoveAdsUnlocked = false;

    // FIGHT STATE
    public static GameObject[] EnemiesArray = new GameObject[0];
    public static int EnemyCurrentIndex = 0;
    public static int killedBySameEnemy = 0;
    public static bool isPlayerAlive = true;
    public static bool gameIsPaused = false;
    public static bool isShuttingDown = false;
    public static bool captureInputIsEnabled = true;
    // Action of each side: 0 none, 1 up, 2 middle, 3 down (see Action), 7 the player steps back and forth.
    public static int PlayerCurrentAction = 0;
    public static int EnemyCurrentAction = 0;
    public static float LeftMargin = -4f;
    public static float RightMargin = 0f;
    public static float LeftMarginPlayer2 = 1.35f;
    public static float distBetweenPlayerAndEnemy = 3f;
    public static bool BounceWeaponWhenBlocked = true;
    public static bool BounceIsRunning = false;
    public static float BounceWaitTime = 0.5f;
    public static float throwingSpeedBase = 10f;
    public static bool voiceOnHurt = true;
    public static GameObject sparksFromPlayer, sparksFromEnemy;
    public static GameObject statusTextFromPlayer, statusTextFromEnemy;

    // ENEMY LOOKS, rolled by Enemies.SetRandomAppearance for each slot of the line-up
    public static int[] randomHelmetForEnemy = new int[10];
    public static int[] randomTorsoForEnemy = new int[10];
    public static int[] randomLegsForEnemy = new int[10];
    public static int[] randomShield = new int[10];
    public static int[] randomWeapon = new int[10];
    public static Color[] randomMaterial = new Color[10];
    public static string[] randomSkin = new string[10];
    // Armour tints, plain to rich: white, grey, bronze, iron, steel, crimson, gold, black.
    public static Color[] materialDictionary =
    {
        new Color32(255, 255, 255, 255),
        new Color32(190, 190, 190, 255),
        new Color32(205, 127, 50, 255),
        new Color32(120, 120, 130, 255),
        new Color32(70, 80, 100, 255),
        new Color32(160, 30, 30, 255),
        new Color32(218, 165, 32, 255),
        new Color32(50, 50, 50, 255)
    };
    // Sheets in Resources/Skins. Each name says which body (Base, Black, White) the sliced sprite uses.
    public static string[] skinDictionary =
    {
        "Base 1", "Black 1", "White 1", "Base 2", "Black 2", "White 2", "Base 3",
        "Black 3", "White 3", "Base 4", "Black 4", "White 4", "Base 5", "Black 5"
    };

    /// <summary>
    /// The enemy the player faces: the active object named "Enemy", or null.
    /// </summary>
    public static GameObject ClosestEnemy
    {
        get { return GameObject.Find("Enemy"); }
    }

    /// <summary>
    /// Distance from the player to ClosestEnemy, or infinity when either is missing.
    /// </summary>
    public static float DistanceFromClosestEnemy
    {
        get
        {
            GameObject player = GameObject.Find("Player");
            GameObject enemy = ClosestEnemy;
            if (player == null || enemy == null)
                return Mathf.Infinity;
            return Vector3.Distance(player.transform.position, enemy.transform.position);
        }
    }
}
