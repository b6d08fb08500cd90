/*
 * Starts one random clip from animList at a random speed between minSpeed and maxSpeed.
 */
using UnityEngine;

[System.Serializable]
public class SM_animRandomizer : MonoBehaviour
	{
		public float minSpeed = 0.7f;
		public float maxSpeed = 1.5f;

		public AnimationClip[] animList;

		public AnimationClip actualAnim;

		public virtual void Start ()
		{

			// Integer Range excludes Length, so the index stays valid; animList must not be empty.
			float animIndex = Mathf.Round (Random.Range (0, animList.Length));

			actualAnim = animList [(int)animIndex];

			this.GetComponent<Animation>().Play (actualAnim.name);

			this.GetComponent<Animation>() [actualAnim.name].speed = Random.Range (minSpeed, maxSpeed);

		}

		public virtual void Main ()
		{
		}

	}
