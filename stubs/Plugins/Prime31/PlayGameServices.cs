// Stand-in for Prime31's Google Play Game Services plug-in (PlayGameServices, GPGManager,
// GPGPlayerInfo). Play Games sign-in is not rebuilt: one local player signs in when authenticate
// or attemptSilentAuthentication is called, the scores and achievements sent while signed in are
// kept here, and the screens that showLeaderboards and showAchievements would open are logged.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GPGPlayerInfo
{
	public string name;
}

public static class GPGManager
{
	public static Action<string> authenticationSucceededEvent;
	public static Action<string> authenticationFailedEvent;
	public static Action licenseCheckFailedEvent;
	public static Action<string, string> unlockAchievementFailedEvent;
	public static Action<string, bool> unlockAchievementSucceededEvent;
}

public static class PlayGameServices
{
	public static string playerName = "Player";
	/// <summary>The last score submitted to each leaderboard.</summary>
	public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
	public static readonly List<string> achievements = new List<string>();
	static bool signedIn;

	public static void authenticate()
	{
		signedIn = true;
		Debug.Log("[PlayGames] signed in: " + playerName);
		GPGManager.authenticationSucceededEvent?.Invoke(playerName);
	}

	public static void attemptSilentAuthentication() => authenticate();

	public static bool isSignedIn() => signedIn;

	public static void signOut()
	{
		signedIn = false;
		Debug.Log("[PlayGames] signed out");
	}

	public static GPGPlayerInfo getLocalPlayerInfo() => new GPGPlayerInfo { name = signedIn ? playerName : "" };

	public static void submitScore(string leaderboardId, long score)
	{
		if (!signedIn) return;
		scores[leaderboardId] = score;
		Debug.Log("[PlayGames] score " + score + " to " + leaderboardId);
	}

	public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
	{
		if (!signedIn)
		{
			GPGManager.unlockAchievementFailedEvent?.Invoke(achievementId, "not signed in");
			return;
		}
		bool newlyUnlocked = !achievements.Contains(achievementId);
		if (newlyUnlocked) achievements.Add(achievementId);
		GPGManager.unlockAchievementSucceededEvent?.Invoke(achievementId, newlyUnlocked);
	}

	public static void showLeaderboards()
	{
		var shown = new List<string>();
		foreach (var s in scores) shown.Add(s.Key + " " + s.Value);
		Debug.Log("[PlayGames] leaderboards screen: " + string.Join(", ", shown));
	}

	public static void showAchievements() => Debug.Log("[PlayGames] achievements screen: " + string.Join(", ", achievements));
}
