/*
 * Runs the daily-login reward window from Start. It advances or resets the consecutive-day counter
 * kept in PlayerPrefs, shows the next weapon unlock (5, then 22) with a row of day markers, and
 * picks coin, gold and consumable amounts for the current day. cerrar later pays those amounts,
 * refreshes consumable displays, and either reloads the main scene after an unlock or hides the
 * window. The d0 to d2 keys let each of the first three day rewards be claimed once until a reset
 * deletes them.
 */
using UnityEngine;

public class ticketsdaily : MonoBehaviour 
{
	public Transform arma_ref_pos;
	public tk2dTextMesh daysleft_text;
	public tk2dTextMesh weaponname_text;
	public GameObject waittext_obj;
	public GameObject rewardtext_obj;
	int install_date;
	int actualday;
	/// <summary>
	/// Login counts at which weapon 5 and then weapon 22 unlock.
	/// </summary>
	int dia1premio=4;
	int dia2premio=8;

	int dayslogged;
	int lastdaylogged;

	/// <summary>
	/// Set when a weapon is unlocked during this opening; cerrar then loads main instead of hiding
	/// the window.
	/// </summary>
	bool reloadscene;

	public GameObject template_diasmarcados;
	public GameObject daysobj;

	public tk2dTextMesh weaponname_text_days;
	public tk2dTextMesh weaponname2_text;
	/// <summary>
	/// Start indexes entries 0 to 3, so at least four are needed when dayslogged is 3.
	/// </summary>
	public GameObject[] checkdays;

	/// <summary>
	/// Amounts chosen in Start for the current day and paid by cerrar; zero means nothing is
	/// granted.
	/// </summary>
	int dineropremio;
	int spankyspremio;

	int hollowbulletspremio;
	int radarpremio;
	int goldpremio;

	public tk2dTextMesh day0_text;
	public tk2dTextMesh day1_text;
	public tk2dTextMesh day2_text;
	public tk2dTextMesh day3_text;
    public tk2dTextMesh day4_text;

