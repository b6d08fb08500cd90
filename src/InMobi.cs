using UnityEngine;

/// <summary>
/// Component with empty Start and Update.
/// </summary>
public class InMobi : MonoBehaviour 
{
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
