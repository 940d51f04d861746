// Stand-in for the Android Native plugin's device services (the plugin and Android are not on this machine):
// each prints what it was asked to do (no ads are shown, so the ad controller has nothing to do); local notifications
// are kept in memory until cancelled.
using System;
using System.Collections.Generic;

public static class AndroidNativeUtility
{
	public static void OpenAppRatingPage(string url)
	{
		Console.WriteLine("[Android] page opened: " + url);
	}
}

public static class AndroidSocialGate
{
	public static void StartShareIntent(string caption, string message, string packageNamePattern)
	{
		Console.WriteLine("[Android] share intent \"" + caption + "\": " + message);
	}
}

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
	int lastId;
	public readonly Dictionary<int, string> scheduled = new Dictionary<int, string>();

	public int ScheduleLocalNotification(string title, string message, int seconds)
	{
		lastId++;
		scheduled[lastId] = title + ": " + message;
		Console.WriteLine("[Android] notification " + lastId + " scheduled in " + seconds + " s: " + title + ": " + message);
		return lastId;
	}

	public void CancelAllLocalNotifications()
	{
		scheduled.Clear();
		Console.WriteLine("[Android] all local notifications cancelled");
	}
}

public class GoogleCloudMessageService : SA_Singleton<GoogleCloudMessageService>
{
	public void InitParsePushNotifications()
	{
		Console.WriteLine("[Android] Parse push notifications initialised");
	}
}

public class ImmersiveMode : SA_Singleton<ImmersiveMode>
{
	public void EnableImmersiveMode()
	{
		Console.WriteLine("[Android] immersive mode on");
	}
}

// No ads are shown here, so there are no ad event handlers to clear.
public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
	public void clearEvents()
	{
	}
}
