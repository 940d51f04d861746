/*
 * On reaching the ending, unlocks the easy-mode achievement for this path, marks the story
 * finished, resets chapter, scene and enemy index, updates push notifications, then saves.
 */
using UnityEngine;

public class EndingScreen : MonoBehaviour {
	
	// Use this for initialization
	public void Start (){ 

		if (GameManager.isPlayingFromContinuePlus) {
			AchievementManager.Unlock (AchievementManager.ACHIEVEMENT_BEATING_THE_GAME_IN_EASY_MODE_FROM_CONTINUE);
		} else {
			AchievementManager.Unlock (AchievementManager.ACHIEVEMENT_BEATING_THE_GAME_IN_EASY_MODE);
		}
		
		GameManager.GameStoryFinished = true;
                
		GameManager.Chapter = 1;
		
		GameManager.Scene = 1;
		
		GameManager.EnemyCurrentIndex = 0;
		
		PushNotificationsManager.AddParseChannel ("BEATING_THE_GAME_IN_EASY_MODE");
		
		PushNotificationsManager.CancelAllLocalNotifications ();

        // An exception from saving is logged, not thrown, so Start still completes.
        try {
            GameDataManager.SaveGameData();
        } catch (System.Exception e) {
            Debug.LogError(e);
        }
	}
	
	public void ContinuePlayingButton () {
		// Loads the first scene in the build list.
		Application.LoadLevel (0);
	}
}
