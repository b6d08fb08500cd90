using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// The game's own logger (not Unity's ScreenCapture): a line for each step that the player takes,
/// kept in logger.txt under persistentDataPath while DeadHunter.ALLOW_LOGGER is on. A purchase
/// turns on the upload (activoToSend); after 30 more lines the main menu sends the file to the
/// server with UploadLogger.
/// </summary>
public static class ScreenCapture
{
	public static string logger_filename = "logger.txt";
	public static int lines_before_send = 30;

	static string filepath() {
		return Path.Combine(Application.persistentDataPath, logger_filename);
	}

	public static void logger_add_line(string line) {
		File.AppendAllText(filepath(), System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + line + "\n");
		// Each line brings the upload a line nearer once a purchase has turned it on.
		if (PlayerPrefs.GetInt("activoToSend", 0) == 1) {
			PlayerPrefs.SetInt("counterdownToSend", PlayerPrefs.GetInt("counterdownToSend", lines_before_send) - 1);
		}
	}

	public static string loggertxt() {
		return File.Exists(filepath()) ? File.ReadAllText(filepath()) : string.Empty;
	}

	public static void show_logger() {
		Debug.Log("LOGGER:\n" + loggertxt());
	}

	/// <summary>Turns on the upload of the log; reason (a purchase's product id) goes in the log.</summary>
	public static void activaEnvioLogger(string reason) {
		logger_add_line("ENVIO ACTIVADO: " + reason);
		PlayerPrefs.SetInt("activoToSend", 1);
		PlayerPrefs.SetInt("counterdownToSend", lines_before_send);
	}

	/// <summary>Sends the log, named after the device, to the editor server's uploader; it is sent once.</summary>
	public static IEnumerator UploadLogger() {
		WWWForm form = new WWWForm();
		form.AddField("action", "logger upload");
		form.AddBinaryData("file", System.Text.Encoding.UTF8.GetBytes(loggertxt()), "logger_" + SystemInfo.deviceUniqueIdentifier + ".txt", "text/txt");
		WWW w = new WWW(DeadHunter.ZHunterEditorURL + "uploader_simple.php", form);
		yield return w;
		if (string.IsNullOrEmpty(w.error)) {
			PlayerPrefs.SetInt("activoToSend", 0);
		} else {
			Debug.Log("LOGGER UPLOAD ERROR: " + w.error);
		}
	}
}
