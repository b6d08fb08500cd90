/*
 * Shows the consecutive-day count, ticks a box for each day up to the highest day reached, and on
 * close grants the reward for dia_premiado before reloading main or hiding itself. dia_premiado
 * stays 0 when no new maximum is reached, so closing then runs the day 0 case.
 */
using UnityEngine;

public class ticketsdailyExplorer : MonoBehaviour 
{

	public tk2dTextMesh daysleft_text;
	public GameObject[] checkdays;
	int dia_premiado;

	bool reloadscene;
	// Use this for initialization
	void Start () 
	{
		// Count shown is dayslogged plus one, so day 0 reads 1.
		daysleft_text.text =LoadLanguage.gettext("Dias consecutivos jugados")+":"+(DeadHunter.dayslogged+1);
		daysleft_text.Commit ();

		Debug.Log("TICKETDAILY:"+DeadHunter.dayslogged);
		int lastMaxDayLogged = PlayerPrefs.GetInt("lastMaxDayLogged",0);
		// Only a count above the stored maximum picks a reward day: stored 2 and dayslogged 3 set
		// dia_premiado to 3 and store 3.
		if (DeadHunter.dayslogged > lastMaxDayLogged)
		{
			dia_premiado=DeadHunter.dayslogged;
			lastMaxDayLogged =DeadHunter.dayslogged;
			PlayerPrefs.SetInt("lastMaxDayLogged",lastMaxDayLogged);
		}
		DeadHunter.is_ui_window_opened = true;

		for (int i=0; i<checkdays.Length; i++)
		{
			// Boxes 0 through the stored maximum are turned on; with maximum 2, boxes 0, 1 and 2.
			if (i<=lastMaxDayLogged)
			{
				checkdays[i].SetActive(true);
			}
		}

	
		if (DeadHunter.ALLOW_LOGGER)
		{
			ScreenCapture.logger_add_line("SE ABRE REGALO DIARIO. DIA LOGUEADO:"+DeadHunter.dayslogged);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void cerrar()
	{
		DeadHunter.is_ui_window_opened = false;
		DeadHunter.show_daily_reward = false;
		Debug.Log("TICKETDAILY, dia premiado:"+dia_premiado);
	switch(dia_premiado)
	{
		case 0:
			PlayerPrefs.SetInt ("ExplorerAvailable1",1);
			GameObject explorerobj=GameObject.Find("ui_explorer");
			if (explorerobj == null )
			{
				GameObject flyer = (GameObject)Instantiate(Resources.Load("Prefabs/ui_explorer"));
			}
			break;
		case 1:
			int spankys =SaveLoadData.loadInt ("spankys", 0);
			spankys+=3;
			SaveLoadData.saveInt ("spankys", spankys, false);
			upadte_consumibles_ui();
			break;
		case 2:
			PlayerPrefs.SetInt ("ExplorerAvailable2",1);
			break;
		case 3:
			int bullets_hollow =SaveLoadData.loadInt ("bullets_hollow", 0);
			bullets_hollow+=3;
			SaveLoadData.saveInt ("bullets_hollow", bullets_hollow, false);
			upadte_consumibles_ui();
			break;
		// Day 4 makes weapon 5 the secondary, adds 8 missiles and sets the main scene reload.
		case 4:
			SaveLoadData.saveInt ("weapon_5_unlocked", 1, false);
			SaveLoadData.saveInt ("id_arma_secundaria", 5, false);
			WeaponsManager.id_arma_secundaria=5;
			int missile_secondary = SaveLoadData.loadInt("missiles",0);
			missile_secondary+=8;
			SaveLoadData.saveInt("missiles",missile_secondary,true);
			reloadscene = true;
			break;
		case 5:
			PlayerPrefs.SetInt ("ExplorerAvailable3",1);
			break;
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
	/// Refreshes every ui_consumibles in the scene after a consumable count changes.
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


}
