/*
 * Shows and grants the gift named by the static DeadHunter.PUSH_GIFT. Start picks one panel by
 * that value. Coin and gold gifts only record an amount, while the "m16free" gift saves its weapon
 * unlock right away. The two ten-minute gifts store an end time in PlayerPrefs and run counterdown
 * once a second to show the time left. close pays out recorded amounts through the scene's
 * moneycontrol or goldcontrol, loads a scene for the weapon gifts and hides this object.
 */
using UnityEngine;
using System;

public class AppoxeeRewardUI : MonoBehaviour {

	public GameObject premio_type1;
	public GameObject premio_type2;
	public GameObject premio_type3;
	public GameObject premio_type4;

	public GameObject gold_icon;
	public GameObject money_icon;

	public tk2dTextMesh premio_type1_text;
	public tk2dTextMesh premio_type2_counter_text;
	public tk2dTextMesh premio_type4_counter_text;

	/// <summary>
	/// End time in the seconds returned by ConvertTime.convert_seconds; both timed gifts set it and
	/// counterdown reads it.
	/// </summary>
	private int installappoxee_date;

	/// <summary>
	/// Amounts paid out in close; zero means nothing of that kind is granted.
	/// </summary>
	private int dineropremio = 0;
	private int goldpremio = 0;

	/// <summary>
	/// Tell close which scene, if any, to load.
	/// </summary>
	private bool m16free = false;
	private bool firestormfree = false;

	// Use this for initialization
	void Start () {
		Debug.Log ("OPEN APPOXEE REWARD");
		// An unknown or empty gift matches no case, so panels stay as authored and nothing is
		// granted, but the push state is still cleared below.
		switch(DeadHunter.PUSH_GIFT){
		case "doublecoins":
			premio_type1.SetActive(false);
			premio_type2.SetActive(true);
			// Ten minutes ahead; if convert_seconds(now) gives 1,000,000, the stored end is
			// 1,000,600.
			int installappoxee_datet = (int)ConvertTime.convert_seconds(DateTime.Now.AddMinutes(10));
			PlayerPrefs.SetInt("appoxeedouble_datefin",installappoxee_datet);
			// The doubled coin rate applies from Start, not from close.
			DeadHunter.multiplier_coins = 2;
			installappoxee_date = installappoxee_datet;
			InvokeRepeating("counterdown",0.0f,1.0f);
			break;
		case "1000coins":
			premio_type1.SetActive(true);
			premio_type2.SetActive(false);
			dineropremio = 1000;
			gold_icon.SetActive(false);
			money_icon.SetActive(true);
			premio_type1_text.text = "1000";
			premio_type1_text.Commit();
			break;
		case "2000coins":
			premio_type1.SetActive(true);
			premio_type2.SetActive(false);
			dineropremio = 2000;
			gold_icon.SetActive(false);
			money_icon.SetActive(true);
			premio_type1_text.text = "2000";
			premio_type1_text.Commit();
			break;
		case "5000coins":
			premio_type1.SetActive(true);
			premio_type2.SetActive(false);
			dineropremio = 5000;
			gold_icon.SetActive(false);
			money_icon.SetActive(true);
			premio_type1_text.text = "5000";
			premio_type1_text.Commit();
			break;
		case "10gold":
			premio_type1.SetActive(true);
			premio_type2.SetActive(false);
			goldpremio = 10;
			gold_icon.SetActive(true);
			money_icon.SetActive(false);
			premio_type1_text.text = "10";
			premio_type1_text.Commit();
			break;
		case "m16free":
			premio_type1.SetActive(true);
			premio_type2.SetActive(false);
			premio_type3.SetActive(true);
			premio_type4.SetActive(false);
			//SecondaryWeapon= 2
			SaveLoadData.saveInt("id_arma_secundaria",2);
			SaveLoadData.saveInt("weapon_2_unlocked",1);
			// Sets the in-memory secondary weapon as well as the saved one.
			WeaponsManager.id_arma_secundaria = 2;
			m16free = true;
			break;
		case "firestorm10min":
			premio_type1.SetActive(false);
			premio_type2.SetActive(false);
			premio_type3.SetActive(false);
			premio_type4.SetActive(true);
			int installappoxeefirestorm_datet = (int)ConvertTime.convert_seconds(DateTime.Now.AddMinutes(10));
			PlayerPrefs.SetInt("appoxeefirestorm_datefin",installappoxeefirestorm_datet);
			installappoxee_date = installappoxeefirestorm_datet;
			// The current primary weapon, 0 when none is stored, is kept under lastweaponprimaria
			// before weapon 24 replaces it.
			int tmp_lastweapon = SaveLoadData.loadInt("id_arma_primaria",0);
			SaveLoadData.saveInt("lastweaponprimaria",tmp_lastweapon);
			SaveLoadData.saveInt("id_arma_primaria",24);
			SaveLoadData.saveInt("id_arma_selected",24);
			// Each stat of weapon 24 is copied to a pre_ key before being set to 4, so the earlier
			// values stay stored.
			SaveLoadData.saveInt("pre_status_weapon_24_power",SaveLoadData.loadInt("status_weapon_24_power",0));
			SaveLoadData.saveInt("pre_status_weapon_24_stability",SaveLoadData.loadInt("status_weapon_24_stability",0));
			SaveLoadData.saveInt("pre_status_weapon_24_capacity",SaveLoadData.loadInt("status_weapon_24_capacity",0));
			SaveLoadData.saveInt("pre_status_weapon_24_zoom",SaveLoadData.loadInt("status_weapon_24_zoom",0));
			SaveLoadData.saveInt("status_weapon_24_power",4,true);
			SaveLoadData.saveInt("status_weapon_24_stability",4,true);
			SaveLoadData.saveInt("status_weapon_24_capacity",4,true);
			SaveLoadData.saveInt("status_weapon_24_zoom",4,true);
			firestormfree = true;
			InvokeRepeating("counterdown",0.0f,1.0f);
			break;
		}
		// Cleared after every case so a later Start does not handle the same gift again.
		DeadHunter.PUSH_active = false;
		DeadHunter.PUSH_GIFT = string.Empty;
    }
	
