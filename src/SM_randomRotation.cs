/*
 * Applies one random rotation at start, with each axis within plus or minus its maximum; with the
 * defaults only Y turns, anywhere from -360 to 360 degrees.
 */
using UnityEngine;

[System.Serializable]
public class SM_randomRotation : MonoBehaviour
	{
		public float rotationMaxX;
		public float rotationMaxY = 360;
		public float rotationMaxZ;


		public virtual void Start ()
		{

			float RRotX = Random.Range (-rotationMaxX, rotationMaxX);
			float RRotY = Random.Range (-rotationMaxY, rotationMaxY);
			float RRotZ = Random.Range (-rotationMaxZ, rotationMaxZ);

			this.transform.Rotate (RRotX, RRotY, RRotZ);

		}

		public virtual void Main ()
		{
		}
	}
