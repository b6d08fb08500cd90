using UnityEngine;

public class animationTime : MonoBehaviour {
	public float pointToStart=0f;
	public string animationstring="recorrido";

	// Use this for initialization
	void Awake () {
	}

	void Start () {
		updatePoint();
	}
	
	// Update is called once per frame
	void Update () {
	}


	/// <summary>
	/// Runs once from Start. It is public so other code can call it again.
	/// </summary>
	public void updatePoint(){
		Animation anim = GetComponent<Animation>();
	}

}