	void counterdown(){
		// Example: with 600 seconds left this gives hours 0, minutes 10 and seconds 0, shown as
		// 0:10:00; hours are never padded.
		int seconds_left = installappoxee_date - (int)(ConvertTime.convert_seconds(DateTime.Now));
		int hours = seconds_left/3600;
		int minutes = (seconds_left%3600)/60;
		int seconds = (seconds_left%3600)%60;
		
		string sec = seconds <= 9 ? "0" + seconds : "" + seconds;
		// Negative minutes are shown as 00.
		minutes = minutes <= 0 ? 0 : minutes;
		string min = minutes <= 9 ? "0" + minutes : "" + minutes;
		
		// Only the doublecoins gift activates premio_type2, so the other timed gift, firestorm,
		// updates the premio_type4 counter.
		if(premio_type2.activeSelf){
			premio_type2_counter_text.text = hours+":"+min+":"+sec;
			premio_type2_counter_text.Commit();
		}else{
			premio_type4_counter_text.text = hours+":"+min+":"+sec;
			premio_type4_counter_text.Commit();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void close(){

		// A reward is skipped silently when the scene holds no matching control object.
		if(dineropremio > 0){
			moneycontrol coin_control = FindObjectOfType(typeof(moneycontrol)) as moneycontrol;
			if (coin_control) {
				coin_control.sumacoins(dineropremio,true);
			}
		}
		if(goldpremio > 0){

			goldcontrol coin_control = FindObjectOfType(typeof(goldcontrol)) as goldcontrol;
			if (coin_control) {
				coin_control.sumacoins(goldpremio,true);
			}
		}

		// At most one of these flags is set, since Start runs a single case.
		if(m16free){
			DeadHunter.is_ui_window_opened = false;
			// Weapon 2 is the same weapon that Start unlocked for this gift.
			DeadHunter.shop_show_id_weapon = 2;
			UnityEngine.SceneManagement.SceneManager.LoadScene("tienda");
		}

		if(firestormfree){

			UnityEngine.SceneManagement.SceneManager.LoadScene("main");

		}

		// Runs even after a scene load was requested, because LoadScene does not end this method.
		gameObject.SetActive(false);

	}
}
