using UnityEngine;

/// <summary>
/// The mission's action cameras: cameras[i] watches spawn point i, where AutoFireCS shows a kill
/// (CameraFromSpawn of the zombie's actual_spawnID) and where the last bullet's camera flies on
/// to; camref_whenzombiemuerde flies to the bitten human when the mission is lost. All start off;
/// AutoFireCS turns them on and off.
/// </summary>
public class TriggerBulletCam : MonoBehaviour {

	public Camera[] cameras = new Camera[0];
	public Camera camref_whenzombiemuerde;

	void Start() {
		foreach (Camera cam in cameras) {
			if (cam)
				cam.enabled = false;
		}
		camref_whenzombiemuerde.enabled = false;
	}

	/// <summary>The camera of that spawn point, or null where the scene has none.</summary>
	public Camera CameraFromSpawn(int spawnID) {
		if (spawnID < 0 || spawnID >= cameras.Length)
			return null;
		return cameras[spawnID];
	}
}
