/*
 * Flies a bullet object in a straight line to targetpoint and then tears it down. When no MainCam
 * is assigned, Start slows game time to 0.4 and fires at once. Update spins the bullet meshes and,
 * once the lifetime ends or the bullet nears distance, runs a single teardown: it hides the
 * meshes, fades and detaches the trails, and optionally glides to nexttarget. It then schedules
 * destroyobject, which restores the time scale and the shared trail material.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletSecundariawithCam : MonoBehaviour {
	public Camera MainCam;
	public float speed = 50f;
	public float lifeTime = 0.5f;
	public float CamTime = 1.5f;
	public Transform[] bulletobjs;
	public bool isActive =true;
	public Transform zombieobj;
	Transform tr;
	Vector3 initialpoint;
	public Vector3 targetpoint;
	float spawnTime;
	public Transform bulletCam;
	Vector3 initialCamPos;
	public float ActualDistance=-1f;
	public float distance ;
	float alpha= 1f;
	private bool iscamseparated;
	public GameObject[] trails;
	public Camera nexttarget;
	public Material trails_sharedMaterial;
	public GameObject efectoaire;
	public AudioSource soundfx;

	// Use this for initialization
	void Start () {
		// The material is shared, so its alpha is reset to opaque here and again in destroyobject
		// after hide_trails has faded it.
		trails_sharedMaterial.color = new Color (1f, 1f, 1f, 1f);
		tr = transform;
		if(MainCam){
		}else{
			Time.timeScale = 0.4f;
			disparo ();
		}
	}

	void OnUpdateTimeScale (float newtimescale)
	{
		Time.timeScale = newtimescale;
	}
	void disparo (){
		initialpoint = tr.position;
		spawnTime = Time.time;
		if(soundfx){
			soundfx.volume = DeadHunter.effects_volumen;
			// The sound starts just after arrival: with lifeTime 0.5 it waits 0.7 s, and it never
			// waits less than 0.1 s.
			float espera =  Mathf.Max(0.1f, lifeTime+0.2f);
			soundfx.PlayDelayed(espera);
		}

		iTween.MoveTo(gameObject,iTween.Hash("position",targetpoint,"time",lifeTime,"delay",0.1f,"easetype","linear"));

	}

	void changeFoV(){

	}

	// Update is called once per frame
	void Update () {
		if (!isActive){
			return;
		}
		foreach (var item in bulletobjs)
			{
				item.Rotate(Vector3.forward, Random.Range(-10f,-15f));
			}
		ActualDistance = Vector3.Distance(tr.position,initialpoint);
		// Teardown starts on timeout or 2 units early, so with distance 30 it fires once 28 units
		// are covered.
		if (Time.time > (spawnTime + lifeTime) || ((ActualDistance+2f)>=distance))
		{
			if (!iscamseparated){
			iscamseparated = true;
			if(efectoaire) {
				efectoaire.SetActive(false);
			}

			StartCoroutine("hide_bullets");
			
				if(nexttarget){
					Debug.Log("NEXT TARGET!!!!!!");
					// Doubling gives time for the extra flight, so 1.5 s becomes 3 s for both the
					// camera and destroyobject.
					CamTime *= 2f;
					iTween.MoveTo(gameObject,iTween.Hash("position",nexttarget.transform.position,"time",1,"delay",0.1f,"easetype","linear"));
				iTween.RotateTo(gameObject,iTween.Hash("rotation",nexttarget.transform,"time",0.5f,"delay",0.1f,"easetype",iTween.EaseType.easeInOutQuad));
				}
			StartCoroutine("hide_trails");

				bulletCam.SendMessage("destroyOnTime",CamTime);
				speed = 0;
			

				Invoke("destroyobject",CamTime);

			}
		}
	}

	void destroyobject(){
		Debug.Log("destruyebala");
		trails_sharedMaterial.color = new Color(1f,1f,1f, 1f);
		Time.timeScale = 1f;
		foreach (var trail in trails)
			{
				Destroy(trail);
			}
		Destroy(gameObject);
	}


	IEnumerator hide_bullets(){
		
		foreach (Transform bulletobj in bulletobjs)
		{
			bulletobj.GetComponent<Renderer>().enabled=false;
			yield return new WaitForSeconds(0.025f);
		}
		yield break;
	}
	IEnumerator hide_trails(){

		foreach (var trail in trails)
			{

				// Unparenting keeps the trails where they are while the bullet moves on toward
				// nexttarget.
				trail.transform.parent =null;
			}

		// The fade takes about twenty steps of 0.05, one every 0.02 s of scaled time, which is
		// roughly 0.4 s.
		while (alpha> 0f) {
			alpha -= 0.05f;
			trails_sharedMaterial.color = new Color(1f,1f,1f, alpha);
			yield return new WaitForSeconds(0.02f);
		}

		foreach (var trail in trails)
			{

				trail.SetActive(false);
			}
		yield break;
	}

}
