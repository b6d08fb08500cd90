using UnityEngine;

/// <summary>
/// One of the player's firing spots: a child of SpawnsPlayer, picked by its place among the
/// children (LoadMission.SpawnPlayerID). AutoFireCS puts the player here and keeps the view within
/// its limits, in euler degrees (0..360): with ladooPuesto yaw stays between yaw_min and yaw_max;
/// without it the range wraps through 0, yaw_min and pitch_min bounding the side below 180, yaw_max
/// and pitch_max the side above it (180 and 180 leave the yaw free). Strafing runs along world X
/// where offsetX_max isn't 0, else along Z, within the offsets; invertX (1 or -1) turns its
/// direction. corrector_zoom scales the field of view on this spot.
/// </summary>
public class SpawnPlayerValues : MonoBehaviour {

	public float yaw_min = 180f;
	public float yaw_max = 180f;
	public float pitch_min = 80f;
	public float pitch_max = 280f;
	public bool ladooPuesto;

	public float offsetX_min;
	public float offsetX_max;
	public float offsetZ_min;
	public float offsetZ_max;
	public int invertX = 1;

	public float corrector_zoom = 1f;
}
