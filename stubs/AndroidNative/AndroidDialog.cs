// Stand-in for the Android Native plugin's native pop-ups (the plugin and Android are not on this machine).
// A dialog is printed and stays open until the host answers it with AndroidDialog.Answer (the example's
// `answer YES|NO`), which fires its OnComplete; a message is printed and needs no answer.
using System;

public enum AndroidDialogResult
{
	YES,
	NO
}

public class AndroidDialog
{
	static AndroidDialog open;

	public event Action<AndroidDialogResult> OnComplete = delegate { };

	public static AndroidDialog Create(string title, string message, string yes, string no)
	{
		Console.WriteLine("[Android] dialog \"" + title + "\": " + message + " [" + yes + "] [" + no + "]");
		open = new AndroidDialog();
		return open;
	}

	// Host: answers the open dialog; false when no dialog is open.
	public static bool Answer(bool yes)
	{
		if (open == null)
			return false;
		AndroidDialog dialog = open;
		open = null;
		Console.WriteLine("[Android] dialog answered " + (yes ? "YES" : "NO"));
		dialog.OnComplete(yes ? AndroidDialogResult.YES : AndroidDialogResult.NO);
		return true;
	}
}

public static class AndroidMessage
{
	public static void Create(string title, string message)
	{
		Console.WriteLine("[Android] message \"" + title + "\": " + message);
	}
}
