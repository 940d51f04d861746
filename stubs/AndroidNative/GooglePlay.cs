// Stand-in for the Android Native plugin's Google Play Games services (the plugin and Google Play are not on this
// machine). Sign-in connects a local account at once; the account keeps its unlocked achievements and submitted
// scores in memory. The achievement list is store data the host registers with RegisterAchievement. Results are
// delivered synchronously through the plugin's static events.
using System;
using System.Collections.Generic;

/// <summary>
/// Sign-in state is one static flag that GooglePlayConnection sets and GooglePlayManager reads:
/// while signed out, unlocks and score submissions are dropped without output, and both load calls
/// report failure. LoadAchievements rebuilds the achievement dictionary from the registered list
/// and marks as unlocked each id in the account's unlocked list, so an achievement unlocked before
/// the load still shows as unlocked.
/// </summary>
public enum GPConnectionState
{
	STATE_DISCONNECTED,
	STATE_CONNECTED
}

public enum GPAchievementState
{
	STATE_UNLOCKED,
	STATE_REVEALED
}

public enum GP_ConnectionResultCode
{
	SUCCESS
}

public class GooglePlayConnectionResult
{
	public GP_ConnectionResultCode code = GP_ConnectionResultCode.SUCCESS;

	public bool IsSuccess { get { return code == GP_ConnectionResultCode.SUCCESS; } }
}

public class GooglePlayResult
{
	public bool isSuccess;

	public GooglePlayResult(bool isSuccess)
	{
		this.isSuccess = isSuccess;
	}
}

public class GPAchievement
{
	public string id;
	public string name;
	public GPAchievementState state;
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived = delegate { };

	public void connect()
	{
		if (state == GPConnectionState.STATE_CONNECTED)
			return;
		state = GPConnectionState.STATE_CONNECTED;
		Console.WriteLine("[Google Play Games] signed in with the local account");
		ActionConnectionResultReceived(new GooglePlayConnectionResult());
	}

	public void disconnect()
	{
		state = GPConnectionState.STATE_DISCONNECTED;
		Console.WriteLine("[Google Play Games] signed out");
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	static List<GPAchievement> registered = new List<GPAchievement>();

	public static event Action<GooglePlayResult> ActionAchievementsLoaded = delegate { };
	public static event Action<GooglePlayResult> ActionLeaderboardsLoaded = delegate { };

	public Dictionary<string, GPAchievement> achievements = new Dictionary<string, GPAchievement>();
	// The local account's data.
	public readonly List<string> unlockedAchievements = new List<string>();
	public readonly Dictionary<string, long> submittedScores = new Dictionary<string, long>();

	// Host: registers an achievement of the game's Google Play listing.
	public static void RegisterAchievement(string id, string name)
	{
		registered.Add(new GPAchievement { id = id, name = name, state = GPAchievementState.STATE_REVEALED });
	}

	static bool Connected { get { return GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED; } }

	public void LoadAchievements()
	{
		if (!Connected)
		{
			ActionAchievementsLoaded(new GooglePlayResult(false));
			return;
		}
		achievements.Clear();
		foreach (GPAchievement a in registered)
			achievements[a.id] = new GPAchievement { id = a.id, name = a.name,
				state = unlockedAchievements.Contains(a.id) ? GPAchievementState.STATE_UNLOCKED : a.state };
		ActionAchievementsLoaded(new GooglePlayResult(true));
	}

	public void LoadLeaderBoards()
	{
		ActionLeaderboardsLoaded(new GooglePlayResult(Connected));
	}

	public GPAchievement GetAchievement(string id)
	{
		return achievements.ContainsKey(id) ? achievements[id] : null;
	}

	public void UnlockAchievementById(string id)
	{
		if (!Connected)
			return;
		if (!unlockedAchievements.Contains(id))
			unlockedAchievements.Add(id);
		if (achievements.ContainsKey(id))
			achievements[id].state = GPAchievementState.STATE_UNLOCKED;
		Console.WriteLine("[Google Play Games] achievement unlocked: " + id);
	}

	public void SubmitScoreById(string leaderboardId, long score)
	{
		if (!Connected)
			return;
		submittedScores[leaderboardId] = score;
		Console.WriteLine("[Google Play Games] score " + score + " submitted to " + leaderboardId);
	}

	public void ShowLeaderBoardById(string leaderboardId)
	{
		Console.WriteLine("[Google Play Games] leaderboard " + leaderboardId + " shown: "
			+ (submittedScores.ContainsKey(leaderboardId) ? "your score " + submittedScores[leaderboardId] : "no score yet"));
	}

	public void ShowAchievementsUI()
	{
		Console.WriteLine("[Google Play Games] achievements shown: " + unlockedAchievements.Count + " of " + achievements.Count + " unlocked");
	}
}
