/*
 * Follows positionref every frame. When it enters a trigger that has a triggerdetectperson, it
 * calls muerde and atacado(Vector3.zero) if that PersonControl2 is a living human and its own
 * controller is not dead; nothing happens in local editor mode.
 */
using UnityEngine;

public class triggerMultiplayerZombie : MonoBehaviour {

	public	ZombieMultiplayerControl personcontrol;
	private bool humanonlyoneatacado;
	public Transform positionref;
	private Transform tr;
	public LayerMask ReboteLayer;
	
	// Use this for initialization
	void Start () {
		tr= transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(positionref){
			tr.position=positionref.position;
		}
	}

	void OnTriggerEnter(Collider other){
        if (DeadHunter.MODE_LEVEL_LOCAL_EDITOR)
            return;

		triggerdetectperson isperson= other.GetComponent<triggerdetectperson>();
		if(isperson){
			PersonControl2 persona_actual= isperson.personcontrol;
			if(persona_actual.ishuman && !personcontrol.isDead && !persona_actual.isdead){
				personcontrol.muerde();
				persona_actual.atacado(Vector3.zero);
			}
		}

	}



}
