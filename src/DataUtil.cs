using System.Collections.Generic;
using LitJson;

/// <summary>
/// Turns the Graph API's JSON answers into what DHFacebook reads: objects as
/// Dictionary&lt;string, object&gt;, arrays as List&lt;object&gt;, and strings, numbers (int, long or
/// double) and booleans as themselves.
/// </summary>
public static class DataUtil
{
	/// <summary>/me: its values as text, e.g. "id" and "first_name".</summary>
	public static Dictionary<string, string> DeserializeJSONProfile(string response) {
		Dictionary<string, string> profile = new Dictionary<string, string>();
		foreach (KeyValuePair<string, object> value in (Dictionary<string, object>)ToPlain(JsonMapper.ToObject(response))) {
			if (value.Value != null && !(value.Value is Dictionary<string, object>) && !(value.Value is List<object>)) {
				profile[value.Key] = value.Value.ToString();
			}
		}
		return profile;
	}

	/// <summary>/me: the "email", when the player shares it.</summary>
	public static Dictionary<string, string> DeserializeJSONEmail(string response) {
		Dictionary<string, string> email = new Dictionary<string, string>();
		Dictionary<string, string> profile = DeserializeJSONProfile(response);
		if (profile.ContainsKey("email")) {
			email["email"] = profile["email"];
		}
		return email;
	}

	/// <summary>/app/scores: its "data" entries, each with "score" and "user" ("id", "name").</summary>
	public static List<object> DeserializeScores(string response) {
		return data(response);
	}

	/// <summary>me/apprequests: its "data" entries, each with "id", "data", "from" and "to".</summary>
	public static List<object> DeserializeAppRequest(string response) {
		return data(response);
	}

	static List<object> data(string response) {
		Dictionary<string, object> answer = ToPlain(JsonMapper.ToObject(response)) as Dictionary<string, object>;
		if (answer == null || !answer.ContainsKey("data") || !(answer["data"] is List<object>)) {
			return new List<object>();
		}
		return (List<object>)answer["data"];
	}

	static object ToPlain(JsonData json) {
		if (json == null) return null;
		if (json.IsObject) {
			Dictionary<string, object> obj = new Dictionary<string, object>();
			foreach (string key in json.Keys) obj[key] = ToPlain(json[key]);
			return obj;
		}
		if (json.IsArray) {
			List<object> list = new List<object>();
			for (int i = 0; i < json.Count; i++) list.Add(ToPlain(json[i]));
			return list;
		}
		if (json.IsString) return (string)json;
		if (json.IsBoolean) return (bool)json;
		if (json.IsInt) return (int)json;
		if (json.IsLong) return (long)json;
		return (double)json;
	}
}
