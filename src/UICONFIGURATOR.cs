using UnityEngine;

/// <summary>
/// The panel of the options where the player moves the buttons of the game screen (its
/// UIDragPosition children). close saves where each one stands and hides the panel.
/// </summary>
public class UICONFIGURATOR : MonoBehaviour {

	void OnEnable() {
		DeadHunter.is_ui_window_opened = true;
	}

	void close() {
		BroadcastMessage("updatePos", SendMessageOptions.DontRequireReceiver);
		DeadHunter.is_ui_window_opened = false;
		gameObject.SetActive(false);
	}
}
