/*
 * Unlocks achievements from the current chapter, scene, game mode and equipment levels. Each
 * unlock is reported to Google Play only when connected, but it is always recorded in local save
 * data. The Check methods each read GameManager's progress values and send every achievement they
 * qualify for through Unlock. CheckForAchivementsNotUnlocked then matches Google Play's
 * achievement list against GameManager.AchievementsUnlocked. It unlocks on Play any achievement
 * that Play still shows as locked but the local list contains.
 */
using UnityEngine;

public static class AchievementManager
{
	/// <summary>
	/// Achievement ids passed to Unlock; the same string is sent to Google Play as the achievement
	/// id and saved locally as the unlock key.
	/// </summary>
	public static string ACHIEVEMENT_BEATING_THE_GAME_IN_EASY_MODE = "ACHIEVEMENT_ID_PLACEHOLDER_01";
	public static string ACHIEVEMENT_BEATING_THE_GAME_IN_NORMAL_MODE = "ACHIEVEMENT_ID_PLACEHOLDER_02";
	public static string ACHIEVEMENT_BEATING_THE_GAME_IN_HARD_MODE = "ACHIEVEMENT_ID_PLACEHOLDER_03";
	public static string ACHIEVEMENT_BEATING_THE_GAME_IN_EASY_MODE_FROM_CONTINUE = "ACHIEVEMENT_ID_PLACEHOLDER_04";
	public static string ACHIEVEMENT_BEATING_THE_GAME_IN_NORMAL_MODE_FROM_CONTINUE = "ACHIEVEMENT_ID_PLACEHOLDER_05";
	public static string ACHIEVEMENT_BEATING_THE_GAME_IN_HARD_MODE_FROM_CONTINUE = "ACHIEVEMENT_ID_PLACEHOLDER_06";
	public static string ACHIEVEMENT_BESTIARII_THE_LION_SLAYER = "ACHIEVEMENT_ID_PLACEHOLDER_07";
	public static string ACHIEVEMENT_YOU_HAD_YOUR_REMATCH_AND_WON = "ACHIEVEMENT_ID_PLACEHOLDER_08";
	public static string ACHIEVEMENT_YOUR_CHILD_HAS_BEEN_AVENGED = "ACHIEVEMENT_ID_PLACEHOLDER_09";
	public static string ACHIEVEMENT_YOUR_WIFE_HAS_BEEN_AVENGED = "ACHIEVEMENT_ID_PLACEHOLDER_10";	
	public static string ACHIEVEMENT_THE_BEST_GOLDEN_ARMOR = "ACHIEVEMENT_ID_PLACEHOLDER_11";
	public static string ACHIEVEMENT_SWORDS_AND_SHIELDS_COMPLETED = "ACHIEVEMENT_ID_PLACEHOLDER_12";
	public static string ACHIEVEMENT_THE_RETURN_TO_THE_COLISEUM_AS_A_FREE_MAN = "ACHIEVEMENT_ID_PLACEHOLDER_13";
	public static string ACHIEVEMENT_YOU_HAVE_ATTAINED_THE_NOVICIUS_TITLE = "ACHIEVEMENT_ID_PLACEHOLDER_14";
	public static string ACHIEVEMENT_YOU_HAVE_COMPLETED_YOUR_TRAINING_AND_HAVE_ATTAINED_THE_TIRO_TITLE = "ACHIEVEMENT_ID_PLACEHOLDER_15";
	public static string ACHIEVEMENT_YOU_EARNED_THE_RUDIS_SWORD_THE_PROOF_YOU_HAVE_ACHIEVED_YOUR_FREEDOM = "ACHIEVEMENT_ID_PLACEHOLDER_16";

	/// <summary>
	/// Reports the unlock to Google Play only while the connection state is connected, but saves it
	/// locally in every case, so an unlock made offline is still kept.
	/// </summary>
	public static void Unlock(string achievementId)
	{
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
			GooglePlayManager.instance.UnlockAchievementById (achievementId);
		
		GameDataManager.SaveUnlockAchievement (achievementId);
	}

