using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Texts of the game in the player's language. Each language is the text asset
/// Resources/language_&lt;code&gt; (en, es, fr, it, de, ru), one text a line:
///
///     KEY=text
///
/// The key is everything before the first '=', exactly as the code asks for it (spaces and case
/// included); the text is everything after it, where \n stands for a line break. Empty lines
/// and lines starting with '#' are skipped. A key with no text gives back the key itself.
/// The chosen language is kept in PlayerPrefs under "language".
/// </summary>
public static class LoadLanguage
{
	const string PREFS_KEY = "language";
	const string DEFAULT_LANGUAGE = "en";
	static readonly string[] languages = { "en", "es", "fr", "it", "de", "ru" };

	/// <summary>Raised after the texts of another language have been loaded.</summary>
	public static event System.Action OnLanguageChange;

	static string current_language;		// code of the texts in memory, null until loaded
	static Dictionary<string, string> texts = new Dictionary<string, string>();

	/// <summary>Code of the current language; the saved choice until one is loaded.</summary>
	public static string language {
		get {
			if (current_language != null) return current_language;
			string saved = PlayerPrefs.GetString(PREFS_KEY, string.Empty);
			return is_available(saved) ? saved : DEFAULT_LANGUAGE;
		}
	}

	static bool is_available(string code) {
		return code != null && System.Array.IndexOf(languages, code) >= 0;
	}

	/// <summary>
	/// Reads the saved language (choosing one from the system language the first time) and
	/// loads its texts if they are not in memory yet.
	/// </summary>
	public static void check_language() {
		string saved = PlayerPrefs.GetString(PREFS_KEY, string.Empty);
		if (!PlayerPrefs.HasKey(PREFS_KEY) || saved.Length == 0) {
			init_automatic_language();
			return;
		}
		if (!is_available(saved)) saved = DEFAULT_LANGUAGE;
		if (saved != current_language) load_language(saved);
	}

	/// <summary>The text of key in the current language, or the key itself when it has none.</summary>
	public static string gettext(string key) {
		if (key == null) return string.Empty;
		if (current_language == null) check_language();
		string text;
		if (texts.TryGetValue(key, out text)) return text;
		return key;
	}

	/// <summary>Saves code as the player's language and loads its texts.</summary>
	public static void change_language_to(string code) {
		if (!is_available(code)) {
			Debug.LogWarning("LoadLanguage: unknown language " + code + ", using " + DEFAULT_LANGUAGE);
			code = DEFAULT_LANGUAGE;
		}
		PlayerPrefs.SetString(PREFS_KEY, code);
		PlayerPrefs.Save();
		if (code != current_language) load_language(code);
	}

	/// <summary>Picks the language of the device (English if the game doesn't have it) and saves it.</summary>
	public static void init_automatic_language() {
		change_language_to(code_for(Application.systemLanguage));
	}

	static string code_for(SystemLanguage systemlanguage) {
		switch (systemlanguage) {
			case SystemLanguage.Spanish: return "es";
			case SystemLanguage.French: return "fr";
			case SystemLanguage.Italian: return "it";
			case SystemLanguage.German: return "de";
			case SystemLanguage.Russian: return "ru";
			default: return DEFAULT_LANGUAGE;
		}
	}

	static void load_language(string code) {
		TextAsset asset = Resources.Load("language_" + code, typeof(TextAsset)) as TextAsset;
		if (asset == null && code != DEFAULT_LANGUAGE) {
			Debug.LogWarning("LoadLanguage: language_" + code + " not found, using " + DEFAULT_LANGUAGE);
			asset = Resources.Load("language_" + DEFAULT_LANGUAGE, typeof(TextAsset)) as TextAsset;
		}
		if (asset == null) Debug.LogWarning("LoadLanguage: no language file found");

		texts = asset != null ? parse(asset.text) : new Dictionary<string, string>();
		string previous = current_language;
		current_language = code;
		Debug.Log("LANGUAGE: " + code + " (" + texts.Count + " texts)");

		if (previous != null && previous != code && OnLanguageChange != null)
			OnLanguageChange();
	}

	/// <summary>Parses KEY=text lines; a later line with the same key wins.</summary>
	static Dictionary<string, string> parse(string data) {
		var result = new Dictionary<string, string>();
		if (string.IsNullOrEmpty(data)) return result;
		foreach (string rawline in data.TrimStart('\uFEFF').Split('\n')) {
			string line = rawline.EndsWith("\r") ? rawline.Substring(0, rawline.Length - 1) : rawline;
			if (line.Length == 0 || line[0] == '#') continue;
			int separator = line.IndexOf('=');
			if (separator <= 0) continue;
			result[line.Substring(0, separator)] = line.Substring(separator + 1).Replace("\\n", "\n");
		}
		return result;
	}
}
