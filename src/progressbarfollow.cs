using UnityEngine;

/// <summary>
/// Keeps the offset it had from the target at Start, so it must be placed correctly before Start
/// runs.
/// </summary>
public class progressbarfollow : MonoBehaviour 
{
	public Transform target;
	Transform tr;
	Vector3 initialdiff;
	// Use this for initialization
	void Start () 
	{
		tr = transform;
		// Measured once; later changes to this object's own position are overwritten every frame.
		initialdiff = target.position-tr.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		tr.position = target.position - initialdiff;
	}
}
