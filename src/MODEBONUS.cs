/*
 * Runs a timed bonus round in which reward boxes are spawned and collected. Start sets the
 * countdown from DeadHunter.dayslogged, places 20 copies of secretbox_template and shows six
 * zeroed reward counters. startbonus then spawns a box every 0.25 s and ticks the countdown each
 * second, and pasaTiempo ends the round once the count falls below zero. addpremio adds rewards to
 * the counters during play, and salir adds the totals onto the saved values before loading the
 * "main" scene.
 */
using UnityEngine;

public class MODEBONUS : MonoBehaviour {

	AutoFireCS myautofire;
	public tk2dTextMesh timecrono_text;
	public GameObject secretbox_template;
	public tk2dTextMesh diaslogueados_text;
	public tk2dTextMesh categoriapremios_text;

	/// <summary>
	/// Seconds left in the round. Start overwrites it, and pasaTiempo counts it down once per
	/// second.
	/// </summary>
	int TimeCrono = 30;

	public tk2dTextMesh money_text;
	public tk2dTextMesh gold_text;
	public tk2dTextMesh spankys_text;
	public tk2dTextMesh hollow_text;
	public tk2dTextMesh radar_text;
	public tk2dTextMesh dogs_text;

	private int money = 0;
	public int gold = 0;
	private int spankys = 0;
	private int hollow = 0;
	private int radar = 0;
	private int dogs = 0;
	public int counter_specialitems = 0;

	public GameObject panel_tiempo;
	public GameObject panel_premios;
	public GameObject obj_start;
	public GameObject obj_finish;
	public Transform pointB;


	void Start() {


		// The category is dayslogged+1 capped at 5. For example, 0 days gives case 1 and 30 s, and
		// 7 days gives min(5,8)=5 and 40 s. A negative dayslogged matches no case, so the time
		// stays at 30.
		switch(Mathf.Min(5,DeadHunter.dayslogged+1)) {
			case 1:
				TimeCrono = 30; break;
			case 2:
				TimeCrono = 35; break;
			case 3:
				TimeCrono = 40; break;
			case 4:
				TimeCrono = 40; break;
			case 5:
				TimeCrono = 40; break; 
		}

		timecrono_text.text = TimeCrono+"";
		timecrono_text.Commit();

		diaslogueados_text.text = LoadLanguage.gettext("Dias consecutivos jugados")+": "+DeadHunter.dayslogged;
		diaslogueados_text.Commit();

		categoriapremios_text.text = LoadLanguage.gettext("Categoria de Premios")+": " + Mathf.Min(5,DeadHunter.dayslogged+1);
		categoriapremios_text.Commit();

		// The auto-fire component is put into firing mode before the round, and startbonus
		// switches it back off.
		myautofire = GameObject.FindObjectOfType<AutoFireCS>();
		if (myautofire) {
			myautofire.isfiring = true;		
		}

		// Boxes already placed before the countdown starts; more arrive only after startbonus.
		for(int i =0; i < 20;i++)
		{
			createCaja();
		}


		money_text.text = money+"";
		money_text.Commit();

		gold_text.text = gold+"";
		gold_text.Commit();

		spankys_text.text = spankys+"";
		spankys_text.Commit();

		hollow_text.text = hollow+"";
		hollow_text.Commit();

		radar_text.text = radar+"";
		radar_text.Commit();

		dogs_text.text = dogs+"";
		dogs_text.Commit();
	}

	public void startbonus() {
		// Both repeats are looked up by method name, so renaming createCaja or pasaTiempo silently
		// stops them.
		InvokeRepeating("createCaja",0.25f,0.25f);
		InvokeRepeating("pasaTiempo",1f,1f);
		obj_start.SetActive(false);
		if (myautofire) {
			myautofire.isfiring = false;			
			myautofire.startgame();
		}
	}
	
	void createCaja() {
		// The integer overloads of Random.Range exclude the upper bound, so boxes land at
		// whole-number positions with x from -43 to 64, y from 10 to 19 and z from -17 to 42, each
		// with a random rotation.
		GameObject mycaja = (GameObject)Instantiate(secretbox_template,new Vector3(Random.Range(-43,65),Random.Range(10,20),Random.Range(-17,43)),Random.rotation);
		mycaja.SetActive(true);
	}
	

