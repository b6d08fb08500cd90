using UnityEngine;

[System.Serializable]
public class SM_rotateThis : MonoBehaviour
	{
		public float rotationSpeedX = 90;
		public float rotationSpeedY;
		public float rotationSpeedZ;

		private Vector3 rotationVector;								// The actual vector this is formed from. Makes things faster, really?

		public SM_rotateThis ()
		{
			rotationVector = new Vector3(rotationSpeedX, rotationSpeedY, rotationSpeedZ);		// creates a vector we can use to rotate by.
		}

		public virtual void Update ()
		{
		// Speeds are degrees per second, and the default spins 90 degrees per second about local
		// X. The vector is rebuilt each frame, so speed changes apply immediately.
		this.transform.Rotate(new Vector3(rotationSpeedX, rotationSpeedY, rotationSpeedZ) * Time.deltaTime);
		}

		public virtual void Main ()
		{
		}

	}
