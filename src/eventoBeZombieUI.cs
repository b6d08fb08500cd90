/*
 * Offers a multiplayer match played as a zombie once a stored cooldown has passed. Activar resets
 * both panels, checks tutorial progress and the 'eventoBeZombie' flag and, if a previous play time
 * is saved, polls Updating every second. Updating either slides the master panel to pointB and
 * readies a scene loader, or shows masterRem with the time left. PlayEvent restarts the cooldown
 * and loads a room scene only when Updating has already found or created the loader.
 */
using UnityEngine;

public class eventoBeZombieUI : MonoBehaviour {

	public Animator anim_zombie;
	public Animator anim_human;
	
	public tk2dTextMesh coinstext;
	public tk2dTextMesh remembertext;
	private int lasttimeget;
	private int monedas_actuales;
	public Transform pointA;
	public Transform pointB;
	public GameObject master;
	public GameObject masterRem;
	private bool onPointB;
	private ui_loading_scene myloader;
	private int multiplierCoins = 10;
	private int MAXCoins=3000;
	private float coinsRateMinute = 1.0f;
	
	void Start () {

		Activar();
			
	}

    /// <summary>
    /// The tutorial counts as not passed when any last-played map, mission type or mission number
    /// is 0, or on map 1 type 1 up to mission 4; for example, map 1, type 1, mission 5 passes.
    /// </summary>
    private bool IsTutorialPassed()
    {
        // DEBE HABER COMPLETADO EL TUTORIAL!!!
        return !(LoadMission.last_map_played == 0 || LoadMission.last_type_mission_played == 0 || LoadMission.last_number_mission_played == 0 || (LoadMission.last_map_played == 1 && LoadMission.last_type_mission_played == 1 && LoadMission.last_number_mission_played <= 4));
    }
	
	public void Activar()
	{
        master.transform.position = pointA.position;
        master.SetActive(false);
        masterRem.SetActive(false);

        // DEBE HABER COMPLETADO EL TUTORIAL!!!
        if (!IsTutorialPassed())
            return;
        
		int karma = PlayerPrefs.GetInt("eventoBeZombie",0);
        
		if (karma != 1) 
			return;
		
		// Without a saved play time nothing is scheduled, so the offer stays hidden until that key
		// exists.
		if(PlayerPrefs.HasKey("lasteventoBeZombie")){
			
			lasttimeget = PlayerPrefs.GetInt("lasteventoBeZombie",(int)ConvertTime.convert_seconds(System.DateTime.Now));
			InvokeRepeating("Updating",0f,1f);
		}
	}
	
	void Updating(){
		
		int now = (int)ConvertTime.convert_seconds(System.DateTime.Now);
		int difftime = now - lasttimeget;
		int maxtime = 360;
	
		// onPointB limits the slide-in and loader lookup to one run per cooldown, even though
		// Updating keeps polling every second.
		if( difftime >= maxtime && !onPointB) {
            this.master.SetActive(true);

            iTween.MoveTo(this.master, iTween.Hash("position", this.pointB.position, "time", 1, "delay", 0.1f, "easetype", iTween.EaseType.easeInBack));
			onPointB = true;
			myloader = (ui_loading_scene) GameObject.FindObjectOfType(typeof(ui_loading_scene));
			
			if(!myloader) { 
            
                Object resObj = Resources.Load("Prefabs/UI_LOADING_SCENE");
                GameObject goDialog = (GameObject)GameObject.Instantiate(resObj); 
                myloader = goDialog.GetComponent<ui_loading_scene>();
           
            } 
            if (anim_zombie.isActiveAndEnabled)
            {
                Debug.Log("iszombie_!!!");
                anim_zombie.SetBool("isZombie", true);
            }
            anim_human.SetBool("isRunning", true);
            anim_human.SetBool("isZombie", false);

		}
		
		if(difftime < maxtime ) {
            this.masterRem.SetActive(true);
			// Integer division floors before FloorToInt: with 260 seconds left this gives 4
			// minutes and 20 seconds, shown as 4' 20s.
			int minutes_left = Mathf.FloorToInt((maxtime-difftime) / 60);
			int seconds_left = Mathf.FloorToInt(((maxtime-difftime) - minutes_left *60));
			
			remembertext.text = LoadLanguage.gettext("PLAY AS A ZOMBIE EVERY 4 HOURS") +" ( "+(minutes_left)+"\' "+ seconds_left+"s "+ LoadLanguage.gettext("LEFT")+" )";
			remembertext.Commit();
		}
	
	
	}
	
	public void PlayEvent() {

        lasttimeget = (int)ConvertTime.convert_seconds(System.DateTime.Now);
        PlayerPrefs.SetInt("lasteventoBeZombie", lasttimeget);

		// myloader is set only after the cooldown has elapsed in Updating, so an earlier call just
		// restarts the cooldown.
		if(myloader) {		// loading SCENE 

            DeadHunter.MODE_MULTIPLAYER = true;
            DeadHunter.MODE_MULTIPLAYER_ISZOMBIE = true;
            int region_a_usar = 1; // at home
            int region2 = SaveLoadData.loadInt("region_unlocked_2", 0);
            // aleatorio a que region enviarlo
            if (region2 == 1 && (Random.Range(0, 2) == 0)) // p 50%
                region_a_usar = 2;
            if (DeadHunter.sendGA)
                DeadHunter.counter_playbeZombie++;
                
			DeadHunter.region_multiplayer = region_a_usar;
			
			if(region_a_usar == 1) {		
				myloader.LoadScene("room");
			} else if(region_a_usar == 2){
                
				myloader.LoadScene("room2");
			}
            
            iTween.MoveTo(this.master, iTween.Hash("y", this.pointA.position.y, "time", 1, "delay", 0.1f, "easetype", iTween.EaseType.easeOutBack));
            onPointB = false;
		}
		
	}
	
}