	void pasaTiempo() {
		TimeCrono--;
		// The round ends one tick after the label reaches 0. Starting from 30, the label reads 0
		// at 30 s and the round closes at 31 s.
		if(TimeCrono < 0) {

			// Both repeats are stopped, so no further boxes spawn and this method is not called
			// again.
			CancelInvoke("pasaTiempo");
			CancelInvoke("createCaja");

			myautofire.final(true);
			myautofire.weapon_models.SetActive(false);
			myautofire.btn_fire.SetActive(false);
			myautofire.btn_zoom.SetActive(false);
			myautofire.btn_recargarmanual.SetActive(false);

			obj_finish.SetActive(true);
			panel_tiempo.SetActive(false);


			// Slides the rewards panel to pointB over 1 s, starting after a 0.1 s delay, with
			// cubic ease-out.
			iTween.MoveTo(panel_premios,iTween.Hash("position",pointB.position,"time",1,"delay",.1f,"easetype",iTween.EaseType.easeOutCubic));


		}
		else {
			timecrono_text.text = TimeCrono+"";
			timecrono_text.Commit();
		}
		
	}

	void salir() {

		// This flag is cleared before LoadScene runs, so ui_loading_scene's MODE_BONUS tip check
		// sees false for this load.
		DeadHunter.MODE_BONUS = false;


		// Each counter is read, added to and written back, so the rewards accumulate onto the
		// saved totals instead of replacing them.
		int moneytemp = SaveLoadData.loadInt("money",0);
		int moneynew = moneytemp+money;
		SaveLoadData.saveInt("money",moneynew,false);

		int goldtemp = SaveLoadData.loadInt("gold",0);
		int goldnew = goldtemp+gold;
		SaveLoadData.saveInt("gold",goldnew,false);

		int spankystemp = SaveLoadData.loadInt("spankys",0);
		int spankysnew = spankystemp+spankys;
		SaveLoadData.saveInt("spankys",spankysnew,false);

		int hollowtemp = SaveLoadData.loadInt("bullets_hollow",0);
		int hollownew = hollowtemp+hollow;
		SaveLoadData.saveInt("bullets_hollow",hollownew,false);

		int radartemp = SaveLoadData.loadInt("radarcells",0);
		int radarnew = radartemp+radar;
		SaveLoadData.saveInt("radarcells",radarnew,false);

		int dogstemp = SaveLoadData.loadInt("dogs_received",0);
		int dogsnew = dogstemp+dogs;
		SaveLoadData.saveInt("dogs_received",dogsnew,false);

		// Uses the persistent loading screen when one exists; otherwise the scene is loaded
		// directly.
		ui_loading_scene oui = FindObjectOfType<ui_loading_scene>();
		if(oui) {
			oui.LoadScene("main");
		}
		else {
			UnityEngine.SceneManagement.SceneManager.LoadScene("main");
		}
	
	}
	


	void Update () {

	}

	/// <summary>
	/// Type codes 1 to 6 map to money, gold, spankys, hollow, radar and dogs, and any other code is
	/// ignored. For example, addpremio(2,5) with gold at 3 sets gold to 8 and updates its label.
	/// </summary>
	public void addpremio(int tipopremio,int cantidad) {
		switch(tipopremio) {
			case 1:
				money = money+cantidad;
				money_text.text = money+"";
				money_text.Commit();
				break;
			case 2:
				gold = gold+cantidad;
				gold_text.text = gold+"";
				gold_text.Commit();
				break;
			case 3:
				spankys = spankys+cantidad;
				spankys_text.text = spankys+"";
				spankys_text.Commit();
				break;
			case 4:
				hollow = hollow+cantidad;
				hollow_text.text = hollow+"";
				hollow_text.Commit();
				break;
			case 5:
				radar = radar+cantidad;
				radar_text.text = radar+"";
				radar_text.Commit();
				break;
			case 6:
				dogs = dogs+cantidad;
				dogs_text.text = dogs+"";
				dogs_text.Commit();
				break;
			
		}
		return;	
	}
	
}
