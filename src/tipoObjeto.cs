using UnityEngine;

public class tipoObjeto : MonoBehaviour 
{

	/// <summary>
	/// Surface kinds, declared here for use by other code.
	/// </summary>
	public enum material{zombie,concrete,water,glass,wood,metal};
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
