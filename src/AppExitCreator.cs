/*
 * Creates the AppExit prefab, named "AppExit", when the scene has no AppExit yet, then destroys
 * this object.
 */
using UnityEngine;

public class AppExitCreator : MonoBehaviour {

	public GameObject AppExitPrefab;

	// Use this for initialization
	void Start () {

		AppExit sc = FindObjectOfType(typeof(AppExit)) as AppExit;
		if (sc) {

		} else {
			GameObject tmp_appexit = (GameObject)(Instantiate(AppExitPrefab));
			tmp_appexit.name = "AppExit";
		}
		Destroy(gameObject);
	}

}
