/*
 * Spins Model around its Y axis with a decaying angular speed. AddAngularImpulse adds to the
 * current speed, clamped to ±MAX_ANGULAR_VELOCITY, and restarts rotateAvatar. rotateAvatar eases
 * the speed linearly to zero over |speed|/ANGULAR_DRAG seconds; for example, 40 with a drag of 10
 * takes 4 s.
 */
using UnityEngine;
using System.Collections;

public class MainMenuAvatar : MonoBehaviour {

	private float currentAngular = 0;

	public float MAX_ANGULAR_VELOCITY = 40;
	public float ANGULAR_DRAG = 10;
	
	// Use this for initialization
	void Start () {
	
	}


	public GameObject Model;
	public Animator Anim;

	public void AddAngularImpulse(float impulse)
	{
		currentAngular = Mathf.Clamp(currentAngular + impulse, -MAX_ANGULAR_VELOCITY, MAX_ANGULAR_VELOCITY);

		StopAllCoroutines();
		StartCoroutine(rotateAvatar(currentAngular, ANGULAR_DRAG));
	}

	public void ClearVelocity()
	{
		StopAllCoroutines();
		currentAngular = 0;
	}

	IEnumerator rotateAvatar(float angular, float drag)
	{
		float time = Mathf.Abs(angular / drag);
		float lerp = time;
		currentAngular = angular;
		while(lerp > 0)
		{
			Model.transform.Rotate(0, currentAngular * Time.deltaTime, 0);
			lerp -= Time.deltaTime;
			currentAngular = Mathf.Lerp(angular, 0, 1.0f - Mathf.Clamp01(lerp / time));
			yield return 0;
		}

		currentAngular = 0;
	}
}
