// Stand-in for the Facebook SDK for Unity (FB, FBResult, Facebook.HttpMethod). Facebook sign-in is
// not rebuilt: FB.Login signs in one local player, and FB.API answers the Graph paths that the game
// asks (/me, /me/scores, /app/scores, me/apprequests, DELETE of a request) from the state kept here,
// as JSON in the Graph's shape. FB.AppRequest keeps the requests it sends. A test may give the
// player friends (Friends), their scores (Scores) and requests sent to the player (Requests).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Facebook;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod { GET, POST, DELETE }
}

public class FBResult
{
	public FBResult(string text, string error)
	{
		Text = text;
		Error = error;
	}

	public string Text { get; private set; }
	public string Error { get; private set; }
}

public static class FB
{
	/// <summary>An app request from one user to another; data is the game's keyword for it.</summary>
	public class Request
	{
		static int count;
		public readonly string id, from, to, data, message;

		public Request(string from, string to, string data, string message)
		{
			this.from = from;
			this.to = to;
			this.data = data;
			this.message = message;
			id = ++count + (to == null ? "" : "_" + to);
		}
	}

	public const string LocalId = "100001";
	public static string LocalName = "Player", LocalEmail = "player@example.com";
	/// <summary>The player's friends who play the game, by user id: their names.</summary>
	public static readonly Dictionary<string, string> Friends = new Dictionary<string, string>();
	/// <summary>The scores posted to the game, by user id, the player's own among them.</summary>
	public static readonly Dictionary<string, int> Scores = new Dictionary<string, int>();
	/// <summary>The requests not deleted yet: those sent to the player and those it sent.</summary>
	public static readonly List<Request> Requests = new List<Request>();

	// The player's way to give the local player friends, read once: UNITY_FB_FRIENDS="id=name:score,..."
	// (no score: a friend who hasn't played yet) and UNITY_FB_REQUESTS="fromid=data,..." (requests sent to the player).
	static FB()
	{
		foreach (string[] f in Setting("UNITY_FB_FRIENDS"))
		{
			Friends[f[0]] = f[1];
			if (f.Length > 2) Scores[f[0]] = int.Parse(f[2]);
		}
		foreach (string[] r in Setting("UNITY_FB_REQUESTS")) Requests.Add(new Request(r[0], LocalId, r[1], r[1]));
	}

	static IEnumerable<string[]> Setting(string name) =>
		(Environment.GetEnvironmentVariable(name) ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(e => e.Split('=', ':'));

	public static bool IsInitialized { get; private set; }
	public static bool IsLoggedIn { get; private set; }
	public static string UserId => IsLoggedIn ? LocalId : "";
	public static string AccessToken => IsLoggedIn ? "token-" + LocalId : "";

	public static void Init(Action onInitComplete, Action<bool> onHideUnity)
	{
		IsInitialized = true;
		onInitComplete?.Invoke();
	}

	public static void Login(string scope, Action<FBResult> callback)
	{
		IsLoggedIn = true;
		Debug.Log("[FB] signed in: " + LocalName + " (" + scope + ")");
		callback?.Invoke(new FBResult(Json(new { is_logged_in = true, user_id = UserId, access_token = AccessToken }), null));
	}

	public static void Logout()
	{
		IsLoggedIn = false;
		Debug.Log("[FB] signed out");
	}

	public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds, int? maxRecipients,
		string data, string title, Action<FBResult> callback)
	{
		var sent = (to ?? new string[] { null }).Select(id => new Request(LocalId, id, data, message)).ToList();
		Requests.AddRange(sent);
		Debug.Log("[FB] request '" + data + "' to " + string.Join(",", to ?? new string[0]) + ": " + message);
		callback?.Invoke(new FBResult(Json(new { request = sent[0].id.Split('_')[0], to = to ?? new string[0] }), null));
	}

	public static void API(string query, HttpMethod method, Action<FBResult> callback, Dictionary<string, string> formData = null)
	{
		string text = IsLoggedIn ? Answer(query.Split('?')[0].Trim('/'), method, formData) : null;
		string error = text != null ? null : IsLoggedIn ? "Unsupported " + method + " request: " + query : "An active access token must be used";
		callback?.Invoke(new FBResult(text ?? Json(new { error = new { message = error } }), error));
	}

	static string Answer(string path, HttpMethod method, Dictionary<string, string> form)
	{
		if (method == HttpMethod.GET && path == "me")
			return Json(new { id = LocalId, first_name = LocalName, email = LocalEmail });
		if (method == HttpMethod.POST && path == "me/scores"
			&& form != null && form.TryGetValue("score", out string s) && int.TryParse(s, out int score))
		{
			Scores[LocalId] = score;
			return Json(new { success = true });
		}
		if (method == HttpMethod.GET && path == "app/scores")
			return Json(new
			{
				data = Scores.Where(e => e.Key == LocalId || Friends.ContainsKey(e.Key)).OrderByDescending(e => e.Value)
					.Select(e => new { score = e.Value, user = User(e.Key) })
			});
		if (method == HttpMethod.GET && path == "me/apprequests")
			return Json(new { data = Requests.Where(r => r.to == LocalId).Select(Graph) });
		if (method == HttpMethod.DELETE && Requests.RemoveAll(r => r.id == path) > 0)
			return Json(new { success = true });
		return null;
	}

	static Dictionary<string, object> Graph(Request r)
	{
		var d = new Dictionary<string, object> { { "id", r.id }, { "from", User(r.from) }, { "to", User(r.to) }, { "message", r.message } };
		if (r.data != null) d["data"] = r.data;
		return d;
	}

	static object User(string id) => new { id, name = id == LocalId ? LocalName : Friends.TryGetValue(id, out string n) ? n : id };

	static string Json(object value) => JsonSerializer.Serialize(value);
}
