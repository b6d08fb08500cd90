/*
 * Makes an object bob up and down around its starting world position while either swaying its
 * rotation sinusoidally or easing toward a new random tilt each second.
 */
using UnityEngine;

public class ojos : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		tr = transform;
		originalpos = tr.position;
		orginalRotation = tr.localEulerAngles;
		if(addRandomRotation)
		InvokeRepeating("chage", Random.Range(0.5f,1.5f),1f);
	}
	
	void chage(){
		// Int bounds give whole angles from -30 to 29 on x and z, with y left at 0.
		targetRotation = new Vector3(Random.Range(-30,30),0,Random.Range(-30,30));
	}

	public float amplitud=1f;
	public float velocidad=1f;
	public float velocidadrotation=1f;
	private Transform tr;
	public Vector3 rotationangle;
	private Vector3 originalpos;
	private Vector3 orginalRotation;
	public bool addRandomRotation;
	
	private Vector3 targetRotation;
	
	
	// Update is called once per frame
	void Update ()
	{
		// Writing the world position every frame pins the object to where it started, with y
		// offset by up to amplitud.
		tr.position = new Vector3( originalpos.x, originalpos.y + amplitud*Mathf.Sin(Time.time*velocidad), originalpos.z);
		
		if(addRandomRotation){
			tr.localRotation = Quaternion.Lerp(tr.localRotation,Quaternion.Euler(targetRotation), Time.deltaTime * 10f);			
		} else {
			tr.localEulerAngles =  orginalRotation + new Vector3( rotationangle.x*Mathf.Sin(Time.time*velocidadrotation), rotationangle.y*Mathf.Sin(Time.time*velocidadrotation), rotationangle.z*Mathf.Sin(Time.time*velocidadrotation));
		}
	}
}
