/*
 * Drives the end-of-game credits. Start unlocks one achievement chosen by GameDemand and
 * isPlayingFromContinuePlus, marks the story finished, resets chapter, scene and enemy index, and
 * cancels local notifications. It also puts the credits text at y -1300. The first Update adds or
 * removes push channels once. After that, each Update appends a line break every moveSpeed seconds
 * and counts it. Past maxCounter the player is animated and sent off screen left; four ticks later
 * Wife and Child are shown and the game is saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveCredits : MonoBehaviour {
	
	public Text creditsText;

	public float moveSpeed = 0.05f;
	
	public float counter = 0;
	public float currentTime = 0;
	
	public int maxCounter = 350;

	/// <summary>
	/// Set in Start and read only in the first Update, guarded by parseHasBeenSet.
	/// </summary>
	private bool parseRemoveBeatingInEasy;
	private bool parseAddBeatingInNormal;
	private bool parseRemoveBeatingInNormal;
	private bool parseAddBeatingInHard;
	private bool parseHasBeenSet;
	
	void Start() {
		
		// Set for every difficulty, so the easy channel is removed even on NORMAL or HARD.
		parseRemoveBeatingInEasy = true;
		
		if(GameManager.GameDemand == GameManager.Difficulty.NORMAL) {
			
			if(GameManager.isPlayingFromContinuePlus) {
				
				AchievementManager.Unlock(AchievementManager.ACHIEVEMENT_BEATING_THE_GAME_IN_NORMAL_MODE_FROM_CONTINUE);
			
			} else {
				
				AchievementManager.Unlock(AchievementManager.ACHIEVEMENT_BEATING_THE_GAME_IN_NORMAL_MODE);
			
			}
			
			parseAddBeatingInNormal = true;
			
		} else if(GameManager.GameDemand == GameManager.Difficulty.HARD) {
			
			if(GameManager.isPlayingFromContinuePlus) {
				
				AchievementManager.Unlock(AchievementManager.ACHIEVEMENT_BEATING_THE_GAME_IN_HARD_MODE_FROM_CONTINUE);
			
			} else {
				
				AchievementManager.Unlock(AchievementManager.ACHIEVEMENT_BEATING_THE_GAME_IN_HARD_MODE);
				
			}
			
			parseRemoveBeatingInNormal = true;
			parseAddBeatingInHard = true;
			
		}
		
		GameManager.GameStoryFinished = true;
		
		GameManager.Chapter = 1;
		GameManager.Scene = 1;
		
		GameManager.EnemyCurrentIndex = 0;

		PushNotificationsManager.CancelAllLocalNotifications();
		
		creditsText.rectTransform.localPosition = new Vector3(creditsText.rectTransform.localPosition.x, -1300f, 0f);
		
	}
	
	void Update() {
		
		if(parseRemoveBeatingInEasy && !parseHasBeenSet) {
			
			PushNotificationsManager.RemoveParseChannel("BEATING_THE_GAME_IN_EASY_MODE");
			
		}
		
		if(parseAddBeatingInNormal && !parseHasBeenSet) {
			
			PushNotificationsManager.AddParseChannel("BEATING_THE_GAME_IN_NORMAL_MODE");
			
		}
		
		if(parseRemoveBeatingInNormal && !parseHasBeenSet) {
			
			PushNotificationsManager.RemoveParseChannel("BEATING_THE_GAME_IN_NORMAL_MODE");
			
		}
		
		if(parseAddBeatingInHard && !parseHasBeenSet) {
			
			PushNotificationsManager.AddParseChannel("BEATING_THE_GAME_IN_HARD_MODE");
			
		}
		
		// Set after all four checks, so the channel calls happen on the first frame only.
		parseHasBeenSet = true;
		
		
		currentTime += Time.deltaTime;
		
		// At most one tick per frame, and resetting to 0 drops any surplus time. With moveSpeed
		// 0.05 and maxCounter 350, counter reaches 351 after at least about 17.6 s.
		if(currentTime > moveSpeed) {
			
			creditsText.text += "\n";

			currentTime = 0.0f;
			counter++;
			
		}

		// Once true this stays true, so Find and the assignments repeat every following frame.
		if(counter > maxCounter) {
			
			GameObject.Find("Player").GetComponent<Animator>().enabled = true;
			
		}
		
		if(counter > maxCounter) {
			
			GameObject.Find("Player").GetComponent<PlayerBase>().scriptedact = GameManager.ScriptedActEnum.GOLEFTOFFSCREEN;
			
		}
		
		// From counter 355 on this runs every frame, so the save repeats each frame. Its errors
		// are logged.
		if(counter > maxCounter + 4) {
			
			GameObject.Find("Wife").GetComponent<SpriteRenderer>().enabled = true;
			GameObject.Find("Child").GetComponent<SpriteRenderer>().enabled = true;
			
			try {
				GameDataManager.SaveGameData();
			} catch (System.Exception e) {
				Debug.LogError(e);
			}
			
		}

	}
	
}
