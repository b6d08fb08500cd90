/*
 * Casts one physics ray each frame from the object's position along its forward axis and stores
 * the hit for other components to read through GetHitInfo.
 */
using UnityEngine;

[System.Serializable]
public class PerFrameRaycast : MonoBehaviour {
	
	private RaycastHit hitInfo;
	private Transform tr;
	
	public virtual void  Awake ()
	{
		tr = transform;
	}
	
	public virtual void  Update ()
	{
		// Cleared before each cast. On a miss the stored hit has no collider.
		hitInfo = default(RaycastHit);
		Physics.Raycast(tr.position, tr.forward, out hitInfo);
	}
	
	/// <summary>
	/// Returns the result of the most recent Update, so within a frame it may be one cast old
	/// depending on script order.
	/// </summary>
	public virtual RaycastHit  GetHitInfo ()
	{
		return hitInfo;
	}
	
	
	public virtual void  Main ()
	{
	}
}
