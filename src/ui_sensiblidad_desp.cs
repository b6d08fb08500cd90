/*
 * Shows and edits the saved move sensitivity as a row of lit bars. The value moves in fixed steps
 * from the minimum up to the minimum plus nine steps. Each change relights the bars, saves the
 * value and pushes it to an AutoFireCS component if one exists.
 */
using UnityEngine;

public class ui_sensiblidad_desp : MonoBehaviour {

	public Transform sensibilidad_container;
	private float sensi;

	// Use this for initialization
	void Start () 
	{
		sensi = SaveLoadData.loadFloat("move_sensibilidad",DeadHunter.move_sensibilidad_default);
		
		update_sensibilidad(sensi);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void aumenta_sensibilidad()
	{
		
		// The cap of min plus 9 steps gives ten levels, 0 to 9 above the minimum.
		sensi = Mathf.Min(sensi+DeadHunter.move_sensibilidad_scalon,DeadHunter.move_sensibilidad_min+(DeadHunter.move_sensibilidad_scalon*9));
		update_sensibilidad(sensi);
	}

	void reduce_sensiblidad()
	{
		
		sensi = Mathf.Max(sensi-DeadHunter.move_sensibilidad_scalon,DeadHunter.move_sensibilidad_min);
		
		update_sensibilidad(sensi);
	}
	
	void update_sensibilidad(float counter)
	{
		
		// Turns the value into a step index. For example, with min 1 and step 0.5, a value of 2.5
		// gives (2.5 - 1) / 0.5 = 3, lighting bars 0 to 3.
		counter = Mathf.Round((counter-DeadHunter.move_sensibilidad_min) / DeadHunter.move_sensibilidad_scalon);
		int c = 0;
		
		foreach(Transform child in sensibilidad_container)
		{
			
			if(counter >= c)
			{
				child.GetComponent<Renderer>().enabled = true;
			}else
			{
				child.GetComponent<Renderer>().enabled = false;
			}
			
			c++;
		}
		
		// Saves sensi itself, not the rounded index held in counter.
		SaveLoadData.saveFloat("move_sensibilidad",sensi,false);
		
		AutoFireCS mycontroller = FindObjectOfType(typeof(AutoFireCS)) as AutoFireCS;
		
		if(mycontroller)
		{
			mycontroller.move_sensibilidad = sensi;
		}
		
		Debug.Log("sensi:"+sensi);
		
	}
}
