/*
 * Picks a damage multiplier from zone_body on Awake, overwriting any inspector value: 1 gives 1, 2
 * gives 0.5, 3 gives 0.75, 4 gives 0.3, anything else 0.5.
 */
using UnityEngine;

public class BeZombieBodyParameter : MonoBehaviour {

	public ZombieMultiplayerControl myzombieControl;
	public int zone_body;
	public float damage_multiplier = 1f;

	void Awake () {
		switch(zone_body)
		{
		case(1):
			damage_multiplier = 1;
			break;
		case(2):
			damage_multiplier = 0.5f;
			break;
		case(3):
			damage_multiplier = 0.75f;
			break;
		case(4):
			damage_multiplier = 0.3f;
			break;
		default:
			damage_multiplier = 0.5f;
			break;
			
		}
	}
	void Start () {
		
	}
	
	void Update () {
		
	}
}
