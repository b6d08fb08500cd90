/*
 * Emits a smoke gust, plus up to two papers, every 2 to 14 seconds, rescheduling itself through
 * Invoke until disabled.
 */
using UnityEngine;

public class paperswind : MonoBehaviour 
{
	public ParticleSystem smoke;
	public ParticleSystem papers;
	// Use this for initialization
	
	void Start () 
	{
		Invoke("activeWind",Random.Range(2,15));
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void activeWind()
	{
		// Integer Range excludes the upper bound, so 0 to 2 papers; 0 skips the paper burst but
		// smoke still plays.
		int papelesnum = Random.Range(0,3);
		float velo = Random.Range(2f,5f);
		float tiempo = Random.Range(1.5f,3f);
        papers.maxParticles = papelesnum;
        if (papelesnum > 0)
        {
            papers.startSpeed = velo;
            papers.startLifetime = tiempo;
            papers.Play();
		}
		
		smoke.startLifetime = tiempo;
		smoke.startSpeed = velo;
		smoke.Play();
		
		Invoke("activeWind",Random.Range(2,15));
	}
	
	void OnDisable()
	{
		CancelInvoke("activeWind");
	}
}
