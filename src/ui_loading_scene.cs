/*
 * Provides a loading screen that persists across scenes. LoadScene shows master with a localized
 * tip, starts an async load, and Update displays the load progress as a percentage.
 * OnLevelWasLoaded resets the state and hides master. MODEBONUS looks up this component to load
 * "main".
 */
using UnityEngine;
using System.Collections;

public class ui_loading_scene : MonoBehaviour {

	private AsyncOperation async;
	public GameObject master ;
	public tk2dTextMesh loading_text;
	private bool isloading;
	public tk2dTextMesh consejo;

	private float timetoload = 0;
	

	public GameObject manos;

	void Start () {
		// Keeps this object alive across scene loads, so it can still report progress and reset
		// itself after the new scene arrives.
		DontDestroyOnLoad(this);
		master.SetActive(false);
	}

	void Update () {
		if(async!=null && isloading) {
			// Rounds up, so a progress of 0.421 shows as 43%.
			int number = Mathf.CeilToInt(async.progress*100);
			loading_text.text = LoadLanguage.gettext("LOADING")+"... "+number+"%";
			loading_text.Commit();
		}
		
	}

	void press_continue() {
		if(async!=null) {
			isloading = false;
			async.allowSceneActivation = true;
			Load();
		}
	}

	void OnLevelWasLoaded(int level) {
		async = null;
		isloading = false;
		master.SetActive(false);
		timetoload = 0;
	}

	public void LoadScene(string scenename) {

		loading_text.text = LoadLanguage.gettext("LOADING")+"... ";
		loading_text.Commit();

		// The upper bound is excluded. Early missions of map 1, type 1, force tip 18, which also
		// shows manos, and bonus mode forces tip 2.
		int consejonumber = Random.Range(0,DeadHunter.lastTipNumber);
		if(LoadMission.mission_map == 1 && LoadMission.mission_type == 1 && LoadMission.number_mission <=2) {
			consejonumber = 18;//HUNDE LAS MANOS
		}
		if(DeadHunter.MODE_BONUS) {
			consejonumber = 2;
		}

		if(consejonumber == 18 && manos) {
			manos.SetActive(true);
		}
		else if(manos) {
			manos.SetActive(false);
		}

		consejo.text = LoadLanguage.gettext("tip"+consejonumber);

		if(DeadHunter.MODE_MULTIPLAYER && DeadHunter.MODE_MULTIPLAYER_ISZOMBIE) {
			// Range(0,3) yields 0 to 2, so one of the three cases always replaces the tip.
			int numberconsejo = Random.Range(0,3);
			switch(numberconsejo) {
				case 0:
				consejo.text = LoadLanguage.gettext("SE UN ZOMBIE")+": "+LoadLanguage.gettext("Ataca por detras para evitar que pidan ayuda al francotirador");break;
				case 1:
				consejo.text = LoadLanguage.gettext("SE UN ZOMBIE")+": "+LoadLanguage.gettext("Morder a un humano y usar las catapultas dan tiempo extra");break;
				case 2:
				consejo.text = LoadLanguage.gettext("SE UN ZOMBIE")+": "+LoadLanguage.gettext("Coge las cajas de velocidad para ir mas rapido");break;
			}
		}


		consejo.Commit();
		master.SetActive(true);
		
		isloading = true;

		timetoload = Time.realtimeSinceStartup;
		async = Application.LoadLevelAsync(scenename);	
		Load();
	}

	IEnumerator Load()
	{
		yield return async;
		
		
	}
}
