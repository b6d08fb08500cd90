using UnityEngine;

/// <summary>
/// Pins this object to the target plus a fixed offset every frame; the offset is set in the
/// Inspector, not measured.
/// </summary>
public class samepos : MonoBehaviour 
{
	public Transform target;
	Transform tr;
	public Vector3 initialoffset;
	// Use this for initialization
	
	void Start () 
	{
		tr=transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		tr.position = target.position+initialoffset;
	}
}
