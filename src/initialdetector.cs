/*
 * Once game status reaches 2, hides an optional object and fades the radar material out, then
 * deactivates and unparents itself.
 */
using UnityEngine;

public class initialdetector : MonoBehaviour {
	public Material RadarMaterial;
	private bool activar;
	public GameObject objecttohide;
	private int counterRadar=20;
	// Use this for initialization
	void Start () {
		if(RadarMaterial)
			RadarMaterial.color = new Color(RadarMaterial.color.r, RadarMaterial.color.g, RadarMaterial.color.b, 255f);
	
	}
	
	// Update is called once per frame
	void Update () {
		if(DeadHunter.status_game == 2 && !activar){
			
			activar=true;
			Invoke("Removing",0.5f);
			
			
			if(objecttohide) {
				objecttohide.SetActive(false);
			}
		}
	
	}
	
	void Removing(){
		if(!RadarMaterial) return;
		
		if(counterRadar >0)
        {
			counterRadar--;
			Invoke("Removing",0.2f);
			// Each call, 0.2 s apart, lowers the counter first, so alpha goes 0.95, 0.90 and on
			// down to 0 over 20 steps, about 4 seconds.
			float new_opacity = ((float)counterRadar *0.05f);
			RadarMaterial.color = new Color(RadarMaterial.color.r, RadarMaterial.color.g, RadarMaterial.color.b, new_opacity);
		} else {
			gameObject.SetActive(false);
			transform.parent =null;
			
		}
		
	}
}
