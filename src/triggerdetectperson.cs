/*
 * Keeps a trigger collider on a reference transform and turns trigger contacts into reactions
 * between people and dogs. Each Update copies positionref's position. OnTriggerEnter checks the
 * other collider: a dog is activated against a non-human, and a contact between two
 * triggerdetectperson objects either makes a human register one hit or makes the non-human side
 * attack.
 */
using UnityEngine;

public class triggerdetectperson : MonoBehaviour {

	public PersonControl2 personcontrol;
	/// <summary>
	/// Set on the first accepted hit and never cleared in this class, so a human goes through
	/// atacado at most once.
	/// </summary>
	private bool humanonlyoneatacado;
	public Transform positionref;
	
	private Transform tr;
	
	// Use this for initialization
	void Start () {
	
		tr = transform;

		
	}
	
	// Update is called once per frame
	void Update () {
	
		if(positionref){
		
			tr.position = positionref.position ;
		}
	}


	
	void OnTriggerEnter (Collider other){
	
		
		if(DeadHunter.MODE_LEVEL_LOCAL_EDITOR){return;} // NO NECESITO MAS COLISIONADORES EN EL EDITOR, VA MAS LENTO
	
		triggerdetectperson atac = other.GetComponent<triggerdetectperson>();
		
		if(!atac){
		
			
			
			dogControl dog = other.GetComponent<dogControl>();
		
			if(dog){
			
				if(!personcontrol.ishuman){
				
					personcontrol.action_dog_on();
					dog.activatedog();
				}
				
			}
			
			return;
		}else{
		
			PersonControl2 otherpersoncontrol = atac.personcontrol;
			
			
			// CHEQUEO INICIAL DE LOS QUE TIENEN QUE ATACAR!
			if(personcontrol.ishuman && otherpersoncontrol.ishuman){
			
				return;
			}
		
		
			if(personcontrol.ishuman
			   && !humanonlyoneatacado
			   && !personcontrol.isdead
			   && !otherpersoncontrol.isdead){
				humanonlyoneatacado = true;
				personcontrol.atacado(other.transform.position);  		
				
				
				if(DeadHunter.status_game == 2){
					Debug.Log("zombie que ataca:" + otherpersoncontrol.name);
					DeadHunter.ultimo_zombie = otherpersoncontrol.name;
				}
				
			}else{
			
				if(otherpersoncontrol.ishuman && !personcontrol.isdead && !otherpersoncontrol.isdead){
				
					
					personcontrol.action_attack();
				}
			}
		
		
		}
		
	}

}
