/*
 * Spins this object around the world up axis at 12 degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class NightWitch : MonoBehaviour {

	public virtual void Update () {
		transform.Rotate(Vector3.up * 12.0f * Time.deltaTime, Space.World);
	}

	public virtual void Main () {}
}
