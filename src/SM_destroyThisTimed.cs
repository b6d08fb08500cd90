/*
 * Destroys its GameObject destroyTime seconds after starting, five by default.
 */
using UnityEngine;

[System.Serializable]
public class SM_destroyThisTimed : MonoBehaviour
	{
		public float destroyTime = 5.0f;

		public virtual void Start ()
		{
			Destroy (this.gameObject, destroyTime);
		}

		public virtual void Update ()
		{

		}

		public virtual void Main ()
		{
		}

	}
