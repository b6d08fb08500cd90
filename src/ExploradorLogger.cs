using UnityEngine;
using System.IO;

/// <summary>
/// The explorers' own log: what befell each explorer on his trip, a line an event, kept in
/// explorer&lt;N&gt;.txt under persistentDataPath, so the story of a trip outlives the game's
/// closing. ExploradorScript shows it in the explorer's window.
/// </summary>
public static class ExploradorLogger
{
	static string filepath(int explorer) {
		return Path.Combine(Application.persistentDataPath, "explorer" + explorer + ".txt");
	}

	public static void explorator_add_line(string line, int explorer) {
		explorator_add_line(line, false, explorer);
	}

	/// <summary>With reset the log starts again, from this line (none when it is empty).</summary>
	public static void explorator_add_line(string line, bool reset, int explorer) {
		if (reset) {
			File.WriteAllText(filepath(explorer), string.Empty);
		}
		if (line != string.Empty) {
			File.AppendAllText(filepath(explorer), line + "\n");
		}
	}

	public static string loggertxt(int explorer) {
		return File.Exists(filepath(explorer)) ? File.ReadAllText(filepath(explorer)).TrimEnd('\n') : string.Empty;
	}

	public static void delete_file_explorer(int explorer) {
		File.Delete(filepath(explorer));
	}
}
