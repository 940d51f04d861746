/*
 * Builds the enemy line-up for a fight and then tunes each spawned enemy's stats and looks.
 * GetEnemiesFromScene or GetEnemiesForColiseum clears a shared static list, fills it with prefabs
 * loaded through AssignEnemy and returns a copy as an array. InitializeEnemy is then called once
 * per enemy and runs, in a fixed order, rank, life, difficulty, attack power, speed and coins, and
 * then armor, skin, shield and weapon for enemies that are neither bosses nor beasts. Several
 * steps depend on earlier ones: attack power reads the life set before it, coliseum rules read the
 * rank AssignRank wrote, and SetCoins divides by the size of the list left by the last lookup.
 * Appearance is rolled into GameManager's shared arrays and read back at
 * GameManager.EnemyCurrentIndex, so that index must point at the enemy being set up.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// All state lives in the static list below and in GameManager's globals, so the lookup and
/// initialization calls for one fight should not be interleaved with those of another.
/// </summary>
public static class Enemies
{
    #region Private

    /// <summary>
    /// Shared working list for both lookup methods. Each lookup clears it before filling it, so it
    /// only holds the most recent line-up, and SetCoins uses its Count as the number of enemies
    /// splitting a scene's reward.
    /// </summary>
    private static List<GameObject> enemies = new List<GameObject>();

    #endregion

    #region Public

    /// <summary>
    /// Get the enemies registered for a scene
    /// </summary>
    /// <param name="scene">Scene</param>
    /// <param name="chapter">Chapter</param>
    /// <returns>Array of enemies</returns>
    public static GameObject[] GetEnemiesFromScene(int scene, int chapter)
    {
        // Clearing first keeps prefabs from an earlier call out of this line-up. A chapter or
        // scene that matches no case below returns an empty array.
        enemies.Clear();

        // Chapters 1 to 15 each define scenes 1 to 4. The order of AssignEnemy calls is the order
        // of the returned array, and a repeated name adds another entry, so chapter 2 scene 1
        // returns three entries, two of them ATKDEF. Scene 4 holds a single enemy in every chapter
        // except chapter 8.
        switch (chapter)
        {
            case 1:
                switch (scene)
                {
                    case 1:
                        AssignEnemy("BOSSDOCTORE");
                        AssignEnemy("ATKDEF");
                        AssignEnemy("BOSSNETFIGHTER");
                        break;
                    case 2:
                        AssignEnemy("ATKDEF");
                        AssignEnemy("MOVE_BACK_FWD");
                        AssignEnemy("BOSSNETFIGHTER");
                        break;
                    case 3:
                        AssignEnemy("MOVE_BACK_FWD");
                        AssignEnemy("BOSSNETFIGHTER");
                        break;
                    case 4:
                        AssignEnemy("BOSSDOCTORE");
                        break;
                }
                break;
            case 2:
                switch (scene)
                {
                    case 1:
                        AssignEnemy("ATKDEF");
                        AssignEnemy("ATKDEF");                        
                        AssignEnemy("MOVE_BACK_FWD");
                        break;
                    case 2:
                        AssignEnemy("LANCER");
                        AssignEnemy("MOVE_BACK_FWD");
                        AssignEnemy("LANCER");
                        break;
                    case 3:
                        AssignEnemy("LANCER");
                        AssignEnemy("ATKDEF");
                        break;
                    case 4:
                        // LIONBEAST contains BEAST, so AssignEnemy loads it from the beasts
                        // folder, and SetLife later multiplies its maximum life by four.
                        AssignEnemy("LIONBEAST");
                        break;
                }
                break;
            case 3:
                switch (scene)
                {
                    case 1:
                        AssignEnemy("ATKDEF");
                        AssignEnemy("LANCER");
                        AssignEnemy("GIANT");
                        break;
                    case 2:
                        AssignEnemy("MOVE_BACK_FWD");
                        AssignEnemy("LANCER");
                        AssignEnemy("LANCER");
                        break;
                    case 3:
                        AssignEnemy("GIANT");
                        AssignEnemy("GIANT");
                        break;
                    case 4:
                        AssignEnemy("BOSSNETFIGHTER");
                        break;
                }
                break;
            case 4:
                switch (scene)
                {
                    case 1:
                        AssignEnemy("LONGLANCER");
                        AssignEnemy("ATKDEF");
                        AssignEnemy("LANCER");
                        break;
                    case 2:
                        AssignEnemy("MOVE_BACK_FWD");
                        AssignEnemy("GIANT");
                        AssignEnemy("LONGLANCER");
                        break;
                    case 3:
                        AssignEnemy("GIANT");
                        AssignEnemy("GIANT");
                        break;
                    case 4:
                        AssignEnemy("LONGLANCER");
                        break;
                }
                break;
            case 5:
                switch (scene)
                {
                    case 1:
                        AssignEnemy("PERSECUTOR");
                        AssignEnemy("ATKDEF");
                        AssignEnemy("MOVE_BACK_FWD");
                        break;
                    case 2:
                        AssignEnemy("LONGLANCER");
                        AssignEnemy("PERSECUTOR");
                        AssignEnemy("ATKDEF");
                        break;
                    case 3:
                        AssignEnemy("PERSECUTOR");
                        AssignEnemy("LONGLANCER");
                        break;
                    case 4:
                        AssignEnemy("BOSSBERSERKER");
                        break;
                }
                break;
            case 6:
                switch (scene)
                {
                    case 1:
                        AssignEnemy("NOSHIELD");
                        AssignEnemy("NOSHIELD");
                        AssignEnemy("ATKDEF");
                        break;
                    case 2:
                        AssignEnemy("NOSHIELD");
                        AssignEnemy("ATKDEF");
                        AssignEnemy("NOSHIELD");
                        break;
                    case 3:
                        AssignEnemy("MOVE_BACK_FWD");
                        AssignEnemy("MOVE_BACK_FWD");
                        break;
                    case 4:
                        AssignEnemy("GIANT");
                        break;
                }
                break;
            case 7:
                switch (scene)
                {
                    case 1:
                        AssignEnemy("ATKDEF");
                        AssignEnemy("MOVE_BACK_FWD");
                        AssignEnemy("RUN_AND_ATTK");
                        AssignEnemy("ATKDEF");
                        break;
                    case 2:
                        AssignEnemy("RUN_AND_ATTK");
                        AssignEnemy("RUN_AND_ATTK");
                        AssignEnemy("MOVE_BACK_FWD");
                        AssignEnemy("RUN_AND_ATTK");
                        AssignEnemy("RUN_AND_ATTK");
                        AssignEnemy("MOVE_BACK_FWD");
                        break;
                    case 3:
                        AssignEnemy("RUN_AND_ATTK");
                        AssignEnemy("RUN_AND_ATTK");
                        AssignEnemy("RUN_AND_ATTK");
                        AssignEnemy("MOVE_BACK_FWD");
                        break;
                    case 4:
                        AssignEnemy("NOSHIELD");
                        break;
                }
                break;
            case 8:
                switch (scene)
                {
                    case 1:
                        AssignEnemy("ATKDEF");
                        AssignEnemy("MOVE_BACK_FWD");
                        AssignEnemy("ATKDEF");
                        break;
                    case 2:
                        AssignEnemy("GIANT");
                        AssignEnemy("RUN_AND_ATTK");
                        AssignEnemy("RUN_AND_ATTK");
                        AssignEnemy("GIANT");
                        break;
                    case 3:
                        AssignEnemy("ATKDEF");
                        AssignEnemy("ATKDEF");
                        break;
                    case 4:
                        // With six entries in this scene, SetCoins divides LegsCost for chapter 8
                        // by six for each enemy.
                        AssignEnemy("RUN_AND_ATTK");
                        AssignEnemy("RUN_AND_ATTK");
                        AssignEnemy("RUN_AND_ATTK");
                        AssignEnemy("RUN_AND_ATTK");
                        AssignEnemy("RUN_AND_ATTK");
                        AssignEnemy("GIANT");
                        break;
                }
                break;
            case 9:
                switch (scene)
                {
                    case 1:
                        AssignEnemy("NOSHIELD");
                        AssignEnemy("NOSHIELD");
                        AssignEnemy("NOSHIELD");
                        break;
                    case 2:
                        AssignEnemy("MOVE_BACK_FWD");
                        AssignEnemy("LANCERUNNER");
                        AssignEnemy("LANCERUNNER");
                        AssignEnemy("MOVE_BACK_FWD");
                        break;
                    case 3:
                        AssignEnemy("LANCERUNNER");
                        AssignEnemy("LANCERUNNER");
                        AssignEnemy("LANCERUNNER");
                        AssignEnemy("NOSHIELD");
                        break;
                    case 4:
                        AssignEnemy("MIDSHIELDED");
                        break;
                }
                break;
            case 10:
                switch (scene)
                {
                    case 1:
                        AssignEnemy("MOVE_BACK_FWD");
                        AssignEnemy("MOVE_BACK_FWD");
                        AssignEnemy("ATKDEF");
                        break;
                    case 2:
                        AssignEnemy("ATKDEF");
                        AssignEnemy("LANCERUNNER");
                        AssignEnemy("LANCERUNNER");
                        AssignEnemy("LONGSHIELD");
                        break;
                    case 3:
                        AssignEnemy("LANCERUNNER");
                        AssignEnemy("LANCERUNNER");
                        AssignEnemy("LANCERUNNER");
                        AssignEnemy("LONGSHIELD");
                        break;
                    case 4:
                        AssignEnemy("PERSECUTOR");
                        break;
                }
                break;
            case 11:
                switch (scene)
                {
                    case 1:
                        AssignEnemy("ATKDEF");
                        AssignEnemy("MOVE_BACK_FWD");
                        AssignEnemy("BERSERKER");
                        break;
                    case 2:
                        AssignEnemy("ATKDEF");
                        AssignEnemy("RUN_AND_ATTK");
                        AssignEnemy("RUN_AND_ATTK");
                        AssignEnemy("LANCERUNNER");
                        AssignEnemy("LANCERUNNER");
                        AssignEnemy("BERSERKER");
                        break;
                    case 3:
                        AssignEnemy("MOVE_BACK_FWD");
                        AssignEnemy("BERSERKER");
                        break;
                    case 4:
                        AssignEnemy("BOSSLANCER");
                        break;
                }
                break;
            case 12:
                switch (scene)
                {
                    case 1:
                        AssignEnemy("MIDSHIELDED");
                        AssignEnemy("RUN_AND_ATTK");
                        AssignEnemy("RUN_AND_ATTK");
                        AssignEnemy("RUN_AND_ATTK");
                        AssignEnemy("LONGSHIELD");
                        break;
                    case 2:
                        AssignEnemy("ATKDEF");
                        AssignEnemy("LANCERUNNER");
                        AssignEnemy("LANCERUNNER");
                        AssignEnemy("LANCERUNNER");
                        AssignEnemy("MOVE_BACK_FWD");
                        break;
                    case 3:
                        AssignEnemy("MIDSHIELDED");
                        AssignEnemy("LONGSHIELD");
                        break;
                    case 4:
                        AssignEnemy("EVADER");
                        break;
                }
                break;
            case 13:
                switch (scene)
                {
                    case 1:
                        AssignEnemy("PERSECUTOR");
                        AssignEnemy("ATKDEF");
                        AssignEnemy("MOVE_BACK_FWD");
                        break;
                    case 2:
                        AssignEnemy("EVADER");
                        AssignEnemy("BERSERKER");
                        AssignEnemy("PERSECUTOR");
                        break;
                    case 3:
                        AssignEnemy("PERSECUTOR");
                        AssignEnemy("BERSERKER");
                        break;
                    case 4:
                        AssignEnemy("EVADER");
                        break;
                }
                break;
            case 14:
                switch (scene)
                {
                    case 1:
                        AssignEnemy("LANCER");
                        AssignEnemy("PERSECUTOR");
                        AssignEnemy("BERSERKER");
                        break;
                    case 2:
                        AssignEnemy("GIANT");
                        AssignEnemy("LANCER");
                        AssignEnemy("GIANT");
                        break;
                    case 3:
                        AssignEnemy("ATKDEF");
                        AssignEnemy("ATKDEF");
                        break;
                    case 4:
                        AssignEnemy("MOVE_BACK_FWD");
                        break;
                }
                break;
            case 15:
                switch (scene)
                {
                    case 1:
                        AssignEnemy("LONGSHIELD");
                        AssignEnemy("MIDSHIELDED");
                        AssignEnemy("LONGSHIELD");
                        break;
                    case 2:
                        AssignEnemy("PERSECUTOR");
                        AssignEnemy("LANCER");
                        AssignEnemy("EVADER");
                        AssignEnemy("LANCERUNNER");
                        AssignEnemy("LANCERUNNER");
                        AssignEnemy("LANCERUNNER");
                        AssignEnemy("GIANT");
                        break;
                    case 3:
                        AssignEnemy("MOVE_BACK_FWD");
                        AssignEnemy("MOVE_BACK_FWD");
                        break;
                    case 4:
                        // Chapter 15 scene 4 is also the case where SetLife doubles maximum life
                        // and SetCoins pays nothing.
                        AssignEnemy("BOSSATKDEF");
                        break;
                }
                break;
        }

        // ToArray copies the list, so an array already returned stays the same when a later lookup
        // clears the list.
        return enemies.ToArray();
    }

    /// <summary>
    /// Get a random pick of an enemy for coliseum
    /// </summary>
    /// <returns></returns>
    private static string[] ColiseumEnemies = 
    {
        "ATKDEF",
        "BERSERKER",
        "EVADER",
        "GIANT",
        "LANCER",
        "LONGLANCER",
        "LONGSHIELD",
        "MIDSHIELDED",
        "MOVE_BACK_FWD",
        "NETFIGHTER",
        "NOSHIELD",
        "PERSECUTOR"
    };
    /// <summary>
    /// Picks one name from ColiseumEnemies, using the array length as the bound for
    /// GameManager.randomNumberGenerator, and returns it as a one-element array.
    /// </summary>
    public static GameObject[] GetEnemiesForColiseum() {
        // After clearing, the list holds exactly the one prefab picked below.
        enemies.Clear();

        // None of the coliseum names contains BEAST or BOSS, so every pick loads from the plain
        // Enemies folder and later receives armor and a skin.
        AssignEnemy(ColiseumEnemies[GameManager.randomNumberGenerator.Next(ColiseumEnemies.Length)]);

        return enemies.ToArray();
    }
    
    /// <summary>
    /// Initialize the enemy with his characteristics
    /// </summary>
    /// <param name="enemy">Enemy to initialize</param>
    /// <param name="scene">Scene</param>
    /// <param name="chapter">Chapter</param>
    /// <param name="index">Index</param>
    public static void InitializeEnemy(GameObject enemy, int scene, int chapter, int index) {
        // Rank must be set first, because SetLife, SetDifficulty and SetCoins read enemyRank in
        // coliseum mode, and SetCoins also reads the GameManager.RankDifference that AssignRank
        // writes.
        if (GameManager.IsGameModeColiseum) {
            AssignRank(enemy);
        }
        SetLife(enemy, chapter, scene);
        SetDifficulty(enemy, scene);
        // Runs after SetLife because attack power is derived from lifeMaxUp.
        SetAttackPower(enemy, chapter, scene);
        SetAtkAndMovSpeed(enemy, chapter, scene);
        SetCoins(enemy, chapter, scene);
        // bosses or beasts don't have equipment or skins
        if (enemy.name.Contains("BEAST") || enemy.name.Contains("BOSS")) {
            // Bosses and beasts keep their prefab looks. The match is a substring test on the
            // GameObject name, so any name containing BEAST or BOSS stops here.
            return;
        }
        // GetArmor rolls a fresh set of appearance arrays, and GetSkin, GetShield and GetWeapon
        // read those same arrays, so they must run after it.
        GetArmor(enemy);
        GetSkin(enemy);
        GetShield(enemy);
        // Giants get armor, skin and shield but no weapon sprite.
        if (!enemy.name.Contains("GIANT")) {
            GetWeapon(enemy);
        }
    }

    /// <summary>
    /// Assign the appropriate load from our enemy library
    /// </summary>
    /// <param name="enemyIA">Enemy Load</param>
    public static void AssignEnemy(string enemyIA) {
        // BEAST is tested before BOSS, so a name containing both would load from the beasts
        // folder. For example, LIONBEAST loads EnemiesBeasts/LIONBEAST, BOSSDOCTORE loads
        // EnemiesBosses/BOSSDOCTORE, and ATKDEF loads Enemies/ATKDEF. Whatever Resources.Load
        // returns is appended to the list.
        if (enemyIA.Contains("BEAST")) {
            enemies.Add(Resources.Load<GameObject>("EnemiesBeasts/" + enemyIA));
        }
        else if (enemyIA.Contains("BOSS")) {
            enemies.Add(Resources.Load<GameObject>("EnemiesBosses/" + enemyIA));
        }
        else {
            enemies.Add(Resources.Load<GameObject>("Enemies/" + enemyIA));
        }
    }

    /// <summary>
    /// Assign an enemy rank
    /// </summary>
    /// <param name="enemy">Enemy that will receive the rank</param>
    /// <returns></returns>
    public static void AssignRank(GameObject enemy) {
        // Prefabs whose Enemy child has no EnemyBase are left unranked. The same guard opens most
        // setters below, and each of them looks up the Enemy child again by name.
        if (enemy.transform.Find("Enemy").GetComponent<EnemyBase>() == null) {
            return;
        }

        // Get a random rank that fits the player rank
        var rank = GameManager.randomNumberGenerator.Next(GameManager.PlayerRank - 3, GameManager.PlayerRank + 2);
        // The draw is centred on GameManager.PlayerRank, starting three below it and reaching up
        // to just above it, and is then clamped to 1..30. For example, player rank 10 gives a rank
        // around 7 to 11, and player rank 2 can draw -1, which becomes 1.
        if (rank > 30) {
            rank = 30; 
        }
        if (rank < 1) {
            rank = 1;
        }
        // at the edge ranks, move away from the player rank so it's not the same rank
        if (rank == GameManager.PlayerRank && GameManager.PlayerRank == 30) {
            // At rank 30 or 1 the clamp can pin the enemy to the player's own rank, so it is
            // pushed one step inward. Player rank 30 with a draw of 30 gives 29, and player rank 1
            // with a draw of 1 gives 2.
            rank--;
        }
        if (rank == GameManager.PlayerRank && GameManager.PlayerRank == 1) {
            rank++;
        }
        enemy.transform.Find("Enemy").GetComponent<EnemyBase>().enemyRank = rank;
        // The difference is positive when the enemy's rank number is below the player's; for
        // example, player 10 against enemy 8 gives 2. SetCoins multiplies coliseum coins by it. It
        // is a single GameManager value, so it reflects the most recently ranked enemy.
        GameManager.RankDifference = GameManager.PlayerRank - rank;
    }
    
    /// <summary>
    /// Sets the number of coins an enemy has to drop
    /// </summary>
    /// <param name="enemy">Enemy that drops the coins</param>
    /// <param name="chapter">Chapter</param>
    /// <param name="scene">Scene</param>
    public static void SetCoins(GameObject enemy, int chapter, int scene) {
        if (enemy.transform.Find("Enemy").GetComponent<EnemyBase>() == null) {
            return;
        }
        // Stays zero for any scene outside 1..4 in story mode and for any rank outside 1..30 in
        // the coliseum.
        var coins = 0;
        if (!GameManager.IsGameModeColiseum) {
            // Story mode splits one price across the scene's enemies: scene 1 uses AttackCost,
            // scene 2 HelmetCost, scene 3 TorsoCost and scene 4 LegsCost, with chapters 15 and
            // above reading index 14. The divisor is the count left in the shared list by the last
            // lookup, so the lookup for this scene must come first. The quotient is passed through
            // CeilToInt.
            if (scene == 1) {
                coins = Mathf.CeilToInt(GameManager.AttackCost[chapter < 15 ? chapter : 14] / enemies.Count);
            }
            if (scene == 2) {
                coins = Mathf.CeilToInt(GameManager.HelmetCost[chapter < 15 ? chapter : 14] / enemies.Count);
            }
            if (scene == 3) {
                coins = Mathf.CeilToInt(GameManager.TorsoCost[chapter < 15 ? chapter : 14] / enemies.Count);
            }
            if (scene == 4) {
                // The final scene of chapter 15 drops no coins.
                if (chapter == 15) {
                    coins = 0;
                }
                else {
                    coins = Mathf.CeilToInt(GameManager.LegsCost[chapter < 15 ? chapter : 14] / enemies.Count);
                }
            }
        }
        else {
            // Lower rank numbers pay more: 26..30 pay 10, 21..25 pay 50, 16..20 pay 100, 11..15
            // pay 200, 6..10 pay 300, 4..5 pay 400, 3 pays 800, and 1..2 pay 1200.
            var rank = enemy.transform.Find("Enemy").GetComponent<EnemyBase>().enemyRank;
            if ((rank <= 30 && rank >= 26)) {
                coins = 10;
            }
            if ((rank <= 25 && rank >= 21)) {
                coins = 50;
            }
            if ((rank <= 20 && rank >= 16)) {
                coins = 100;
            }
            if ((rank <= 15 && rank >= 11)) {
                coins = 200;
            }
            if ((rank <= 10 && rank >= 6)) {
                coins = 300;
            }
            if ((rank <= 5 && rank >= 4)) {
                coins = 400;
            }
            if ((rank == 3)) {
                coins = 800;
            }
            if ((rank == 2 || rank == 1)) {
                coins = 1200;
            }
            // Only a positive difference scales the reward, so an enemy ranked at or above the
            // player's number keeps the base amount. For example, rank 8 pays 300, and against
            // player rank 10 the difference of 2 makes it 600.
            if (GameManager.RankDifference > 0) {
                coins *= GameManager.RankDifference;
            }
        }
        enemy.transform.Find("Enemy").GetComponent<EnemyBase>()._coinsToDrop = coins;
    }
    
    /// <summary>
    /// Sets the enemy life
    /// </summary>
    /// <param name="enemy">Enemy that will receive life</param>
    /// <param name="chapter">Chapter to check if level</param>
    /// <param name="scene">Scene</param>
    public static void SetLife(GameObject enemy, int chapter, int scene) {
        if (enemy.transform.Find("Enemy").GetComponent<EnemyBase>() == null) {
            return;
        }

        // Every body part gets the same base life, stored as both current and maximum:
        // (chapter-1)*10 + (scene-1)*3 + 3 + GameManager.EnemyCurrentIndex. For example, chapter
        // 2, scene 3, index 1 gives 10 + 6 + 3 + 1 = 20.
        enemy.transform.Find("Enemy").GetComponent<EnemyBase>().lifeMaxUp = enemy.transform.Find("Enemy").GetComponent<EnemyBase>().lifeUp = (chapter - 1) * 10 + ((scene - 1) * 3 + 3) + GameManager.EnemyCurrentIndex;
        enemy.transform.Find("Enemy").GetComponent<EnemyBase>().lifeMaxMed = enemy.transform.Find("Enemy").GetComponent<EnemyBase>().lifeMed = (chapter - 1) * 10 + ((scene - 1) * 3 + 3) + GameManager.EnemyCurrentIndex;
        enemy.transform.Find("Enemy").GetComponent<EnemyBase>().lifeMaxDwn = enemy.transform.Find("Enemy").GetComponent<EnemyBase>().lifeDwn = (chapter - 1) * 10 + ((scene - 1) * 3 + 3) + GameManager.EnemyCurrentIndex;
        
        // Boss Exceptions
        if (enemy.transform.Find("Enemy").GetComponent<EnemyBase>()._enemyIA == GameManager.EnemyAI.LIONBEAST) {
            // The lion beast's three maximums become four times the base value read from
            // lifeMaxDwn, while its current life fields keep the base value.
            enemy.transform.Find("Enemy").GetComponent<EnemyBase>().lifeMaxUp = enemy.transform.Find("Enemy").GetComponent<EnemyBase>().lifeMaxMed = enemy.transform.Find("Enemy").GetComponent<EnemyBase>().lifeMaxDwn = enemy.transform.Find("Enemy").GetComponent<EnemyBase>().lifeMaxDwn * 4;
        }
        if (enemy.transform.Find("Enemy").GetComponent<EnemyBase>()._enemyIA == GameManager.EnemyAI.RUN_AND_ATTACK ||
            enemy.transform.Find("Enemy").GetComponent<EnemyBase>()._enemyIA == GameManager.EnemyAI.LANCERUNNER) {
            // Run-and-attack and lance-runner enemies get one hit point per part, both current and
            // maximum, before the chapter 15 and coliseum rules below.
            enemy.transform.Find("Enemy").GetComponent<EnemyBase>().lifeMaxUp = enemy.transform.Find("Enemy").GetComponent<EnemyBase>().lifeUp = 1;
            enemy.transform.Find("Enemy").GetComponent<EnemyBase>().lifeMaxMed = enemy.transform.Find("Enemy").GetComponent<EnemyBase>().lifeMed = 1;
            enemy.transform.Find("Enemy").GetComponent<EnemyBase>().lifeMaxDwn = enemy.transform.Find("Enemy").GetComponent<EnemyBase>().lifeDwn = 1;
        }
        if (chapter == 15 && scene == 4) {
            // Only the maximums are doubled. This runs after the type rules above, so a lion beast
            // or runner in this scene would be doubled too.
            enemy.transform.Find("Enemy").GetComponent<EnemyBase>().lifeMaxUp *= 2;
            enemy.transform.Find("Enemy").GetComponent<EnemyBase>().lifeMaxMed *= 2;
            enemy.transform.Find("Enemy").GetComponent<EnemyBase>().lifeMaxDwn *= 2;
        }

        if (GameManager.IsGameModeColiseum) {
            // 1000 is the life budget
            var lifeBudget = 1000 / enemy.transform.Find("Enemy").GetComponent<EnemyBase>().enemyRank;
            enemy.transform.Find("Enemy").GetComponent<EnemyBase>().lifeMaxUp = lifeBudget + Mathf.CeilToInt((lifeBudget * GameManager.randomNumberGenerator.Next(-10, 10)) / 100);
            enemy.transform.Find("Enemy").GetComponent<EnemyBase>().lifeMaxMed = lifeBudget + Mathf.CeilToInt((lifeBudget * GameManager.randomNumberGenerator.Next(-10, 10)) / 100);
            enemy.transform.Find("Enemy").GetComponent<EnemyBase>().lifeMaxDwn = lifeBudget + Mathf.CeilToInt((lifeBudget * GameManager.randomNumberGenerator.Next(-10, 10)) / 100);
        }  
    }

    public static void SetAttackPower(GameObject enemy, int chapter, int scene) {
        if (enemy.transform.Find("Enemy").GetComponent<EnemyBase>() == null) {
            return;
        }
        // Attack power is one fifth of the upper-body maximum life, halved again in the coliseum,
        // and never below 1. For example, lifeMaxUp 20 gives 4 in story mode, a coliseum lifeMaxUp
        // of 130 gives 13, and a runner's life of 1 yields 0, which becomes 1.
        var power = Mathf.CeilToInt(enemy.transform.Find("Enemy").GetComponent<EnemyBase>().lifeMaxUp / 5);
        if (GameManager.IsGameModeColiseum) {
            power = Mathf.CeilToInt(enemy.transform.Find("Enemy").GetComponent<EnemyBase>().lifeMaxUp / 5 / 2);
        }
        enemy.transform.Find("Enemy").GetComponent<EnemyBase>().weaponsAttackPower = power == 0 ? 1 : power;
    }

    /// <summary>
    /// Increments the attack and movement rate
    /// </summary>
    /// <param name="enemy">Enemy</param>
    /// <param name="chapter">Chapter</param>
    /// <param name="scene">Scene</param>
    public static void SetAtkAndMovSpeed(GameObject enemy, int chapter, int scene) {
        // Story mode adds to the enemy's existing values, so calling this twice on the same enemy
        // stacks the change. For example, chapter 3 scene 2 adds 0.14 to attack speed and 0.4 to
        // move speed, and cuts 0.2 from the wait before attacking.
        if (!GameManager.IsGameModeColiseum) {
            enemy.transform.Find("Enemy").GetComponent<EnemyBase>()._attackSpeed += chapter * .04f + scene * .01f;
            enemy.transform.Find("Enemy").GetComponent<EnemyBase>()._moveSpeed += chapter * .1f + scene * .05f;
            enemy.transform.Find("Enemy").GetComponent<EnemyBase>()._waitTimeForAtk -= chapter * .05f + scene * .025f;
        }
        else {
            // The coliseum sets fixed values instead, so chapter and scene have no effect there.
            enemy.transform.Find("Enemy").GetComponent<EnemyBase>()._attackSpeed = 1f;
            enemy.transform.Find("Enemy").GetComponent<EnemyBase>()._moveSpeed = 1f;
            enemy.transform.Find("Enemy").GetComponent<EnemyBase>()._waitTimeForAtk = .5f;
        }        
    }

    public static void SetDifficulty(GameObject enemy, int scene) {
        // The coliseum branch below reads enemyRank, which InitializeEnemy sets through AssignRank
        // before this call.
        if (enemy.transform.Find("Enemy").GetComponent<EnemyBase>() == null) {
            return;
        }
        // Story difficulty rises with the scene. On EASY every enemy is EASY; on NORMAL scenes 1-2
        // are EASY, scene 3 NORMAL and scene 4 HARD; on HARD scenes 1-2 are NORMAL, scene 3 HARD
        // and scene 4 LEVELDIE. Any other setting or scene leaves _difficulty unchanged.
        switch (GameManager.GameDemand)
        {
            case GameManager.Difficulty.EASY:
                enemy.transform.Find("Enemy").GetComponent<EnemyBase>()._difficulty = GameManager.Difficulty.EASY;
                break;
            case GameManager.Difficulty.NORMAL:
                if (scene == 1 || scene == 2) {
                    enemy.transform.Find("Enemy").GetComponent<EnemyBase>()._difficulty = GameManager.Difficulty.EASY;
                }
                if (scene == 3) {
                    enemy.transform.Find("Enemy").GetComponent<EnemyBase>()._difficulty = GameManager.Difficulty.NORMAL;
                }
                if (scene == 4) {
                    enemy.transform.Find("Enemy").GetComponent<EnemyBase>()._difficulty = GameManager.Difficulty.HARD;
                }
                break;
            case GameManager.Difficulty.HARD:
                if (scene == 1) {
                    enemy.transform.Find("Enemy").GetComponent<EnemyBase>()._difficulty = GameManager.Difficulty.NORMAL;
                }
                if (scene == 2) {
                    enemy.transform.Find("Enemy").GetComponent<EnemyBase>()._difficulty = GameManager.Difficulty.NORMAL;
                }
                if (scene == 3) {
                    enemy.transform.Find("Enemy").GetComponent<EnemyBase>()._difficulty = GameManager.Difficulty.HARD;
                }
                if (scene == 4) {
                    enemy.transform.Find("Enemy").GetComponent<EnemyBase>()._difficulty = GameManager.Difficulty.LEVELDIE;
                }
                break;
        }

        // In the coliseum the rank overrides the mapping above: ranks 16..30 are NORMAL, 6..15
        // HARD and 1..5 LEVELDIE.
        if (GameManager.IsGameModeColiseum) {
            var rank = enemy.transform.Find("Enemy").GetComponent<EnemyBase>().enemyRank;
            if (rank <= 30 && rank > 15) {
                enemy.transform.Find("Enemy").GetComponent<EnemyBase>()._difficulty = GameManager.Difficulty.NORMAL;
            }
            if (rank <= 15 && rank > 5) {
                enemy.transform.Find("Enemy").GetComponent<EnemyBase>()._difficulty = GameManager.Difficulty.HARD;
            }
            if (rank <= 5 && rank >= 1) {
                enemy.transform.Find("Enemy").GetComponent<EnemyBase>()._difficulty = GameManager.Difficulty.LEVELDIE;
            }
        }
    }

    public static void ConfigureEnemy(GameObject enemy, string attackPattern, string defensePattern) {
        if (enemy.transform.Find("Enemy").GetComponent<EnemyBase>() == null) {
            return;
        }
        // Only an empty string keeps the current pattern; any other value, null included, replaces
        // it.
        if (attackPattern != string.Empty) {
            enemy.transform.Find("Enemy").GetComponent<EnemyBase>()._attackPattern = attackPattern;
        }
        if (defensePattern != string.Empty) {
            enemy.transform.Find("Enemy").GetComponent<EnemyBase>()._defensePattern = defensePattern;
        }
    }

    /// <summary>
    /// Get the enemy's pieces of armor fragment textures
    /// </summary>
    /// <param name="enemy">Enemy to wear the armor</param>
    public static void GetArmor(GameObject enemy) {
        // Roll a random appearance
        SetRandomAppearance();

        // SetRandomAppearance, called just above, rerolls every slot of the shared arrays, not
        // only this enemy's. Each part then loads the first sprite of the asset named by the part
        // plus its rolled number; for example, a helmet roll of 3 loads Armor/Helmets/helmet3. All
        // three parts take the material colour at the same index.
        GameObject helmet = enemy.transform.Find("Enemy").transform.Find("Helmet").gameObject, torso = enemy.transform.Find("Enemy").transform.Find("Torso").gameObject, legs = enemy.transform.Find("Enemy").transform.Find("Legs").gameObject;
        helmet.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Armor/Helmets/helmet" + GameManager.randomHelmetForEnemy[GameManager.EnemyCurrentIndex])[0];
        torso.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Armor/Torsos/torso" + GameManager.randomTorsoForEnemy[GameManager.EnemyCurrentIndex])[0];
        legs.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Armor/Legs/legs" + GameManager.randomLegsForEnemy[GameManager.EnemyCurrentIndex])[0];
        helmet.GetComponent<SpriteRenderer>().color = GameManager.randomMaterial[GameManager.EnemyCurrentIndex];
        torso.GetComponent<SpriteRenderer>().color = GameManager.randomMaterial[GameManager.EnemyCurrentIndex];
        legs.GetComponent<SpriteRenderer>().color = GameManager.randomMaterial[GameManager.EnemyCurrentIndex];
    }

    /// <summary>
    /// Get the enemy's shield texture
    /// </summary>
    /// <param name="enemy">Enemy to wear the shield</param>
    public static void GetShield(GameObject enemy)
	{
        // Every enemy that is neither a boss nor a beast gets a shield, giants included.
        GameObject shield = enemy.transform.Find("Enemy").transform.Find("Shield").gameObject;
        // The shield roll is an index into the sprites loaded from Shields/playerShields, not a
        // file suffix, so it has to stay below that sheet's sprite count.
        shield.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Shields/playerShields")[GameManager.randomShield[GameManager.EnemyCurrentIndex]];
    }

    /// <summary>
    /// Get the enemy's weapon texture
    /// </summary>
    /// <param name="enemy">Enemy to wear the weapon</param>
    public static void GetWeapon(GameObject enemy)
	{
        GameObject weapon = enemy.transform.Find("Enemy").transform.Find("Weapon").gameObject;
        // The weapon index is rolled with the shield ranges and selects a sprite from the
        // Weapons/playerSwords sheet.
        weapon.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Weapons/playerSwords")[GameManager.randomWeapon[GameManager.EnemyCurrentIndex]];
    }

    /// <summary>
    /// Get the enemy's main skin
    /// </summary>
    /// <param name="enemy">Enemy who wears the skin</param>
    public static void GetSkin(GameObject enemy)
	{
        // Enemies without a ReSkinAnimation keep their current sprites.
        if (enemy.transform.Find("Enemy").GetComponent<ReSkinAnimation>() == null) {
            return;
        }
        // The rolled skin is an entry from GameManager.skinDictionary used as a path under Skins,
        // and the first sprite of that asset becomes the sprite sheet.
        enemy.transform.Find("Enemy").GetComponent<ReSkinAnimation>().spriteSheet = Resources.LoadAll<Sprite>("Skins/" + GameManager.randomSkin[GameManager.EnemyCurrentIndex])[0];
    }

    /// <summary>
    /// Sets a random appearance for all enemy parts
    /// </summary>
    public static void SetRandomAppearance()
    {
        // Each range supplies the minimum and maximum for GameManager.randomNumberGenerator.Next
        // and is held in a Vector2 that is cast back to int. Within each section later lines
        // override earlier ones, so their order decides which range applies.
        Vector2 appearanceRanges = new Vector2(1, 1);
        #region Prepare random for helmet
        if (GameManager.Chapter >= 1 && GameManager.Chapter <= 3) appearanceRanges = new Vector2 (1, 6);
        // The coliseum gets the 1..7 helmet range only when GameManager.Chapter is 4 or below,
        // because the chapter lines after this one still override it.
        if (GameManager.Chapter == 4 || GameManager.IsGameModeColiseum) appearanceRanges = new Vector2 (1, 7);
        if (GameManager.Chapter == 5) appearanceRanges = new Vector2 (9, 13);
        if (GameManager.Chapter == 6) appearanceRanges = new Vector2 (9, 14);
        if (GameManager.Chapter == 7) appearanceRanges = new Vector2 (11, 14);
        if (GameManager.Chapter > 7 && GameManager.Chapter <= 11) appearanceRanges = new Vector2 (9, 13);
        if (GameManager.Chapter > 11 && GameManager.Chapter <= 13) appearanceRanges = new Vector2(12, 14);
        if (GameManager.Chapter > 13) appearanceRanges = new Vector2(12, 15);

        // Helmet, torso and legs share one range but are rolled independently for every slot, so
        // an enemy's three parts can differ.
        for(int i=0; i<GameManager.randomHelmetForEnemy.Length; ++i) {
            GameManager.randomHelmetForEnemy[i] = GameManager.randomNumberGenerator.Next((int)appearanceRanges.x, (int)appearanceRanges.y);
        }
        #endregion Prepare random for helmet
        #region Prepare random for torso
        for(int i=0; i<GameManager.randomTorsoForEnemy.Length; ++i) {
            GameManager.randomTorsoForEnemy[i] = GameManager.randomNumberGenerator.Next((int)appearanceRanges.x, (int)appearanceRanges.y);
        }
        #endregion Prepare random for torso
        #region Prepare random for legs
        for(int i=0; i<GameManager.randomLegsForEnemy.Length; ++i) {
            GameManager.randomLegsForEnemy[i] = GameManager.randomNumberGenerator.Next((int)appearanceRanges.x, (int)appearanceRanges.y);
        }
        #endregion Prepare random for legs
        #region Prepare random for materials
        // The coliseum override comes last in this section, so it always wins here. From chapter
        // 14 on, the upper bound is the length of GameManager.materialDictionary.
        if (GameManager.Chapter == 1) appearanceRanges = new Vector2(0, 2);
        if (GameManager.Chapter >= 2 && GameManager.Chapter <= 3) appearanceRanges = new Vector2(0, 4);
        if (GameManager.Chapter >= 4 && GameManager.Chapter <= 7) appearanceRanges = new Vector2(2, 5);
        if (GameManager.Chapter > 7 && GameManager.Chapter <= 11) appearanceRanges = new Vector2(2, 7);
        if (GameManager.Chapter > 11 && GameManager.Chapter <= 13) appearanceRanges = new Vector2(4, 7);
        if (GameManager.Chapter > 13) appearanceRanges = new Vector2(4, GameManager.materialDictionary.Length);
        if (GameManager.IsGameModeColiseum) {
            appearanceRanges = new Vector2(0, 4);
        }
        
        for(int i=0; i<GameManager.randomMaterial.Length; ++i) {
            // The looked-up dictionary entry is stored rather than its index, so GetArmor applies
            // randomMaterial directly as a SpriteRenderer colour.
            GameManager.randomMaterial[i] = GameManager.materialDictionary[GameManager.randomNumberGenerator.Next((int)appearanceRanges.x, (int)appearanceRanges.y)];
        }
        #endregion Prepare random for materials
        #region Prepare random for shields
        // Shield ranges repeat the helmet's chapter bands except for chapters 1 to 4, and the
        // coliseum override again comes last.
        if (GameManager.Chapter == 1) appearanceRanges = new Vector2(0, 2);
        if (GameManager.Chapter > 1 && GameManager.Chapter <= 3) appearanceRanges = new Vector2(2, 5);
        if (GameManager.Chapter == 4) appearanceRanges = new Vector2(2, 7);
        if (GameManager.Chapter == 5) appearanceRanges = new Vector2(9, 13);
        if (GameManager.Chapter == 6) appearanceRanges = new Vector2(9, 14);
        if (GameManager.Chapter == 7) appearanceRanges = new Vector2(11, 14);
        if (GameManager.Chapter > 7 && GameManager.Chapter <= 11) appearanceRanges = new Vector2(9, 13);
        if (GameManager.Chapter > 11 && GameManager.Chapter <= 13) appearanceRanges = new Vector2(12, 14);
        if (GameManager.Chapter > 13) appearanceRanges = new Vector2(12, 15);
        if (GameManager.IsGameModeColiseum) {
            appearanceRanges = new Vector2(2, 15);
        }

        for(int i=0; i<GameManager.randomShield.Length; ++i) {
            // Shield rolls double as sprite indices into the shield sheet; for example, a roll of
            // 9 selects the tenth sprite.
            GameManager.randomShield[i] = GameManager.randomNumberGenerator.Next((int)appearanceRanges.x, (int)appearanceRanges.y);
        }
        #endregion Prepare random for shields
        #region Prepare random for weapons
        // No range is set for weapons, so they reuse the shield range just computed.
        for(int i=0; i<GameManager.randomWeapon.Length; ++i) {
            GameManager.randomWeapon[i] = GameManager.randomNumberGenerator.Next((int)appearanceRanges.x, (int)appearanceRanges.y);
        }
        #endregion Prepare random for weapons
        #region Prepare random for skins
        // Chapters 1 to 4 and the coliseum draw from the whole skinDictionary, but the next line
        // overrides the coliseum whenever GameManager.Chapter is above 4.
        if (GameManager.Chapter >= 1 && GameManager.Chapter <= 4 || GameManager.IsGameModeColiseum) appearanceRanges = new Vector2(0, GameManager.skinDictionary.Length);
        if (GameManager.Chapter > 4) appearanceRanges = new Vector2(7, 14);

        // Skins are stored as dictionary entries, which GetSkin joins to the Skins path.
        for(int i=0; i<GameManager.randomSkin.Length; ++i) {
            GameManager.randomSkin[i] = GameManager.skinDictionary[GameManager.randomNumberGenerator.Next((int)appearanceRanges.x, (int)appearanceRanges.y)];
        }
        #endregion Prepare random for skins
    }
    #endregion
}
