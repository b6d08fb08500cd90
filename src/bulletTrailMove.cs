using UnityEngine;

public class bulletTrailMove : MonoBehaviour {
	float speed=700;
	// Use this for initialization
	void Start () {
		Invoke("hide",0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		// Moves 7 units per frame (0.01 * 700), so the speed depends on frame rate. The trail is
		// hidden after 0.5 s.
		transform.position=transform.position+ transform.forward*0.01f*speed;
	}

	void hide(){
		gameObject.SetActive(false);
		enabled=false;
	}
}
