/*
 * A trigger that, on contact, pushes a triggerMultiplayerZombie's controller along this object's
 * up axis using multiplicador and desviacion, and adds 10 extra time. It also rises with iTween
 * and, 3 seconds later, eases back over 1.5 seconds and rearms. While activada is set, it cannot
 * fire again.
 */
using UnityEngine;

public class beZombieMuelle : MonoBehaviour {

	// Use this for initialization
	private Vector3 initialPos,targetPos;
	public float multiplicador=2.0f, desviacion=1.0f;
	public iTween.EaseType efectomuelle;
	private bool activada;

	void Start () {
		initialPos = transform.position;
		// The raised position is one unit along transform.up from the start position, computed
		// once in Start.
		targetPos = initialPos + transform.up;	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider other){

		triggerMultiplayerZombie person= other.GetComponent<triggerMultiplayerZombie>();

		if(person && !activada){
			activada=true;

			person.personcontrol.activaTrampa(transform.up,multiplicador,desviacion);
			person.personcontrol.addExtraTime(10);

			iTween.MoveTo (transform.gameObject, iTween.Hash("position",targetPos,"time",0.25f,"easetype",efectomuelle));
			Invoke("activardenuevo",3.0f);
		}
	}
	void activardenuevo(){
		iTween.MoveTo (transform.gameObject, iTween.Hash("position",initialPos,"time",1.5f,"easetype",iTween.EaseType.linear)); 
		activada=false;	
	}

}
