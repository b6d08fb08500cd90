using UnityEngine;

/// <summary>
/// The body zone of one of a person's colliders: 1 head, 2 neck, 3 trunk, 4 limbs. A shot does
/// the weapon's power times damage_multiplier, which the zone sets as for BeZombieBodyParameter:
/// a head shot at the mission's recommended power kills an ordinary zombie; a zone outside 1 to 4
/// takes half.
/// </summary>
public class ZombieBodyParameter : MonoBehaviour {

	public int zone_body;
	public float damage_multiplier = 1f;

	void Awake() {
		switch (zone_body) {
			case 1:
				damage_multiplier = 1f;
				break;
			case 2:
				damage_multiplier = 0.5f;
				break;
			case 3:
				damage_multiplier = 0.75f;
				break;
			case 4:
				damage_multiplier = 0.3f;
				break;
			default:
				damage_multiplier = 0.5f;
				break;
		}
	}
}
