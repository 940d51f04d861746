/*
 * Shows a status text when the notification for its side arrives, floats it toward y 3.5 over one
 * second, then hides it by zeroing alpha. In Coliseum mode outside the MULTIPLAYER level, hiding
 * also posts MakeEnemyRankVisible.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageText : MonoBehaviour {
	
	private float currentTime = 0;
	private Color currentColor;
	public Text textInfo;
	private bool activate;
	
	// Use this for initialization
    private void Start () {
        // Keeps the starting RGB so the hide step changes only alpha.
        currentColor = textInfo.color;
				
		GameManager.Notifications.AddListener (this, "ShowingPlayerStatus");
    	GameManager.Notifications.AddListener (this, "ShowingEnemyStatus");
    }
	
	// Update is called once per frame
    private void Update () {
		if (activate) {
			currentTime += Time.deltaTime;
			// The lerp factor is the elapsed time and the start is the current position, so the
			// text eases in and lands on 3.5 at one second. At 0.5 s it covers half the remaining
			// gap.
			transform.position = Vector2.Lerp (transform.position, new Vector2 (transform.position.x, 3.5f), currentTime);
			if (currentTime >= 1) {
				activate = false;
				currentTime = 0;
				textInfo.color = new Color (currentColor.r, currentColor.g, currentColor.b, 0);
				if (GameManager.IsGameModeColiseum && Application.loadedLevelName != "MULTIPLAYER") {
					GameManager.Notifications.PostNotification (this, "MakeEnemyRankVisible");
				}
			}
		}
	}
    
	private void ShowingPlayerStatus () {
		// Every instance listens for both notifications, so the object name decides which one
		// reacts.
		if (name == "statusTextFromPlayer") {
			transform.localPosition = new Vector2 (0, 2.5f);
			textInfo.color = new Color (textInfo.color.r, textInfo.color.g, textInfo.color.b, 1);
			activate = true;
			currentTime = 0;
		}
	}
	
	private void ShowingEnemyStatus () {
		if (name == "statusTextFromEnemy") {
			transform.localPosition = new Vector2 (0, 2.5f);
			textInfo.color = new Color (textInfo.color.r, textInfo.color.g, textInfo.color.b, 1);
			activate = true;
			currentTime = 0;
		}
	}
}
