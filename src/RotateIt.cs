using UnityEngine;

public class RotateIt : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	     // Spins about local Z at 10 degrees per second, independent of frame rate.
	     transform.Rotate(Vector3.forward * Time.deltaTime * 10);
	}
}
