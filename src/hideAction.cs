using UnityEngine;

public class hideAction : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Clears the shared window-open flag before hiding, so other input is no longer blocked.
	/// </summary>
	void hide()
    {
        DeadHunter.is_ui_window_opened = false;
		this.gameObject.SetActive(false);
	}
}
