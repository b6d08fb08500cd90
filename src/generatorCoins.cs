/*
 * Offers a bonus event once six hours have passed since it was last played, gated by the
 * 'newnewRewards' flag and a saved 'lastgencoins' time. Activar hides both panels at pointA and
 * schedules a single Updating call. Updating either slides the master panel to pointB's height and
 * finds or creates the scene loader, or shows masterRem with the hours and minutes left. GetCoins
 * stores the current time as the new start and, when a loader exists, turns on bonus mode and
 * loads the room scene.
 */
using UnityEngine;

public class generatorCoins : MonoBehaviour {

	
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
	
	public void Activar()
	{
		this.master.transform.position = this.pointA.position;
		this.master.SetActive(false);
        this.masterRem.SetActive(false);
		int karma = PlayerPrefs.GetInt("newnewRewards",0);
        
		if (karma != 1)
        {
			return;
		}
		
		if(PlayerPrefs.HasKey("lastgencoins")){
			lasttimeget = PlayerPrefs.GetInt("lastgencoins",(int)ConvertTime.convert_seconds(System.DateTime.Now));
            // Invoke runs Updating only once, so the countdown text is not refreshed while this
            // screen stays open.
            Invoke("Updating", 0.1f);
		}
	}
	
	void Updating(){
	
		int now = (int)ConvertTime.convert_seconds(System.DateTime.Now);
		int difftime = now - lasttimeget;
		int maxtime = 60 * 60 * 6;
	
		if( difftime >= maxtime && !onPointB) {
            this.master.SetActive(true);

            iTween.MoveTo(this.master, iTween.Hash("y", this.pointB.position.y, "time", 1, "delay", 0.1f, "easetype", iTween.EaseType.easeInBack));
			onPointB = true;
			myloader = (ui_loading_scene) GameObject.FindObjectOfType(typeof(ui_loading_scene));
			
			if(!myloader) { 
            
                Object resObj = Resources.Load("Prefabs/UI_LOADING_SCENE");
                GameObject goDialog = (GameObject)GameObject.Instantiate(resObj); 
                myloader = goDialog.GetComponent<ui_loading_scene>();
           
            }
		}
		
		if(difftime < maxtime ) {
            this.masterRem.SetActive(true);
			int hours_left = Mathf.FloorToInt((maxtime-difftime) / 3600);
			// With 3000 seconds elapsed, 18600 remain: that gives 5 hours, then (18600 - 18000) /
			// 60 = 10 minutes.
			int minutes_left = Mathf.FloorToInt(((maxtime-difftime) - hours_left*3600) /60);
			
			remembertext.text = LoadLanguage.gettext("PLAY A BONUS EVENT EVERY 6 HOURS") + " ( "+(hours_left)+"h "+minutes_left+"\' "+ LoadLanguage.gettext("LEFT")+" )";
			remembertext.Commit();
		}
		
	
	
	}
	
	public void GetCoins() {
        lasttimeget = (int)ConvertTime.convert_seconds(System.DateTime.Now);
        PlayerPrefs.SetInt("lastgencoins", lasttimeget);

        // The loader exists only after Updating has seen the full six hours, so an earlier call
        // just restarts the wait.
        if (myloader) {		// loading SCENE 
            DeadHunter.MODE_BONUS = true;

            myloader.LoadScene("room");
            
            iTween.MoveTo(this.master, iTween.Hash("y", this.pointA.position.y, "time", 1, "delay", 0.1f, "easetype", iTween.EaseType.easeOutBack));
            onPointB = false;
       
        }

	}
	
}
