/*
 * Shows a line of fight dialogue in a UI Text and clears it after a delay that grows with its
 * length. Start subscribes the object to notification names chosen by its GameObject name. Each
 * handler stores the message, shows it in full, sets text and outline colors, stops any running
 * coroutine and starts TypeText unless the message is empty. TypeText blanks the text and posts
 * action changes for both sides. After an enemy welcome, it also chains the player's welcome line.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

// AutoType script for intro and winners/loosers
public class AutoType : MonoBehaviour
{
	/// <summary>
	/// Set to true only by WelcomeEnemyMessage; TypeText reads it to decide whether to post the
	/// player's welcome once the enemy's welcome clears.
	/// </summary>
	private bool isWelcomeMessage;
    public AudioClip sound;
	private string message;

    private void Start()
    {
        // An object named CantGiveUpMessage listens only for GameOverMessage; any other instance
        // takes the five dialogue notifications.
        if (name == "CantGiveUpMessage")
        {
            GameManager.Notifications.AddListener(this, "GameOverMessage");
        }
        else
        {
            GameManager.Notifications.AddListener(this, "PlayerMessage");
            GameManager.Notifications.AddListener(this, "EnemyMessage");
            GameManager.Notifications.AddListener(this, "WelcomePlayerMessage");
            GameManager.Notifications.AddListener(this, "WelcomeEnemyMessage");
            GameManager.Notifications.AddListener(this, "GetEnemyWasDefeatedMessage");
        }
    }

    private void GameOverMessage(string msg)
    {
        message = msg;
        GetComponent<Text>().text = msg;

        isWelcomeMessage = false;

        // Cancels a pending TypeText, so an older message's timer cannot blank this text or post
        // its notifications early.
        StopAllCoroutines();
        if (!string.IsNullOrEmpty(msg))
        {
            StartCoroutine(TypeText());
        }
    }

    private void PlayerMessage(string msg)
    {
        // Player lines are ignored while the player is dead, leaving the current text and timer
        // untouched.
        if (!GameManager.isPlayerAlive) return;
        message = msg;
        GetComponent<Text>().text = msg;
        GetComponent<Text>().color = Color.white;
        GetComponent<Outline>().effectColor = Color.black;

        isWelcomeMessage = false;

        StopAllCoroutines();
        if (!string.IsNullOrEmpty(msg))
        {
            StartCoroutine(TypeText());
        }
    }

    private void EnemyMessage(string msg)
    {
        message = msg;
        GetComponent<Text>().text = msg;
        GetComponent<Text>().color = Color.black;
        GetComponent<Outline>().effectColor = Color.white;

        isWelcomeMessage = false;

        StopAllCoroutines();
        if (!string.IsNullOrEmpty(msg))
        {
            StartCoroutine(TypeText());
        }
    }

    private void WelcomePlayerMessage(string msg)
    {
        if (!GameManager.isPlayerAlive) return;
        message = msg;
        GetComponent<Text>().text = msg;
        GetComponent<Text>().color = Color.white;
        GetComponent<Outline>().effectColor = Color.black;

        isWelcomeMessage = false;

        StopAllCoroutines();
        if (!string.IsNullOrEmpty(msg))
        {
            StartCoroutine(TypeText());
        }
    }

    private void WelcomeEnemyMessage(string msg)
    {
        message = msg;
        GetComponent<Text>().text = msg;
        GetComponent<Text>().color = Color.black;
        GetComponent<Outline>().effectColor = Color.white;

		// Only this handler sets the flag, so the welcome chain in TypeText follows the enemy's
		// welcome and nothing else.
		isWelcomeMessage = true;

        StopAllCoroutines();
        if (!string.IsNullOrEmpty(msg))
        {
            StartCoroutine(TypeText());
        }
    }

    private IEnumerator TypeText()
    {
		// The wait is 0.1 seconds per character of the stored message: a 40-character line stays
		// on screen for 4 seconds.
		yield return new WaitForSeconds(message.Length * 0.1f);
        GetComponent<Text>().text = string.Empty;

		GameManager.Notifications.PostNotification(new ActionInfo(true, true, true), "ChangePlayerAction");
		GameManager.Notifications.PostNotification(new ActionInfo(true, true, true), "ChangeEnemyAction");

        // Only in the PLAYERVSENEMYATKDEF level is the FrameInput image shown again once the
        // message clears.
        if (Application.loadedLevelName == "PLAYERVSENEMYATKDEF")
        {
            GameObject.Find("FrameInput").GetComponent<Image>().enabled = true;
        }

		// The chain runs only when killedBySameEnemy is 0. The flag is cleared first, so the
		// player's welcome cannot start another chain.
		if (isWelcomeMessage && GameManager.killedBySameEnemy == 0)
        {
			isWelcomeMessage = false;
			GameManager.Notifications.PostNotification(Messages.GetPlayerWelcome(GameManager.Scene, GameManager.Chapter, GameManager.EnemyCurrentIndex), "WelcomePlayerMessage");
        }

    }
}