    // Use this for initialization
    void Start () 
	{
		// Stays hidden unless one of the weapon 5 branches below turns it on.
		daysobj.SetActive (false);
		install_date = EncryptedPlayerPrefs.GetInt("install_date");
		actualday= DeadHunter.actualday;

		DeadHunter.is_ui_window_opened = true;

		dayslogged= PlayerPrefs.GetInt ("dayslogged",0);

		lastdaylogged= PlayerPrefs.GetInt ("lastdaylogged",0);


		// Read before any unlock below, so each branch sees the state from before this window
		// opened.
		bool pistola5DesbloqueadaAntes = (SaveLoadData.loadInt ("weapon_5_unlocked", 0) == 1);
		bool escopetaDesbloqueadaAntes = (SaveLoadData.loadInt ("weapon_22_unlocked", 0) == 1);

		int diasMostrados = 0;
		int cheackpoint = 0;
		//                                                                 /--------------LOGIN IN A NEW DAY---------------//
		Debug.Log("actualday: "+actualday);
		Debug.Log("dayslogged: "+dayslogged);
		Debug.Log("lastdaylogged: "+lastdaylogged);
		// With nuevoDaysLogged set, a missed day resets the streak; otherwise any later day just
		// adds one.
		if (PlayerPrefs.GetInt ("nuevoDaysLogged",0) == 1)
		{
			// Reopening on the same day changes nothing, because actualday must exceed the stored
			// day.
			if (actualday > lastdaylogged)
			{
				
				int diaantes = actualday - lastdaylogged;
				Debug.Log("diaantes: "+diaantes);
				// A gap of exactly one day continues the streak: last 10, actual 11 gives diaantes
				// 1 and one more day; actual 13 gives 3 and a reset to 0.
				if (diaantes <=1)
				{
					dayslogged++;
				}else{ //o bien ha pasado el primer dia (o mas) sin loguearse
					dayslogged = 0;
					int resetDaysLogged = PlayerPrefs.GetInt ("resetDaysLogged",0);
					resetDaysLogged ++;
					// cerrar runs here with every reward amount still zero and reloadscene false,
					// so it grants nothing and hides the window; the rest of Start still runs.
					// resetDaysLogged is not saved on this path, so later gaps take it again.
					if (resetDaysLogged >= 2){
						cerrar();
					}else{
						PlayerPrefs.SetInt ("resetDaysLogged",resetDaysLogged);
						// Deleting the day keys lets days 0 to 2 pay their rewards again in the
						// new streak.
						PlayerPrefs.DeleteKey("d0");
						PlayerPrefs.DeleteKey("d1");
						PlayerPrefs.DeleteKey("d2");
					}

				}
				// Storing today makes a later reopen on the same day fail the actualday check
				// above.
				PlayerPrefs.SetInt ("lastdaylogged",actualday);
				PlayerPrefs.SetInt ("dayslogged",dayslogged);
				
			}
			
		}
		
		
		
		else
		{
			if (actualday > lastdaylogged)
			{
				dayslogged ++;
				PlayerPrefs.SetInt ("lastdaylogged",actualday);
				PlayerPrefs.SetInt ("dayslogged",dayslogged);
				
			}

		}

	

		// Only one branch runs, in order: weapon 5 is offered until 4 days, then weapon 22 until
		// 8.
		if (dayslogged < dia1premio && !pistola5DesbloqueadaAntes) 
		{
			///MOSTRAMOS LA PISTOLA OCULTA PARA DESBLOQUEAR
			showWeapon (5);
			// Days remaining, e.g. 4 - 1 = 3.
			daysleft_text.text = "" + (dia1premio - dayslogged);
			daysleft_text.Commit ();
			daysobj.SetActive (true);
			// diasMostrados sets how many day markers are built and cheackpoint how many of them
			// are ticked.
			diasMostrados = dia1premio;
			cheackpoint = dayslogged;
		}else 
			if (dayslogged >= dia1premio && !pistola5DesbloqueadaAntes)
			{
				
				///MOSTRAMOS LA PISTOLA OCULTA E INDICAMOS  QUE SE DESBLOQUEA Y LUEGO SE RECARGA LA ESCENA DE MAIN
				showWeapon(5);
			
				waittext_obj.SetActive(false);
				rewardtext_obj.SetActive(true);
				///DESBLOQUEA ARMA
				SaveLoadData.saveInt ("weapon_5_unlocked", 1, false);
				SaveLoadData.saveInt ("id_arma_secundaria", 5, false);
				WeaponsManager.id_arma_secundaria=5;
				reloadscene = true;
				daysobj.SetActive(true);
				
				int missile_secondary = SaveLoadData.loadInt("missiles",0);
				missile_secondary+=8;
				SaveLoadData.saveInt("missiles",missile_secondary,true);
			}
		else
		if (dayslogged < dia2premio && !escopetaDesbloqueadaAntes)
		{
			showWeapon(22);
			daysleft_text.text = "" + (dia2premio - dayslogged);
			daysleft_text.Commit ();
			diasMostrados = dia2premio;
			cheackpoint = dayslogged;
		}else
		if (dayslogged >= dia2premio && !escopetaDesbloqueadaAntes)			
		{
			
			///MOSTRAMOS LA PISTOLA OCULTA E INDICAMOS  QUE SE DESBLOQUEA Y LUEGO SE RECARGA LA ESCENA DE MAIN
			showWeapon(22);
			
			waittext_obj.SetActive(false);
			rewardtext_obj.SetActive(true);
			///DESBLOQUEA ARMA
			SaveLoadData.saveInt ("weapon_22_unlocked", 1, false);
			SaveLoadData.saveInt ("id_arma_secundaria", 22, false);
			WeaponsManager.id_arma_secundaria=22;
			reloadscene = true;

		}

		// Markers step 9 units right and are labelled counting down from diasMostrados; the first
		// cheackpoint are ticked, so 4 and 1 give labels 4, 3, 2, 1 with only 4 ticked.
		for (int i=0; i<diasMostrados; i++)
		{
		
			GameObject newiconobjdiasmarcados = (GameObject)Instantiate(template_diasmarcados,template_diasmarcados.transform.position+ new Vector3(9*i,0,0),Quaternion.identity);
			
			// Copies share the template's parent; the template itself is hidden after the loop.
			newiconobjdiasmarcados.transform.parent = template_diasmarcados.transform.parent;
			diasmarcados mydia = newiconobjdiasmarcados.GetComponent<diasmarcados>();
			if (mydia)
			{
						if (i<cheackpoint)
			            {
							mydia.marcar((diasMostrados-i).ToString(),true);
						}else
						{
							mydia.marcar((diasMostrados-i).ToString(),false);
						}
			}
			
		}
		
		
		
		
		
		template_diasmarcados.SetActive (false);

		Debug.Log ("dia logueado= "+dayslogged);
		day0_text.text="";
		
		day1_text.text=LoadLanguage.gettext("DAY 1");
		day2_text.text=LoadLanguage.gettext("DAY 2");
		day3_text.text=LoadLanguage.gettext("DAY 3");

        // Cleared first, so days 0 to 2 grant nothing when their key is already stored.
        dineropremio =0;
		goldpremio =0;
		spankyspremio =0;
		hollowbulletspremio=0;
		radarpremio=0;
		// Only counts 0 to 3 have a case; 4 and above keep all amounts at zero.
		switch (dayslogged)
		{
		case 0:

            // The key is written here in Start, so the day 0 reward counts as claimed even if
            // cerrar never runs.
            if (!PlayerPrefs.HasKey("d0"))
            {
                    PlayerPrefs.SetInt("d0", 1);
                    dineropremio = 500;
                    spankyspremio = 0;
                    hollowbulletspremio = 0;
                    radarpremio = 0;
                    goldpremio = 10;

            }
            // Case n turns on checkdays 0 through n to tick the days reached so far.
            checkdays[0].SetActive(true);



			// day0 shows TODAY only on day 0; in each case the next day's label reads TOMORROW and
			// is enlarged.
			day0_text.text=LoadLanguage.gettext("TODAY");
			day1_text.text=LoadLanguage.gettext("TOMORROW");
		    day1_text.scale = new Vector3(2.5f,2.5f,2.5f);
			break;
		case 1:

            if (!PlayerPrefs.HasKey("d1"))
            {
                    PlayerPrefs.SetInt("d1", 1);
                    dineropremio = 750;
                    spankyspremio = 3;
                    hollowbulletspremio = 0;
                    radarpremio = 0;
                    goldpremio = 0;

            }

                checkdays[0].SetActive(true);
                checkdays[1].SetActive (true);
			day2_text.text=LoadLanguage.gettext("TOMORROW");
			day2_text.scale = new Vector3(2.5f,2.5f,2.5f);
			break;
		case 2:

            if (!PlayerPrefs.HasKey("d2"))
            {
                    PlayerPrefs.SetInt("d2", 1);
                    dineropremio =1000;
                    spankyspremio = 0;
                    hollowbulletspremio = 0;
                    radarpremio = 3;

            }

                checkdays[0].SetActive(true);
                checkdays[1].SetActive (true);
                checkdays[2].SetActive (true);

            day3_text.text=LoadLanguage.gettext("TOMORROW");
			day3_text.scale = new Vector3(2.5f,2.5f,2.5f);
			break;
		
            case 3:

                // Day 3 has no claimed key, so these amounts are set on every opening while
                // dayslogged is 3.
                dineropremio = 2000;
                spankyspremio = 0;
                hollowbulletspremio = 3;
                radarpremio = 0;

                checkdays[0].SetActive(true);
                checkdays[1].SetActive(true);
                checkdays[2].SetActive(true);
                checkdays[3].SetActive(true);

                day4_text.text = LoadLanguage.gettext("TOMORROW");
                day4_text.scale = new Vector3(2.5f, 2.5f, 2.5f);
                break;
		}

		// Each label is committed once, after all its text and scale changes.
		day0_text.Commit();
		day1_text.Commit();
		day2_text.Commit();
		day3_text.Commit();
        day4_text.Commit();

        if (DeadHunter.ALLOW_LOGGER)
		{
			ScreenCapture.logger_add_line("SE ABRE REGALO DIARIO. DIA LOGUEADO:"+dayslogged);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Coins and gold go through their scene controllers and are skipped when none is found;
	/// consumables are added straight to saved data and the displays refreshed.
	/// </summary>
	void cerrar()
	{
		DeadHunter.is_ui_window_opened = false;
		DeadHunter.show_daily_reward = false;
		if (dineropremio >0)
		{
			moneycontrol money_controller = FindObjectOfType<moneycontrol>();
			if (money_controller)
			{
				money_controller.sumacoins(dineropremio,true);
			}
		}

		if (goldpremio >0)
		{
			goldcontrol gold_controller = FindObjectOfType<goldcontrol>();
			if (gold_controller)
			{
				gold_controller.sumacoins(goldpremio,true);
			}
		}

		if (spankyspremio >0)
		{
			// Read, add, write on the saved count; e.g. 2 stored plus 3 gives 5.
			int spankys =SaveLoadData.loadInt ("spankys", 0);
			spankys +=spankyspremio;
			SaveLoadData.saveInt ("spankys", spankys, false);
			upadte_consumibles_ui();
		}

		
		
		if (hollowbulletspremio >0)
		{
			int bullets_hollow =SaveLoadData.loadInt ("bullets_hollow", 0);
			bullets_hollow +=hollowbulletspremio;
			SaveLoadData.saveInt ("bullets_hollow", bullets_hollow, false);
			upadte_consumibles_ui();
		}

		if (radarpremio >0)
		{
			int radarcells =SaveLoadData.loadInt ("radarcells", 0);
			radarcells +=radarpremio;
			SaveLoadData.saveInt ("radarcells", radarcells, false);
			upadte_consumibles_ui();
		}


		if (reloadscene)
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene("main");
		}else
		{
			gameObject.SetActive(false);
		}
		
	}

	/// <summary>
	/// Refreshes every ui_consumibles in the scene so the counts shown match the saved values.
	/// </summary>
	void upadte_consumibles_ui()
	{

		ui_consumibles[] watchscen = FindObjectsOfType<ui_consumibles>();
		foreach (ui_consumibles myreloj in watchscen)
		{
			if (myreloj)
				myreloj.update_values();
		}
	}

	/// <summary>
	/// Writes the weapon name into three labels, then spawns its menu model at arma_ref_pos at half
	/// scale on layer 10, parented there and spinning 360 degrees every 15 seconds in a loop.
	/// </summary>
	void showWeapon(int id_arma)
	{
		
		weaponname_text.text= WeaponsManager.arma_name[id_arma];
		weaponname_text.Commit ();
		weaponname_text_days.text= WeaponsManager.arma_name[id_arma];
		weaponname_text_days.Commit ();
		weaponname2_text.text= WeaponsManager.arma_name[id_arma];
		weaponname2_text.Commit ();
		
		// Path is the weapon's prefab name with a _menu suffix under Prefabs.
		string weaponmenuprefab = "Prefabs/"+WeaponsManager.arma_prefab_name[id_arma]+"_menu";
		
		GameObject newweaponmenu = (GameObject)Instantiate(Resources.Load(weaponmenuprefab),arma_ref_pos.transform.position,Quaternion.Euler(new Vector3(9,223,16)));
		// GetComponentsInChildren includes the root, so the layer is also set on the spawned
		// object itself.
		foreach(Transform child in newweaponmenu.GetComponentsInChildren<Transform>())
		{
			child.gameObject.layer = 10;
		}
		
		newweaponmenu.layer = 10;
		newweaponmenu.transform.localScale = Vector3.one*0.5f;
		newweaponmenu.transform.parent = arma_ref_pos;
		
		iTween.RotateAdd (newweaponmenu, iTween.Hash ("y", 360, "time",15f, "easetype", iTween.EaseType.linear,"looptype", iTween.LoopType.loop));
	}
}
