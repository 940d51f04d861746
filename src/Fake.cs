/*
 * Wraps Unity keyboard input so code can inject a simulated key through keyDown alongside real
 * presses. GetKeyDown consumes an injected key once reported, GetKey reports it without clearing,
 * and GetKeyUp reads only the real keyboard.
 */
using UnityEngine;

public static class Fake
{
	// KEY BOARD FAKE

	public static KeyCode keyDown = KeyCode.None;

	public static bool PLAYER1UP = false;
	public static bool PLAYER1MED = false;
	public static bool PLAYER1DWN = false;
	public static bool PLAYER2UP = false;
	public static bool PLAYER2MED = false;
	public static bool PLAYER2DWN = false;
	
	public static bool ATTACKUP = false;
	public static bool ATTACKMED = false;
	public static bool ATTACKDWN = false;
	public static bool DEFENSEUP = false;
	public static bool DEFENSEMED = false;
	public static bool DEFENSEDWN = false;

	public static bool GetKeyDown(KeyCode key)
	{
		if (keyDown == key)
		{
			// Cleared here so one injected press counts as a single down event.
			keyDown = KeyCode.None;
			return true;
		}

		return Input.GetKeyDown(key);
	}

	public static bool GetKey(KeyCode key)
	{
		if (keyDown == key)
			return true;

		return Input.GetKey(key);
	}

	public static bool GetKeyUp(KeyCode key)
	{
		return Input.GetKeyUp(key);
	}

}
