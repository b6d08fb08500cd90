/*
 * Gives the Animation's default clip a random playback speed between minSpeed and maxSpeed at
 * start.
 */
using UnityEngine;

[System.Serializable]
public class SM_animSpeedRandomizer : MonoBehaviour
	{
		public float minSpeed = 0.7f;
		public float maxSpeed = 1.5f;

		public virtual void Start ()
		{
			this.GetComponent<Animation>() [this.GetComponent<Animation>().clip.name].speed = Random.Range (minSpeed, maxSpeed);
		}

		public virtual void Main ()
		{
		}

	}
