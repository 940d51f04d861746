/*
 * Supplies the dialogue lines shown in fights, chosen by chapter, scene and enemy index. Fixed
 * lines are checked first, and later if-blocks overwrite earlier ones. An empty result means there
 * is no line, while the kill, game-over and enemy-hits methods fall back to a random pick from a
 * short list. GetEnemyWelcome is the only method with side effects: when it returns a line, it
 * also posts action changes and hides the input frame.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Messages
{
	/// <summary>
	/// Coliseum fights have no welcome line; otherwise, repeat deaths against the same enemy take
	/// precedence over scripted lines.
	/// </summary>
	public static string GetEnemyWelcome(int scene, int chapter, int index)
	{
		if(GameManager.IsGameModeColiseum)
			return string.Empty;

		string Message = string.Empty;

		// Needs at least one repeat death and is skipped when the chapter is 2 or the scene is 4,
		// either one alone: chapter 2, scene 1 is skipped.
		if (GameManager.killedBySameEnemy > 0 && chapter != 2 && scene != 4) 
		{
			List<string> list = new List<string>();
			// A new System.Random seeded from the clock on each call; rnd.Next(list.Count) picks
			// an index from 0 to Count minus 1.
			System.Random rnd = new System.Random();

			list.Add ("Its you again?!");
			list.Add ("How many times will I have to crush you?");
			list.Add ("Im stronger than you GET OVER IT");

			// From two repeat deaths on, two more lines quote the count, giving five candidates
			// instead of three.
			if (GameManager.killedBySameEnemy > 1) 
			{
				list.Add ("I've beat you " + GameManager.killedBySameEnemy + " times can do it again");
				list.Add ("I've defeat you " + GameManager.killedBySameEnemy + " times isn't that enough?");
			}
			    return list [rnd.Next (list.Count)];
		}

		// Chapter 1 lines depend on scene and index; any scene or index without a case leaves
		// Message empty.
		if (chapter == 1) 
		{
			switch (scene) 
			{
			case 1:
				if (index == 0) 
				{
					Message = "Your are now a slave and I am your Trainer, I will teach you how to die gracefully";
				}
				if (index == 1) 
				{
					Message = "Don't be too excited, the Doctore just let you pass";
				}
				if (index == 2) 
				{
						Message = "A new brother!, I'll have some fun with you";
				}
				break;

			case 2:
				if (index == 2) 
				{
					Message = "We meet again my brother";
				}
				break;

			case 3:
				if (index == 1) 
				{
					Message = "Brother! It's been a long time since we fought";
				}
				break;

			case 4:
				if (index == 0) 
				{
					Message = "This is your last test before you go to the arena, this time it wont be easy";
				}
				break;
			}
		}
		// Scene 4 of these chapters gets a line for any index, while chapter 4, scene 1 gets one
		// only at index 0.
		if (chapter == 2 &&  scene == 4) {
			Message = "GRRRRRRRRRR";
		}
		if (chapter == 3 &&  scene == 4) {
			Message = "I guess we will have our last chance brother, the winner will have his freedom";
		}
		if (chapter == 4 &&  scene == 1 && index == 0) {
				Message = "And you thought you were free, we dont let anyone pass from here";
		}
		if (chapter == 4 &&  scene == 4) {
			Message = "You wont go any further";
		}
		if (chapter == 5 && scene == 4) {
			Message = "I remember you. You are the one we took from this village";
		}
		if (chapter == 11 && scene == 4) {
			Message = "I heard you killed my brother, how dare you compare his life with your stupid child's life";
		}
		if (chapter == 15 && scene == 4) {
			Message = "You must have a lot of guts to come up here, I'm a general!, I'll send you back with your family";
		}

		// Actions change only when there is a line: the player gets ActionInfo(false, true,
		// false), the enemy gets all false, and the FrameInput image is hidden.
		if (!string.IsNullOrEmpty(Message)) {
			GameManager.Notifications.PostNotification (new ActionInfo (false, true, false), "ChangePlayerAction");
			GameManager.Notifications.PostNotification (new ActionInfo (false, false, false), "ChangeEnemyAction");
			GameObject.Find ("FrameInput").GetComponent<UnityEngine.UI.Image> ().enabled = false;
		}
		return Message;
	}

	/// <summary>
	/// Covers the same chapter, scene and index cases as GetEnemyWelcome with the player's reply,
	/// but it has no coliseum or repeat-death check and no side effects.
	/// </summary>
	public static string GetPlayerWelcome(int scene, int chapter, int index)
	{
		string Message = string.Empty;
		if (chapter == 1) 
		{
			switch (scene) 
			{
			case 1:
				if (index == 0) 
				{
					Message = "You are just another slave, like all of us here";
				}
				if (index == 1) 
				{
					Message = "I know, and I suppose you wont";
				}
				if (index == 2) 
				{
					Message = "I am not your brother!";
				}
				break;

			case 2:
				if (index == 2) 
				{
					Message = "I told you I am not your brother!";
				}
				break;

			case 3:
				if (index == 1) 
				{
					Message = "This time don't give me any chance";
				}
				break;

			case 4:
				if (index == 0) 
				{
					Message = "Lets do it, I am ready!";
				}
				break;
			}
		}

		if (chapter == 2 && scene == 4 ) {
			Message = "Come on monster!, I 'm not afraid but you should";
		}

		if (chapter == 3 && scene == 4) {
			Message = "Lets show all this people what we can do";
		}

		if (chapter == 4 &&  scene == 1 && index == 0) {
			Message = "Just get out of my way you morons!";
		}
		if (chapter == 4 &&  scene == 4) {
			Message = "We will see that";
		}
		if (chapter == 5 && scene == 4) {
			Message = "I will walk over your mutilated body";
		}
		if (chapter == 11 && scene == 4) {
			Message = "I will make you bleed until you drown in your own blood";
		}
		if (chapter == 15 && scene == 4) {
			Message = "I know exactly how many pieces I will cut you in";
		}

		return Message;
	}

	/// <summary>
	/// Only chapter 1 has lines here, so every other chapter returns an empty string.
	/// </summary>
	public static string GetEnemyWasDefeatedMessage(int scene, int chapter, int index)
	{
		string Message = string.Empty;

		if (chapter == 1) 
		{
			switch (scene) 
			{
			case 1:
				if (index == 0) 
				{
						Message = "You will be a good candidate";
				}
				if (index == 1) 
				{
						Message = "You are stronger than I thought";
				}
				if (index == 2) 
				{
						Message = "Novicius!, I understimated you ";
				}
				break;

			case 2:
				if (index == 2) 
				{
						Message = "You are good brother";
				}
				break;

			case 3:
				if (index == 1) 
				{
					Message = "You are almost as good as me";
				}
				break;

			case 4:
				if (index == 0) 
				{
					Message = "You are ready. Now you will have to kill or die";
				}
				break;
			}
		}

		return Message;
	}

	public static string GetRandomEnemyWasKillMessage(int scene, int chapter, int index)
	{
		string Message = string.Empty;
		// Every chapter 1 kill gets the same line; the scene 4 checks below set lines for chapters
		// 2, 3, 5, 11 and 15.
		if (chapter == 1) 
		{
			Message = "...";
		}

		if (chapter == 2 && scene == 4) {
				Message = "Die beast!!";
		}

		if (chapter == 3 && scene == 4) {
			Message = "Forgive me my brother";
		}

		if (chapter == 5 && scene == 4) {
			Message = "My revenge has just started";
		}
		if (chapter == 11 && scene == 4) {
			Message = "My child is now avenged";
		}
		if (chapter == 15 && scene == 4) {
			Message = "Finaly!! My path to redemption has ended!";
		}

		if (!string.IsNullOrEmpty (Message)) {
			return Message;
		}

		// Reached only when no fixed line applies, as in chapter 4, scene 4, and picks one of four
		// lines.
		List<string> list = new List<string>();
		System.Random rnd = new System.Random();
		list.Add ("Get out of my way!");
		list.Add ("Weak!");
		list.Add ("Go to hell");
		list.Add ("Rot in hell");
		return list [rnd.Next (list.Count)];
	}

	public static string GetRandomPlayerWasKillMessage (int scene, int chapter, int index) {
			
		string Message = string.Empty;
		// Chapter 1 gets a fixed line, which the next check replaces at scene 4.
		if (chapter == 1) 
		{
			Message = "Get away Novicius!";
		}

		if (chapter == 1 && scene == 4) {
			Message = "Try again, and try harder!";
		}
		if (chapter == 2 && scene == 4) {
			Message = "GRRRRRRRRRRRR";
		}
		if (chapter == 3 && scene == 4) {
			Message = "Come on brother, you are better than that!";
		}
		if (chapter == 5 && scene == 4) {
			Message = "Dieee just like your wife and child";
		}
		if (chapter == 11 && scene == 4) {
			Message = "Just go with your child!";
		}
		if (chapter == 15 && scene == 4) {
			Message = "Give my regards to your stupid wife and child";
		}

		if (!string.IsNullOrEmpty (Message)) 
		{
			return Message;
		}

		// Every other chapter and scene falls back to one of four random lines.
		List<string> list = new List<string>();
		System.Random rnd = new System.Random();
		list.Add ("Dieeeee!");
		list.Add ("Farewell!");
		list.Add ("Screw off");
		list.Add ("Out of my sight!");
		return list [rnd.Next (list.Count)];

	}

	/// <summary>
	/// The chapter 1 case sets an empty line, so every call reaches the random pick among three
	/// lines.
	/// </summary>
	public static string GetRandomGameOverMessage(int scene, int chapter, int index)
	{
		string Message = string.Empty;
		if (chapter == 1) {
			switch (scene) {
			case 1:
				if (index == 0) {
					Message = string.Empty;
				}
				break;
			}

		}

		if (!string.IsNullOrEmpty (Message)) {
			return Message;
		}


		List<string> list = new List<string>();
		System.Random rnd = new System.Random();
		list.Add ("You aren't gonna beat me again!");
		list.Add ("I wont give up!");
		list.Add ("He is too strong");
		return list [rnd.Next (list.Count)];
	}

	/// <summary>
	/// Returns an empty string for every input.
	/// </summary>
	public static string GetRandomEnemyWasHitMessage(int scene, int chapter, int index)
	{
		string Message = string.Empty;
		
		if (chapter == 1) {
			switch (scene) {
			case 1:
				
				break;
			}

		}

		if (!string.IsNullOrEmpty(Message))
		{
			return Message;
		}

		

		List<string> list = new List<string>();
		list.Add ("Is that all what you have?");
		list.Add ("You hit like a girl!");
		list.Add ("How you dare");
		list.Add ("Damn you!!");
		list.Add ("This is the END for you");
		list.Add ("I have never seen such clumsy swordplay!");
		list.Add ("Every enemy I've met I've annihilated");

		return string.Empty;
	}

	/// <summary>
	/// The chapter 1 case sets an empty line, so every call ends in a random pick among seven
	/// lines.
	/// </summary>
	public static string GetRandomEnemyHitsMessage(int scene, int chapter, int index)
	{
		string Message = string.Empty;

		if (chapter == 1) {
			switch (scene) {
			case 1:

				if (index == 0) {
					Message = string.Empty;
				}
				break;
			}
		}

		if (!string.IsNullOrEmpty(Message))
		{
			return Message;
		}

		List<string> list = new List<string>();
		System.Random rnd = new System.Random();
		list.Add ("Does that shield serves for something?");
		list.Add ("You are too slow");
		list.Add ("Take this!");
		list.Add ("My weapon will wipe all your blood!");
		list.Add ("I'll leave you devasted and mutilated!");
		list.Add ("I want your blood");
		list.Add ("You are not match for me");
		return list [rnd.Next (list.Count)];

	
	}

}
