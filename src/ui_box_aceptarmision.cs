using UnityEngine;

/// <summary>
/// The box that MissionControl.play opens when the weapon misses the mission's recommendation:
/// press_accept plays the mission as it is, press_close (also Android's Back) goes back to the
/// mission screen.
/// </summary>
public class ui_box_aceptarmision : MonoBehaviour {

	private MissionControl missioncontrol;

	void Start () {
		DeadHunter.is_ui_window_opened = true;
		missioncontrol = FindObjectOfType(typeof(MissionControl)) as MissionControl;
	}

	void press_close(){
		DeadHunter.is_ui_window_opened = false;
		Destroy(gameObject);
	}

	// The missed requirements no longer stop play: play spends the heart and loads the mission.
	void press_accept(){
		press_close();
		missioncontrol.no_recomended_values = 0;
		missioncontrol.play();
	}
}
