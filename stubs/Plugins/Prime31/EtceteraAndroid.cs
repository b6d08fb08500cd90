// Stand-in for Prime31's EtceteraAndroid plug-in: there is no Android device here, so alerts,
// notifications, e-mail and the store page are only logged. An alert stays open until the player
// answers it (see EtceteraAndroidManager).
using UnityEngine;

public static class EtceteraAndroid
{
	public static void cancelAllNotifications()
	{
		Debug.Log("[EtceteraAndroid] cancel all notifications");
	}

	public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData)
	{
		Debug.Log("[EtceteraAndroid] notification in " + secondsFromNow + " s: " + title + " / " + subtitle);
		return 0;
	}

	public static void showAlert(string title, string message, string positiveButton)
	{
		Debug.Log("[EtceteraAndroid] alert: " + title + " / " + message + " [" + positiveButton + "]");
		EtceteraAndroidManager.Open(positiveButton);
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		Debug.Log("[EtceteraAndroid] alert: " + title + " / " + message + " [" + positiveButton + "] [" + negativeButton + "]");
		EtceteraAndroidManager.Open(positiveButton, negativeButton);
	}

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
	{
		Debug.Log("[EtceteraAndroid] e-mail to " + toAddress + ": " + subject + "\n" + text);
	}

	public static void openReviewPageInPlayStore(bool openInBrowser)
	{
		Debug.Log("[EtceteraAndroid] review page");
	}
}
