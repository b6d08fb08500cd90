using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game's settings as the server tunes them: a text of "name=value" lines, each naming a
/// static field of DeadHunter. GetServerData downloads it and keeps a copy on the device;
/// getLocalData applies the kept copy, so the last settings hold without network.
/// </summary>
public static class ServerData
{
	private const string SERVER_URL = "http://assets.example/serverdata.txt";
	private const string LOCAL_FILENAME = "serverdata.txt";

	private static string localpath = string.Empty;

	public static void checkLocalPath()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
			localpath = Application.persistentDataPath + "/";
		else
			localpath = Application.dataPath + "/../DataPlayer/";
	}

	public static void getLocalData()
	{
		string file = localpath + LOCAL_FILENAME;
		if (File.Exists(file))
		{
			apply(File.ReadAllText(file));
		}
	}

	public static IEnumerator GetServerData()
	{
		WWW request = new WWW(SERVER_URL);
		yield return request;
		if (!string.IsNullOrEmpty(request.error))
		{
			Debug.Log("[ServerData] No server: " + request.error);
			yield break;
		}
		File.WriteAllText(localpath + LOCAL_FILENAME, request.text);
		apply(request.text);
	}

	private static void apply(string data)
	{
		foreach (string line in data.Split('\n'))
		{
			int eq = line.IndexOf('=');
			if (eq <= 0) continue;
			FieldInfo field = typeof(DeadHunter).GetField(line.Substring(0, eq).Trim(), BindingFlags.Public | BindingFlags.Static);
			if (field == null || field.IsLiteral || field.IsInitOnly) continue;
			try
			{
				field.SetValue(null, System.Convert.ChangeType(line.Substring(eq + 1).Trim(), field.FieldType, CultureInfo.InvariantCulture));
				Debug.Log("[ServerData] " + field.Name + " = " + field.GetValue(null));
			}
			catch (System.Exception)
			{
				Debug.Log("[ServerData] Bad value: " + line);
			}
		}
	}
}
