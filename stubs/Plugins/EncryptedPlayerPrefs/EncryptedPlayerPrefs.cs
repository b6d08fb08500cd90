// Stand-in for the EncryptedPlayerPrefs plug-in: each value is kept in PlayerPrefs under the same
// key, in an encoding of its own (base64 of its text), so PlayerPrefs.HasKey sees the keys.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
	const string VERSION_KEY = "encrypted_prefs_version";
	const int VERSION = 1;

	// The decoded text of key, or null when it isn't there or wasn't written through this class.
	static string Get(string key)
	{
		if (!PlayerPrefs.HasKey(key)) return null;
		try { return Encoding.UTF8.GetString(Convert.FromBase64String(PlayerPrefs.GetString(key))); }
		catch (FormatException) { return null; }
	}

	public static void SaveVersion() { PlayerPrefs.SetInt(VERSION_KEY, VERSION); }
	public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
	public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(key); }

	public static void SetString(string key, string value) { PlayerPrefs.SetString(key, Convert.ToBase64String(Encoding.UTF8.GetBytes(value ?? ""))); }
	public static void SetInt(string key, int value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }
	public static void SetFloat(string key, float value) { SetString(key, value.ToString("R", CultureInfo.InvariantCulture)); }

	public static string GetString(string key) { return Get(key) ?? ""; }
	public static int GetInt(string key, int defaultValue = 0)
	{
		int value;
		return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
	}
	public static float GetFloat(string key, float defaultValue)
	{
		float value;
		return float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
	}
}
