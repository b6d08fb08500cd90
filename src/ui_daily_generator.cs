/*
 * Shows the consecutive-days reward window. Unless the newnewRewards preference is 1, Start writes
 * the day count into the title, highlights one of five day slots and marks the window open; close
 * only hides it.
 */
using UnityEngine;

public class ui_daily_generator : MonoBehaviour {

	public tk2dSlicedSprite barradiaconsecutivo;
	
	
	public GameObject[] rec_verdes;
	
	public tk2dTextMesh[] textoscap;
	
	public tk2dTextMesh maintitle;
	
	// Use this for initialization
	void Start () {
	
	
	
		int newrewards = PlayerPrefs.GetInt("newnewRewards",0);
		
		
		
		
		
		if(newrewards != 1 ){
		
			updateToDay(DeadHunter.dayslogged);
			
			
			DeadHunter.is_ui_window_opened = true;
		}
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void updateToDay(int dia){
	
	
		maintitle.text = LoadLanguage.gettext("Dias consecutivos jugados") + ": " + dia;
		maintitle.Commit();
	
		// Day 1 maps to slot 0 and any day of 5 or more maps to slot 4, so both arrays need at
		// least five entries.
		int indexicon = Mathf.Max(0, Mathf.Min(4, dia - 1));
		
		
		rec_verdes[indexicon].SetActive(true);
		
		
		textoscap[indexicon].scale = new Vector3(5f,5f,5f);
		
		textoscap[indexicon].textureGradient  = 4;
	}
	
	
	void close(){
	
		DeadHunter.is_ui_window_opened = false;
		
		gameObject.SetActive(false);
	}
}
