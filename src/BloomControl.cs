/*
 * When glow effects are on, enables the assigned glow script and sends it a preset message chosen
 * by weather and map. Sunny maps 2 and 3 get the hard preset, other sunny maps get the soft one,
 * and any other weather gets the night preset.
 */
using UnityEngine;

public class BloomControl : MonoBehaviour {

	public MonoBehaviour myscript;
	Camera mycam;

	void Awake(){
		mycam = GetComponent<Camera> ();
	}

	// Use this for initialization
	void Start () {
		check_glow();
	}
	
	void Update () {
	}

	void check_glow(){

		if ( DeadHunter.show_GLOW_EFFECTS ) {
			this.myscript.enabled = true;
			if ( LoadMission.weather == "sunny" ) {

				switch ( LoadMission.mission_map ) {
				case 1:
					myscript.SendMessage ( "valuesSunnySoft", SendMessageOptions.DontRequireReceiver );
					break;
				case 2:
					myscript.SendMessage ( "valuesSunnyHard", SendMessageOptions.DontRequireReceiver );
					break;
				case 3:
					myscript.SendMessage ( "valuesSunnyHard", SendMessageOptions.DontRequireReceiver );
					break;
				default:
					myscript.SendMessage ( "valuesSunnySoft", SendMessageOptions.DontRequireReceiver );
					break;
				}

			} else {
				myscript.SendMessage ( "valuesNight", SendMessageOptions.DontRequireReceiver );
			}
		}
	}
}
