using UnityEngine;
using UnityEngine.SceneManagement;

public class ui_box_sms : MonoBehaviour {

	public Transform refpos;
	
	private MissionControl missioncontrol;
	
	
	// Use this for initialization
	void Start () {
	
	
		// The flag is set on open, but closing destroys the object without clearing it.
		DeadHunter.is_ui_window_opened = true;

		missioncontrol = FindObjectOfType(typeof(MissionControl)) as MissionControl;
		
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void press_close(){
	
		Destroy(gameObject);
	
	}
	
	
	void press_gotoweaponimprove(){
	
		SceneManager.LoadScene("improveweapon");
	
	}
	
	void press_gotoweaponstore(){
	
		SceneManager.LoadScene("tienda");
	
	}
}
