using System.Collections.Generic;

/// <summary>
/// The Facebook values of this session, as DHFacebook fills them: the player (userId, userName,
/// email), the friends' scores list in leaderboard order (userListIDs, userListNames,
/// userListScores) and the app requests that wait for the player (notification_*; each is a dog
/// sent, gift_keyword, or a dog asked for, requestgift_keyword). They start, and reset_values
/// brings them back, as for a player not signed in. ServerMaps and the level editors read them.
/// </summary>
public static class FBParameters
{
	public static string fbAppID = string.Empty;
	public static string gift_keyword = "dog_gift";
	public static string requestgift_keyword = "dog_request";

	public static string userId;
	public static string userName;
	public static string email;

	public static List<string> userListIDs;
	public static List<string> userListNames;
	public static List<double> userListScores;
	public static int leaderboardTotal;
	public static int leaderboardCount;

	public static List<string> notification_id;
	public static List<string> notification_type;
	public static List<string> notification_friendid;
	public static List<string> notification_fromid;
	public static int notifications_counter;

	static FBParameters() {
		reset_values();
	}

	public static void reset_values() {
		userId = string.Empty;
		userName = string.Empty;
		email = string.Empty;
		userListIDs = new List<string>();
		userListNames = new List<string>();
		userListScores = new List<double>();
		leaderboardTotal = 0;
		leaderboardCount = 0;
		notification_id = new List<string>();
		notification_type = new List<string>();
		notification_friendid = new List<string>();
		notification_fromid = new List<string>();
		notifications_counter = 0;
	}

	/// <summary>A leaderboard to lay out the list without Facebook (DHFacebook.sample_friends): the player and three friends.</summary>
	public static void sample_friends() {
		userListIDs = new List<string> { "sample1", "sample2", userId, "sample3" };
		userListNames = new List<string> { "Ann", "Ben", userName, "Carla" };
		userListScores = new List<double> { 350, 120, SaveLoadData.loadInt("zombies_killed", 0), 0 };
		leaderboardTotal = userListIDs.Count;
		leaderboardCount = 0;
	}

	/// <summary>Requests to go with sample_friends (DHFacebook.sample_notifications): Ann sent the player a dog, Ben asks for one.</summary>
	public static void sample_notifications() {
		notification_id = new List<string> { "sample_request1", "sample_request2" };
		notification_type = new List<string> { gift_keyword, requestgift_keyword };
		notification_fromid = new List<string> { "sample1", "sample2" };
		notification_friendid = new List<string> { userId, userId };
		notifications_counter = notification_id.Count;
	}
}
