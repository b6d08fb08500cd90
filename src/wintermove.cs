/*
 * Sways this object around its start position on the X and Z axes, each axis following its own
 * sine wave with a random speed between 0.75 and 1.5.
 */
using UnityEngine;

public class wintermove : MonoBehaviour {
    private Vector3 initialpos;
    private Vector3 sesgo = new Vector3(5f,0f,5f);
    private float multiplicadorX = 1f;
    private float multiplicadorY = 1f;
	// Use this for initialization
	void Start () {
        initialpos = transform.position;
        multiplicadorX = Random.Range(0.75f, 1.5f);
        multiplicadorY = Random.Range(0.75f, 1.5f);
	}
	
	// Update is called once per frame
	void Update () {
        // Offsets stay within plus or minus 5 units, since sesgo.x and sesgo.z are both 5; y never
        // changes.
        float posXobj = Mathf.Sin( Time.timeSinceLevelLoad * multiplicadorX)* sesgo.x;
        float posYobj = Mathf.Sin( Time.timeSinceLevelLoad * multiplicadorY)* sesgo.z;
        transform.position = initialpos + new Vector3(posXobj,0f,posYobj);
	}
}
