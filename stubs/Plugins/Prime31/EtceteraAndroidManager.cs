// Stand-in for Prime31's EtceteraAndroidManager: the events of the device's alert dialogs. The
// alert that EtceteraAndroid.showAlert opened stays open until the player answers it (the typed
// command `alert BUTTON`, or `alert` alone to dismiss it).
using System;
using UnityEngine;

public static class EtceteraAndroidManager
{
	public static event Action<string> alertButtonClickedEvent;
	public static event Action alertCancelledEvent;

	static string[] openButtons;

	internal static void Open(params string[] buttons) => openButtons = buttons;

	/// <summary>Answers the open alert with the button of that text (any case), or dismisses it when
	/// button is null. False, with nothing raised, when no alert is open or it has no such button.</summary>
	public static bool Answer(string button)
	{
		if (openButtons == null) { Debug.Log("[EtceteraAndroid] no alert is open"); return false; }
		if (button == null) { openButtons = null; alertCancelledEvent?.Invoke(); return true; }
		string text = Array.Find(openButtons, b => string.Equals(b, button, StringComparison.OrdinalIgnoreCase));
		if (text == null) { Debug.Log("[EtceteraAndroid] the alert's buttons: " + string.Join(", ", openButtons)); return false; }
		openButtons = null;
		alertButtonClickedEvent?.Invoke(text);
		return true;
	}
}
