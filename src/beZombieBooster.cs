/*
 * A spinning pickup: the first object with a triggerMultiplayerZombie that touches it gets one
 * boost on its personcontrol, and then the pickup deactivates itself.
 */
using UnityEngine;

public class beZombieBooster : MonoBehaviour {

	// Use this for initialization
	private Transform tr;
	public bool booster_speed;
	public bool booster_life;
	public bool booster_time;
	private bool activada=false;
	void Start () {
		tr=transform;
	}
	
	// Update is called once per frame
	void Update () {
		tr.Rotate(new Vector3(0,0.85f,0));
	}
	
	void OnTriggerEnter(Collider other){
		if(activada){
			return;
		}
		triggerMultiplayerZombie person= other.GetComponent<triggerMultiplayerZombie>();
		if(person && !activada){
			activada=true;
			
			// Only one effect is applied, checked in the order speed, time, life; the time boost
			// adds 10.
			if(booster_speed){
				person.personcontrol.booster();
			}else if(booster_time){
				person.personcontrol.addExtraTime(10);
			}else if (booster_life){
				person.personcontrol.booster_life();
			}
			
			gameObject.SetActive(false);
		}

	}
}
