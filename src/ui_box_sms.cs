/*
 * Marks a UI window as open on Start and offers three exits: closing clears that flag and destroys
 * the window, and the other two actions load the improveweapon or tienda scene directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ui_box_sms : MonoBehaviour {

	public Transform refpos;
	
	private MissionControl missioncontrol;
	
	
	// Use this for initialization
	void Start () {
	
	
		DeadHunter.is_ui_window_opened = true;

		missioncontrol = FindObjectOfType(typeof(MissionControl)) as MissionControl;
		
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void press_close(){
	
		DeadHunter.is_ui_window_opened = false;
		Destroy(gameObject);
	
	}
	
	
	void press_gotoweaponimprove(){
	
		SceneManager.LoadScene("improveweapon");
	
	}
	
	void press_gotoweaponstore(){
	
		SceneManager.LoadScene("tienda");
	
	}
}
