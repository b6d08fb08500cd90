/*
 * After timeToStart seconds, starts an endlessly looping iTween rotation that adds rotationto over
 * timerotate seconds, after delay.
 */
using UnityEngine;

public class RotateStar : MonoBehaviour {

	public float timeToStart;
	public Vector3 rotationto = new Vector3(0.0f, 360.0f, 0.0f);	
	public float delay = 2.5f;
	public float timerotate = 2.0f;
	public iTween.EaseType easetyper = iTween.EaseType.easeInBack;

	void Start () {

		Play ();
	}

	public void Play()
	{
		// Invoke finds the method by name, so renaming rotateOBJ silently stops the rotation.
		Invoke ("rotateOBJ", timeToStart);
	}
	
	public void rotateOBJ(){
		iTween.RotateAdd(gameObject,iTween.Hash("amount",rotationto,"time",timerotate,"delay",delay,"easetype",easetyper, "looptype", iTween.LoopType.loop));
	}
	// Update is called once per frame
	void Update () {
	
	}
}