	/// <summary>
	/// Chapter 1 scene 1 marks the intro as watched and unlocks the Novicius title. Chapter 4 scene
	/// 1 records the coliseum as unlocked and adds a Parse channel. Local push notifications are
	/// processed at the end whichever checks matched.
	/// </summary>
	public static void CheckForAchievementsAtStartingScene()
	{
			if (GameManager.Chapter == 1 && (GameManager.Scene == 1))
				GameDataManager.SaveAlreadyWatchedIntro ();

			if (GameManager.Chapter == 1 && (GameManager.Scene == 1))
				AchievementManager.Unlock (AchievementManager.ACHIEVEMENT_YOU_HAVE_ATTAINED_THE_NOVICIUS_TITLE);

			if (GameManager.Chapter == 4 && (GameManager.Scene == 1))
			{
				GameDataManager.SaveAlreadyUnlockedColiseum ();
				PushNotificationsManager.AddParseChannel("ALREADY_UNLOCKED_COLISEUM");
			}

		// Checked apart from chapter and scene, so every call made while coliseum mode is set
		// passes this achievement to Unlock again.
		if (GameManager.IsGameModeColiseum)
			AchievementManager.Unlock (AchievementManager.ACHIEVEMENT_THE_RETURN_TO_THE_COLISEUM_AS_A_FREE_MAN);

		PushNotificationsManager.ProcessLocalPushNotifications();
	}

	/// <summary>
	/// Maps a scene 4 kill in chapters 1, 2, 3, 5, 11 and 15 to one achievement each, and any other
	/// chapter or scene unlocks nothing. For example, chapter 11 with scene 4 unlocks the
	/// child-avenged achievement.
	/// </summary>
	public static void CheckForAchievementsAtKillingEnemy()
	{
		if (GameManager.Chapter == 1 && (GameManager.Scene == 4))
			AchievementManager.Unlock (AchievementManager.ACHIEVEMENT_YOU_HAVE_COMPLETED_YOUR_TRAINING_AND_HAVE_ATTAINED_THE_TIRO_TITLE);

		if (GameManager.Chapter == 2 && (GameManager.Scene == 4))
			AchievementManager.Unlock (AchievementManager.ACHIEVEMENT_BESTIARII_THE_LION_SLAYER);

		if (GameManager.Chapter == 3 && (GameManager.Scene == 4))
			AchievementManager.Unlock (AchievementManager.ACHIEVEMENT_YOU_EARNED_THE_RUDIS_SWORD_THE_PROOF_YOU_HAVE_ACHIEVED_YOUR_FREEDOM);

		if (GameManager.Chapter == 5 && (GameManager.Scene == 4))
			AchievementManager.Unlock (AchievementManager.ACHIEVEMENT_YOU_HAD_YOUR_REMATCH_AND_WON);

		if (GameManager.Chapter == 11 && (GameManager.Scene == 4))
			AchievementManager.Unlock (AchievementManager.ACHIEVEMENT_YOUR_CHILD_HAS_BEEN_AVENGED);

		if (GameManager.Chapter == 15 && (GameManager.Scene == 4))
			AchievementManager.Unlock (AchievementManager.ACHIEVEMENT_YOUR_WIFE_HAS_BEEN_AVENGED);
	}

	/// <summary>
	/// The golden armor achievement needs helmet, torso and legs all at level 14 together. The
	/// sword and shield level alone decides the other achievement, and both can unlock in one call.
	/// </summary>
	public static void CheckForAchievementsAtShopping()
	{
		if ((GameManager.currentHelmetLevel == 14) && (GameManager.currentTorsoLevel == 14) && (GameManager.currentLegsLevel == 14))
			AchievementManager.Unlock (AchievementManager.ACHIEVEMENT_THE_BEST_GOLDEN_ARMOR);

		if (GameManager.currentSwordShieldLevel == 14)
			AchievementManager.Unlock (AchievementManager.ACHIEVEMENT_SWORDS_AND_SHIELDS_COMPLETED);
	}

	/// <summary>
	/// Walks every achievement key Google Play holds and skips those it already reports unlocked.
	/// It unlocks only the rest whose key is in GameManager.AchievementsUnlocked, leaving keys
	/// missing from the local list untouched.
	/// </summary>
	public static void CheckForAchivementsNotUnlocked()
	{
		foreach (string key in GooglePlayManager.instance.achievements.Keys)
		{
			GPAchievement ach = GooglePlayManager.instance.GetAchievement(key);

			if (ach.state == GPAchievementState.STATE_UNLOCKED)
				continue;

			if (GameManager.AchievementsUnlocked.Contains(key))
				GooglePlayManager.instance.UnlockAchievementById(key);
		}
	}
}
