/*
 * Runs on each human and rates how exposed the zombie is to it. Each frame it turns distance, and
 * whether the zombie is ahead of the human, into a warning level from 0 to 4. It lights that many
 * warning objects and feeds the distance into the human's radar material. When the human dies it
 * reports one bite and clears its warnings.
 */
using UnityEngine;

public class BeZombieDetectorHuman : MonoBehaviour {
	ZombieMultiplayerControl myzombieControl;
	public GameObject[] warnings;
	public int level_warning;
	Transform tr;
	public LayerMask HitLayers;
	public PersonControl2 myhumancontrol;

	// Use this for initialization
	void Start () {
		tr = transform;
		check_warnings (0);
		// Uses the first ZombieMultiplayerControl found; without one, Update returns at once.
		myzombieControl = GameObject.FindObjectOfType<ZombieMultiplayerControl> ();
		if ( myzombieControl ) {
			Debug.Log ("ENCONTRADO CONTROL" + transform.name);
		}
		myhumancontrol.beZombieAddRadarMaterial ();
	}
	bool isDead;
	/// <summary>
	/// Switches off all four warning objects, then switches on the first level of them, so warnings
	/// needs at least four entries. Level 2 lights entries 0 and 1, and any level above 4 acts as
	/// 4.
	/// </summary>
	void check_warnings( int level ){

		warnings [ 0 ].SetActive ( false );
		warnings [ 1 ].SetActive ( false );
		warnings [ 2 ].SetActive ( false );
		warnings [ 3 ].SetActive ( false );
		
		if (level >= 1) {
			warnings [ 0 ].SetActive ( true );
		}
		if (level >= 2) {
			warnings [ 1 ].SetActive ( true );
		}
		if (level >= 3) {
			warnings [ 2 ].SetActive ( true );
		}
		if (level >= 4) {
			warnings [ 3 ].SetActive ( true );
		}

		level_warning = level;
	}

	void Update(){

		if ( myzombieControl == null ) {
			return;
		}
		
		// isDead latches, so the bite is reported to the controller only once per human.
		if ( myhumancontrol.isdead ) {
			if ( !isDead ) {
				myzombieControl.humano_mordido ();
				isDead = true;
				check_warnings (0);
			}
			return;
		}

		float a = Vector3.Distance (tr.position, myzombieControl.tr.position);
		// The radar value grows with distance and caps at 0.5: 10 units gives 0.2, and 25 or more
		// gives 0.5.
		float smoothzise = Mathf.Min (0.5f, 0.02f * a);
		myhumancontrol.beZombieRadarMaterialAt ( smoothzise );


		Debug.DrawLine ( tr.position + Vector3.up, myzombieControl.tr.position, Color.magenta );

		Vector3 forwardVector = tr.TransformDirection(Vector3.forward);
		// Dot product of forward and the unit direction to the zombie. Above 0.1 means the zombie
		// is within about 84 degrees of straight ahead.
		float angle = Vector3.Dot (forwardVector, (myzombieControl.tr.position - tr.position).normalized);
	

		bool isInFront = false;
		if ( angle > 0.1f ) {
			isInFront = true;
		}

		if ( isInFront ) {
			if (  a < 8 ) { 
				check_warnings (4);
			} else {
				if ( a < 10 ) { 
					check_warnings (3);
				} else {
					if ( a < 15 ) { 
						check_warnings (2);
					} else {
						if ( a < 20 ) { 
							check_warnings (1);
						} else {
							check_warnings (0);
						}
					}
				}
			}
		} else {

			// Behind the human the ranges are far shorter and never reach level 4. Anything under
			// 3 units gives level 3.
			if ( a < 2 ) { 
				check_warnings (3);
			} else {
				if ( a < 3 ) { 
					check_warnings (3);
				} else {
					if ( a < 4 ) { 
						check_warnings (2);
					} else {
						if ( a < 5 ) { 
							check_warnings (1);
						} else {
							check_warnings (0);
						}
					}
				}
			}



		}
		// Level 3 or more starts the sniper. The controller ignores repeat calls once it is
		// running.
		if ( level_warning >= 3 ) {
			myzombieControl.activarFrancotirador ();
		}

	}
}
