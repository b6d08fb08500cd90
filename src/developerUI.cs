/*
 * Debug actions that rewrite saved game state and often reload a scene so the change takes effect.
 * Each action edits keys through PlayerPrefs, SaveLoadData or EncryptedPlayerPrefs, or sets static
 * fields on DeadHunter and LoadMission, and many then call SceneManager.LoadScene with main,
 * missions or intro0. When a live object must react first, FindObjectOfType locates it and
 * SendMessage forwards a message before the reload. Two test methods write random values to a long
 * list of keys and read them back, and a third loops over that pair 100 times. The class keeps no
 * state of its own.
 */
using UnityEngine;
using System;

/// <summary>
/// Holds no fields. Its actions work through persistent storage and static fields of other classes,
/// so their effects outlive this component and survive the scene reloads many of them trigger.
/// </summary>
public class developerUI : MonoBehaviour {
	
	void Start () {
		
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// Deleting the key means any later read gets its default value. Main is then loaded fresh with
	/// the key absent.
	/// </summary>
	void MODO_ZOMBIE(){
		PlayerPrefs.DeleteKey ("lasteventoBeZombie");
		UnityEngine.SceneManagement.SceneManager.LoadScene ("main");
	}
	
	void reset_explorer(){
		// The explorer object in the scene, if there is one, gets reset_datos_explorador before
		// the stored keys below are deleted. With no such object this step is skipped and only
		// storage is cleared.
		ExploradorScript myexplorador = (ExploradorScript)FindObjectOfType(typeof(ExploradorScript));
		if(myexplorador)
			myexplorador.SendMessage("reset_datos_explorador");
		
		// Explorer slots 0 to 3 are handled. Each pass deletes the fifteen per-slot keys formed by
		// appending the index, for example boy_coins2 for slot 2, then removes that slot's file
		// through ExploradorLogger.
		for(int i=0;i<4;i++){
			PlayerPrefs.DeleteKey("boy_starttime"+i);
			PlayerPrefs.DeleteKey("boy_returntime"+i);
			PlayerPrefs.DeleteKey("boy_lastlogintime"+i);
			PlayerPrefs.DeleteKey("boy_life"+i);
			PlayerPrefs.DeleteKey("boy_coins"+i);
			PlayerPrefs.DeleteKey("boy_gold"+i);
			PlayerPrefs.DeleteKey("boy_spankys"+i);
			PlayerPrefs.DeleteKey("boy_hollow"+i);
			PlayerPrefs.DeleteKey("boy_radar"+i);
			PlayerPrefs.DeleteKey("boy_dogs"+i);
			PlayerPrefs.DeleteKey("boy_missiles"+i);
			PlayerPrefs.DeleteKey("boy_energy"+i);
			PlayerPrefs.DeleteKey("boy_isdead"+i);
			PlayerPrefs.DeleteKey("boy_recogerpremio"+i);
			PlayerPrefs.DeleteKey("boy_resucita"+i);
			
			ExploradorLogger.delete_file_explorer(i);
		}
		
		
		// The reload comes after every deletion, so main starts with no stored explorer data for
		// any of the four slots.
		UnityEngine.SceneManagement.SceneManager.LoadScene ("main");
		
	}
	
	// The three time shifts move the clock of explorer 1, the one that main shows first.
	void add10minutes_explorer(){
		// The start time moves 600 seconds into the past, which reads as ten minutes having
		// passed. With no stored value the default is the current time from
		// ConvertTime.convert_seconds, so the result is now minus 600. A stored 1000000 becomes
		// 999400.
		int boy_starttime = PlayerPrefs.GetInt("boy_starttime1",(int)ConvertTime.convert_seconds(DateTime.Now));
		boy_starttime-=600;
		PlayerPrefs.SetInt("boy_starttime1",boy_starttime);
		// Last login moves back by the same 600 seconds, so the gap between the two stored times
		// stays the same.
		int boy_lastlogintime = PlayerPrefs.GetInt("boy_lastlogintime1",(int)ConvertTime.convert_seconds(DateTime.Now));
		boy_lastlogintime-=600;
		PlayerPrefs.SetInt("boy_lastlogintime1",boy_lastlogintime);
	
		// hack_Clock goes to the live explorer, if present, after both shifted values are already
		// in PlayerPrefs and before the reload.
		ExploradorScript myexplorador = (ExploradorScript)FindObjectOfType(typeof(ExploradorScript));
		if(myexplorador)
			myexplorador.SendMessage("hack_Clock");
		
		UnityEngine.SceneManagement.SceneManager.LoadScene ("main");
	}
	
	void add60minutes_explorer(){
		// Same steps as the ten-minute shift, but the start time drops by 3600 seconds.
		int boy_starttime = PlayerPrefs.GetInt("boy_starttime1",(int)ConvertTime.convert_seconds(DateTime.Now));
		boy_starttime-=3600;
		PlayerPrefs.SetInt("boy_starttime1",boy_starttime);
		
		int boy_lastlogintime = PlayerPrefs.GetInt("boy_lastlogintime1",(int)ConvertTime.convert_seconds(DateTime.Now));
		// Last login still moves back only 600 seconds, so the start time ends 3000 seconds
		// further behind it than before. Start 10000 and login 12000 become 6400 and 11400.
		boy_lastlogintime-=600;
		PlayerPrefs.SetInt("boy_lastlogintime1",boy_lastlogintime);
		
		ExploradorScript myexplorador = (ExploradorScript)FindObjectOfType(typeof(ExploradorScript));
		if(myexplorador)
			myexplorador.SendMessage("hack_Clock");
		
		UnityEngine.SceneManagement.SceneManager.LoadScene ("main");
	}
	
	void add24horas_explorer(){
		int boy_starttime = PlayerPrefs.GetInt("boy_starttime1",(int)ConvertTime.convert_seconds(DateTime.Now));
		// 86400 seconds is one day. Last login again moves only 600 seconds, so the gap between
		// the two times widens by 85800.
		boy_starttime-=86400;
		PlayerPrefs.SetInt("boy_starttime1",boy_starttime);
		
		int boy_lastlogintime = PlayerPrefs.GetInt("boy_lastlogintime1",(int)ConvertTime.convert_seconds(DateTime.Now));
		boy_lastlogintime-=600;
		PlayerPrefs.SetInt("boy_lastlogintime1",boy_lastlogintime);
		
		
		ExploradorScript myexplorador = (ExploradorScript)FindObjectOfType(typeof(ExploradorScript));
		if(myexplorador)
			myexplorador.SendMessage("hack_Clock");
		
		UnityEngine.SceneManagement.SceneManager.LoadScene ("main");
		
	}
	
	void push_doublecoins(){
		// The gift is kept only in DeadHunter's static fields and this method writes nothing to
		// storage. It survives the scene load below but not an app restart.
		DeadHunter.PUSH_GIFT = "doublecoins";
		DeadHunter.PUSH_active = true;
		DeadHunter.push_message_description = "doble Coins";
		UnityEngine.SceneManagement.SceneManager.LoadScene ("main");
	}
	void push_5000coins(){
		// Same pattern, with the gift code 5000coins and its own description text.
		DeadHunter.PUSH_GIFT = "5000coins";
		DeadHunter.PUSH_active = true;
		DeadHunter.push_message_description = "5000 coins";
		UnityEngine.SceneManagement.SceneManager.LoadScene ("main");
	}
	void push_10gold(){
		// Same pattern, with the gift code 10gold.
		DeadHunter.PUSH_GIFT = "10gold";
		DeadHunter.PUSH_active = true;
		DeadHunter.push_message_description = "10 golds";
		UnityEngine.SceneManagement.SceneManager.LoadScene ("main");
	}
	
	void reset_values(){
	   	// Clears every PlayerPrefs key first. It then asks SaveLoadData, Metricas and Backup to
	   	// clear their own data, and loads intro0 instead of main.
	   	PlayerPrefs.DeleteAll();
		SaveLoadData.resetall();
		Metricas.estadisticas_resetall();
		Backup.backup_deletefile();
		UnityEngine.SceneManagement.SceneManager.LoadScene ("intro0");
	}
	
	void activarModeExtreme(){
		// Toggles on DeadHunter.MODE_EXTREME. Both branches set tutorial_status to 99 and delete
		// its saved key. Turning the mode on saves mode_extreme as 1 and then overwrites it with
		// 2, so the stored value ends at 2 with both flags true. Turning it off clears both flags
		// and deletes the key. No scene is reloaded here.
		if(!DeadHunter.MODE_EXTREME){
			
			DeadHunter.tutorial_status = 99;
			SaveLoadData.deleteKey("tutorial_status", false);
			DeadHunter.MODE_EXTREME = true;
			SaveLoadData.saveInt("mode_extreme", 1, true);
			
			DeadHunter.MODE_EXTREMEv2 = true;
			SaveLoadData.saveInt("mode_extreme", 2, true);
		}else{
			
			DeadHunter.tutorial_status = 99;
			SaveLoadData.deleteKey("tutorial_status", false);
			DeadHunter.MODE_EXTREME = false;
			SaveLoadData.deleteKey("mode_extreme", false);
			DeadHunter.MODE_EXTREMEv2 = false;
			SaveLoadData.deleteKey("mode_extreme", false);
		}
	}
	
	void RESET_OFFERS(){
		// OffersManager clears the offers, and three raw PlayerPrefs keys, including timeplayed,
		// are deleted before main reloads.
		OffersManager.ResetOffers();
		PlayerPrefs.DeleteKey("starterlastoffer");
		PlayerPrefs.DeleteKey("timeplayed");
		PlayerPrefs.DeleteKey("startermiddleoffer");
		UnityEngine.SceneManagement.SceneManager.LoadScene ("main");
	}
	
	void RESET_WEAPONS_OFFERS(){
		// Only delegates and does not reload, so the weapon values change in storage while the
		// current scene keeps running.
		resetWeaponsOffers();
	}
	
	void resetWeaponsOffers(){
        // Runs once per offer index that OffersManager reports, and writes nothing when NumOffers
        // is 0. Each offer's weapon is marked locked with 0 and its four upgrade stats are zeroed.
        // WeaponID 7 writes weapon_7_unlocked, then status_weapon_7_power, _stability, _capacity
        // and _zoom.
        for (int i = 0; i < OffersManager.NumOffers; i++)
        {
            IOffer offer = OffersManager.GetOffer(i);
 
            SaveLoadData.saveInt("weapon_" + offer.WeaponID + "_unlocked", 0, false);
            string refName_pow = "status_weapon_" + offer.WeaponID + "_power";
            string refName_stab = "status_weapon_" + offer.WeaponID + "_stability";
            string refName_cap = "status_weapon_" + offer.WeaponID + "_capacity";
            string refName_zoom = "status_weapon_" + offer.WeaponID + "_zoom";
            
			SaveLoadData.saveInt(refName_pow, 0, true);
            SaveLoadData.saveInt(refName_stab, 0, true);
            SaveLoadData.saveInt(refName_cap, 0, true);
            SaveLoadData.saveInt(refName_zoom, 0, true);
        }
    }
	
	void ver_logger(){
		// Shows the logger, then opens an alert through EtceteraAndroid.showAlert titled CONTENIDO
		// LOGGER. The alert holds the text from ScreenCapture.loggertxt() and has a single OK
		// button.
		ScreenCapture.show_logger();
		EtceteraAndroid.showAlert("CONTENIDO LOGGER",ScreenCapture.loggertxt(),"OK");
	}
	
	void subir_logger(){
		// Hands a fixed identifier string to ScreenCapture.activaEnvioLogger. Nothing else happens
		// and no scene loads.
		ScreenCapture.activaEnvioLogger("com.peltara.zhunter.test");
	}
	
	void activa_editorplus(){
		// Stores the string Z under editorpurchased, then reloads main.
		PlayerPrefs.SetString("editorpurchased","Z");
		UnityEngine.SceneManagement.SceneManager.LoadScene ("main");
	}
	
	void reset_editorplus(){
		// Toggles on whether nIAP exists. If it does, the key is deleted and main loads. If not,
		// it is set to 1 and intro0 loads. Because HasKey is checked rather than the value, any
		// stored value, even 0, counts as present.
		if(PlayerPrefs.HasKey("nIAP")){
			PlayerPrefs.DeleteKey("nIAP");
			UnityEngine.SceneManagement.SceneManager.LoadScene ("main");
		}else{
			PlayerPrefs.SetInt("nIAP",1);
			UnityEngine.SceneManagement.SceneManager.LoadScene("intro0");
		}
	}
	
	void exportexcel(){
		// Delegates the export to SaveMissions with no scene change.
		SaveMissions.export_estadisticas ();
	}
	
	void cache_ads(){
	}
	
	void show_ads(){
	}
	
	void sumadinero(){
		// Works only while a moneycontrol object is in the scene. Without one the 1000 coins are
		// not added anywhere, unlike add_coins, which falls back to storage.
		moneycontrol mymoney = (moneycontrol)FindObjectOfType(typeof(moneycontrol));
		if(mymoney) mymoney.sumacoins(1000, true);
	}
	
	void dinero_reset(){
		// Adds 50000 to the stored money rather than resetting it. 1200 becomes 51200, and with no
		// stored value the default 0 gives 50000.
		int mymoney = SaveLoadData.loadInt("money",0);
		mymoney+=50000;
       	SaveLoadData.saveInt("money",mymoney,true);
		UnityEngine.SceneManagement.SceneManager.LoadScene ("main");
	}
	
	void gold_plus(){
		// Adds 500 to the stored gold, starting from 0 when the key is absent, then reloads main.
		int mymoney = SaveLoadData.loadInt("gold",0);
		mymoney+=500;
       	SaveLoadData.saveInt("gold",mymoney,true);
		UnityEngine.SceneManagement.SceneManager.LoadScene ("main");
	}

	void gold_plus_10(){
		// Same as above, but adds 10 gold.
		int mymoney = SaveLoadData.loadInt("gold",0);
		mymoney+=10;
		SaveLoadData.saveInt("gold",mymoney,true);
		UnityEngine.SceneManagement.SceneManager.LoadScene ("main");
	}
	
	void fulllife(){
		// Fills hearts up to maxHearts through update_hearts. A HeartsControl must be in the
		// scene, because the result of FindObjectOfType is used without a check.
		HeartsControl myhearts = (HeartsControl)FindObjectOfType(typeof(HeartsControl));
		myhearts.update_hearts(myhearts.maxHearts);
	}	
	
	void usuariopagofalse(){
		// Writes usuarioPago as 0 and zeroes DeadHunter.partidas_multiplo_daily_weapons, without
		// reloading.
		SaveLoadData.saveInt("usuarioPago", 0, false);
		DeadHunter.partidas_multiplo_daily_weapons=0;
	}
	
	void effects_off(){
		// Flips show_SpecialEffectsFX and reloads main, so calling it twice restores the first
		// setting. This method saves nothing; it only changes the static flag.
		if(DeadHunter.show_SpecialEffectsFX){
			DeadHunter.show_SpecialEffectsFX = false; //como recurso para liberar capacidad gráfica en móviles con poca potencia
		}else{
			DeadHunter.show_SpecialEffectsFX = true;
		}
		UnityEngine.SceneManagement.SceneManager.LoadScene ("main");
	}
	
	void shadow_off(){
		// Flips show_shadows in the same way. noshadows below performs the same toggle.
		if(DeadHunter.show_shadows){
			DeadHunter.show_shadows = false; //como recurso para liberar capacidad gráfica en móviles con poca potencia
		}else{
			DeadHunter.show_shadows = true;
		}
		UnityEngine.SceneManagement.SceneManager.LoadScene ("main");
	}
	
	void unlock_all(){
		
		// These preparation calls set up LoadMission's static state (path, available regions,
		// region names and existing missions for 1) before the loop drives unlock_next_mission
		// through LoadMission's static fields.
		SaveMissions.checkpath();
		LoadMission.check_available_regions();
		LoadMission.load_regions_names();
		LoadMission.busca_misiones_existentes(1);
		LoadMission.last_mission_1_unblocked=0;
		// Runs for each region from 1 to numero_regiones inclusive, and the body never runs when
		// that is 0. Each pass marks the region unlocked and calls unlock_next_mission once with
		// only unblock_next_map changed. It then calls it once for each type 1 to 4, with
		// mission_type and unblock_next_type both set to that type, and sets the zombie, special
		// and daily day counters to 1. The first call of each pass sees the types left from
		// before, which after the first region is 4.
		for(int i=1;i<=DeadHunter.numero_regiones;i++){
			SaveLoadData.saveInt("region_unlocked_"+i,1, false);
			
			LoadMission.unblock_next_map = i;
			LoadMission.unlock_next_mission();
			
			LoadMission.mission_type = 1;
			LoadMission.unblock_next_type = 1;
			LoadMission.unlock_next_mission();
			
			LoadMission.mission_type = 2;
			LoadMission.unblock_next_type = 2;
			LoadMission.unlock_next_mission();
			
			LoadMission.mission_type = 3;
			LoadMission.unblock_next_type = 3;
			LoadMission.unlock_next_mission();
			
			LoadMission.mission_type = 4;
			LoadMission.unblock_next_type = 4;
			LoadMission.unlock_next_mission();
			
			SaveLoadData.saveInt("last_zombie_day_unblocked_"+i,1, false);
			SaveLoadData.saveInt("last_special_day_unblocked_"+i,1, false);
			SaveLoadData.saveInt("last_daily_day_unblocked_"+i,1, false);
		}
		// After the loop, diary days are set to 10 for region 1 alone. The new-type and new-region
		// markers go to 0, and the tutorial is marked 99 with its saved key deleted. Missions
		// loads rather than main.
		SaveLoadData.saveInt("last_diary_day_unblocked_1",10, false);
		SaveLoadData.saveInt("new_type_unblocked",0, false);
		SaveLoadData.saveInt("new_region_unblocked",0, true);
		DeadHunter.tutorial_status = 99;
		SaveLoadData.deleteKey("tutorial_status", false);
		UnityEngine.SceneManagement.SceneManager.LoadScene ("missions");
	}
	
	void add_coins(int cantidad){
		// Goes through the live moneycontrol when one exists. Otherwise it updates stored money
		// directly: 300 stored plus 200 gives 500. The amount is added as given, so a negative
		// value subtracts.
		moneycontrol mymoney = (moneycontrol)FindObjectOfType(typeof(moneycontrol));
		if(mymoney){
			mymoney.sumacoins(cantidad, true);
		}else{
			int coins_ini = SaveLoadData.loadInt("money",0);
			coins_ini+=cantidad;
			SaveLoadData.saveInt("money",coins_ini,true);
		}
	}
	
	void del_checkpackextreme(){
		// Deletes only pack03_bug_recover, then reloads main.
		PlayerPrefs.DeleteKey("pack03_bug_recover");
		UnityEngine.SceneManagement.SceneManager.LoadScene ("main");
	}
	
	void dogsplus(){		
		// Adds 5 to dogs_received, starting from 0 when absent, then reloads main.
		int dogs = SaveLoadData.loadInt("dogs_received",0); 
		SaveLoadData.saveInt("dogs_received",dogs+5,false);
		UnityEngine.SceneManagement.SceneManager.LoadScene ("main");
	}
	void radarcellsplus(){		
		// Same increment of 5, applied to radarcells.
		int radarcells = SaveLoadData.loadInt("radarcells",0); 
		SaveLoadData.saveInt("radarcells",radarcells+5,false);
		UnityEngine.SceneManagement.SceneManager.LoadScene ("main");
	}
	
	void reset_coins(){
		// Sets both money and gold to 0, then reloads main.
		SaveLoadData.saveInt("money",0,false);
    	SaveLoadData.saveInt("gold",0,true);
		UnityEngine.SceneManagement.SceneManager.LoadScene ("main");
	}
	
	void dog_eachseconds(){		
		// Sets the static interval to 60. This method saves nothing, so the value lasts only while
		// the app runs.
		DeadHunter.OneDogEverySeconds = 60; 
		UnityEngine.SceneManagement.SceneManager.LoadScene ("main");	
	}
	
	void notes_unlock(){
		// The loop index 0 to 11 is shifted by one, so the keys run from note_1_win to
		// note_12_win. show_note_unlocked is then set to 12 to match before missions loads.
		for(int i=0;i<12;i++){
			PlayerPrefs.SetInt("note_"+(i+1)+"_win",1);
		}
		DeadHunter.show_note_unlocked = 12;
		UnityEngine.SceneManagement.SceneManager.LoadScene ("missions");
	}
	
	void noshadows(){
		// Same show_shadows toggle as shadow_off, followed by a reload of main.
		if(DeadHunter.show_shadows){
			DeadHunter.show_shadows = false;
		}else{
			DeadHunter.show_shadows = true;
		}
		UnityEngine.SceneManagement.SceneManager.LoadScene ("main");
	}
	
	void noglow(){
		// Only turns glow off; calling it again leaves it false.
		DeadHunter.show_GLOW_EFFECTS = false;
		UnityEngine.SceneManagement.SceneManager.LoadScene ("main");
	}
	
	void set60fps() {
		// Sets the static frame cap to 60 without writing it to storage, then reloads main.
		DeadHunter.maxFramesPerSecond = 60;
		UnityEngine.SceneManagement.SceneManager.LoadScene ("main");
	}

	/// <summary>
	/// Runs the save test and then the load test 100 times, logging the attempt number each pass so
	/// the log shows which attempt any failure happened in.
	/// </summary>
	void TEST_ENCRYPTACION_LOOP() {

		for (int i=0 ; i<100 ; i++ ) {
			Debug.Log ("intento:" + i);
			TEST_SAVE_ENCRYPTACION ();
			TEST_LOAD_ENCRYPTACION ();
		}
	}

	/// <summary>
	/// Writes random values to a fixed set of keys. Integer Random.Range excludes its upper bound,
	/// so Range(1,2) always gives 1, and Range(1,1) returns 1. Float Random.Range includes both
	/// ends.
	/// </summary>
	void TEST_SAVE_ENCRYPTACION() {
				// Regions run from 0 to numero_regiones inclusive. last_type_mission_selected plus
				// the index is written twice per pass, so only the second random value remains.
				for(int i=0;i<=DeadHunter.numero_regiones;i++){
					SaveLoadData.saveInt("last_diary_day_unblocked_"+i, UnityEngine.Random.Range(1,10), false);
					SaveLoadData.saveInt("last_type_mission_selected"+i, UnityEngine.Random.Range(1,4), false);
					SaveLoadData.saveInt("last_zombie_day_unblocked_"+i, UnityEngine.Random.Range(1,4), false);
					SaveLoadData.saveInt("last_special_day_unblocked_"+i, UnityEngine.Random.Range(1,40), false);
					SaveLoadData.saveInt("last_type_mission_selected"+i, UnityEngine.Random.Range(1,4), false);
					SaveLoadData.saveInt("last_daily_day_unblocked_"+i, UnityEngine.Random.Range(1,4), false);
					SaveLoadData.saveInt("couldplay_daily_"+i, UnityEngine.Random.Range(1,2), false);
					SaveLoadData.saveInt("last_daily_"+i, UnityEngine.Random.Range(1,10), false);
					SaveLoadData.saveInt("region_unlocked_"+i, UnityEngine.Random.Range(1,4), false);
					SaveLoadData.saveInt("last_partidasjugadas_"+i, UnityEngine.Random.Range(1,40), false);
					SaveLoadData.saveInt("partidasjugadas_"+i, UnityEngine.Random.Range(1,100), false);
				}

				// Covers weapon ids 0 to 19. Each weapon gets its unlocked flag, four stats, and
				// four timestamp and four future-status keys.
				for(int i=0;i<20;i++){
					SaveLoadData.saveInt("weapon_"+i+"_unlocked", UnityEngine.Random.Range(1,2), false);
					SaveLoadData.saveInt("status_weapon_"+i+"_power", UnityEngine.Random.Range(1,5), false);
					SaveLoadData.saveInt("status_weapon_"+i+"_stability", UnityEngine.Random.Range(1,5), false);
					SaveLoadData.saveInt("status_weapon_"+i+"_zoom", UnityEngine.Random.Range(1,5), false);
					SaveLoadData.saveInt("status_weapon_"+i+"_capacity", UnityEngine.Random.Range(1,5), false);
					SaveLoadData.saveInt("future_weapon_"+i+"_capacity_timestamp", UnityEngine.Random.Range(1,100000), false);
					SaveLoadData.saveInt("future_weapon_"+i+"_zoom_timestamp", UnityEngine.Random.Range(1,100000), false);
					SaveLoadData.saveInt("future_weapon_"+i+"_stability_timestamp", UnityEngine.Random.Range(1,100000), false);
					SaveLoadData.saveInt("future_weapon_"+i+"_power_timestamp", UnityEngine.Random.Range(1,100000), false);
					SaveLoadData.saveInt("future_weapon_"+i+"_capacity_futurestatus", UnityEngine.Random.Range(1,5), false);
					SaveLoadData.saveInt("future_weapon_"+i+"_zoom_futurestatus", UnityEngine.Random.Range(1,5), false);
					SaveLoadData.saveInt("future_weapon_"+i+"_stability_futurestatus", UnityEngine.Random.Range(1,5), false);
					SaveLoadData.saveInt("future_weapon_"+i+"_power_futurestatus", UnityEngine.Random.Range(1,5), false);
				}
				SaveLoadData.saveInt("lastday_reward", UnityEngine.Random.Range(1,50), false);
				SaveLoadData.saveInt("last_mission_number_unblocked", UnityEngine.Random.Range(1,20), false);
				SaveLoadData.saveInt("last_type_mission_selected", UnityEngine.Random.Range(1,5), false);
				SaveLoadData.saveInt("last_type_mission_unblocked", UnityEngine.Random.Range(1,4), false);
				SaveLoadData.saveInt("last_map_unblocked", UnityEngine.Random.Range(1,5), false);
				SaveLoadData.saveInt("new_type_unblocked", UnityEngine.Random.Range(1,5), false);
				SaveLoadData.saveInt("new_region_unblocked", UnityEngine.Random.Range(1,5), false);
				SaveLoadData.saveInt("mode_extreme", UnityEngine.Random.Range(1,5), false);
				SaveLoadData.saveInt("missiles", UnityEngine.Random.Range(1,500), false);

				SaveLoadData.saveInt("zombies_killed", UnityEngine.Random.Range(1,5000000), false);
				SaveLoadData.saveInt("radarcells", UnityEngine.Random.Range(1,5000000), false);
				SaveLoadData.saveInt("bullets_hollow", UnityEngine.Random.Range(1,5000000), false);
				SaveLoadData.saveInt("spankys", UnityEngine.Random.Range(1,5000000), false);
				SaveLoadData.saveInt("dogs_received", UnityEngine.Random.Range(1,5000000), false);
				SaveLoadData.saveInt("fbinitialgold", UnityEngine.Random.Range(1,5000000), false);
				SaveLoadData.saveInt("maxfbfriends", UnityEngine.Random.Range(1,5000000), false);
				SaveLoadData.saveInt("gold", UnityEngine.Random.Range(1,5000000), false);
				SaveLoadData.saveInt("heart_every_minutes", UnityEngine.Random.Range(1,5000), false);

				SaveLoadData.saveInt("multiplier_coins", UnityEngine.Random.Range(1,50), false);				
				SaveLoadData.saveInt("multiplier_secretbox", UnityEngine.Random.Range(1,4), false);
				SaveLoadData.saveInt("usuarioPago", UnityEngine.Random.Range(1,2), false);
				SaveLoadData.saveInt("id_arma_primaria", UnityEngine.Random.Range(1,17), false);
				SaveLoadData.saveInt("id_arma_selected", UnityEngine.Random.Range(1,17), false);
				SaveLoadData.saveInt("id_arma_secundaria", UnityEngine.Random.Range(1,17), false);
				SaveLoadData.saveInt("money", UnityEngine.Random.Range(1,170000000), false);
				SaveLoadData.saveInt("transactions", UnityEngine.Random.Range(1,17000), false);
				SaveLoadData.saveInt("usuarioPago", UnityEngine.Random.Range(1,2), false);
				SaveLoadData.saveInt("tutorial_status", UnityEngine.Random.Range(1,99), false);
				SaveLoadData.saveInt("show_improve_tutorial", UnityEngine.Random.Range(1,17), false);
				SaveLoadData.saveInt("isCopyScenes", UnityEngine.Random.Range(1,1), false);
	    		SaveLoadData.saveInt("last_map_selected", UnityEngine.Random.Range(1,5), false);
				SaveLoadData.saveInt("partidasjugadas", UnityEngine.Random.Range(1,174), false);
				// These keys go straight to EncryptedPlayerPrefs instead of SaveLoadData. The load
				// test reads each one back through the same path.
				EncryptedPlayerPrefs.SetInt("last_dog_date", UnityEngine.Random.Range(1,17));
				// Ranges like -17 to 17 put negative integers through the storage path as well.
				EncryptedPlayerPrefs.SetInt("actual_hearts", UnityEngine.Random.Range(-17,17));

				EncryptedPlayerPrefs.SetInt("install_date", UnityEngine.Random.Range(1,12323237));

				SaveLoadData.saveInt("last_scrollzoom", UnityEngine.Random.Range(-17,17), false);
				SaveLoadData.saveInt("dinerogastado", UnityEngine.Random.Range(-17,17), false);
				SaveLoadData.saveInt("move_sensibilidad", UnityEngine.Random.Range(-17,17), false);
				SaveLoadData.saveFloat("rank", UnityEngine.Random.Range(1.0f,10.123233f), false);

				EncryptedPlayerPrefs.SetFloat("cam_aditional", UnityEngine.Random.Range(1.0f,10.123233f));
				SaveLoadData.saveInt("btn_fire_x", UnityEngine.Random.Range(-17,17), false);
				SaveLoadData.saveInt("btn_fire_y", UnityEngine.Random.Range(-17,17), false);
				SaveLoadData.saveInt("btn_swap_x", UnityEngine.Random.Range(-17,17), false);
				SaveLoadData.saveInt("btn_swap_y", UnityEngine.Random.Range(-17,17), false);
				SaveLoadData.saveInt("btn_zoom_x", UnityEngine.Random.Range(-17,17), false);
				SaveLoadData.saveInt("btn_zoom_y", UnityEngine.Random.Range(-17,17), false);
				SaveLoadData.saveInt("btn_extras_x", UnityEngine.Random.Range(-17,17), false);
				SaveLoadData.saveInt("btn_extras_y", UnityEngine.Random.Range(-17,17), false);
				SaveLoadData.saveInt("ui_panelbalas_x", UnityEngine.Random.Range(-17,17), false);
				SaveLoadData.saveInt("ui_panelbalas_y", UnityEngine.Random.Range(-17,17), false);
				SaveLoadData.saveInt("btn_right_x", UnityEngine.Random.Range(-17,17), false);
				SaveLoadData.saveInt("btn_right_y", UnityEngine.Random.Range(-17,17), false);
				SaveLoadData.saveInt("btn_left_x", UnityEngine.Random.Range(-17,17), false);
				SaveLoadData.saveInt("btn_left_y", UnityEngine.Random.Range(-17,17), false);
				SaveLoadData.saveInt("btn_slider_x", UnityEngine.Random.Range(-17,17), false);
				SaveLoadData.saveInt("btn_slider_y", UnityEngine.Random.Range(-17,17), false);
				SaveLoadData.saveInt("btn_pause_x", UnityEngine.Random.Range(-17,17), false);
				SaveLoadData.saveInt("btn_pause_y", UnityEngine.Random.Range(-17,17), false);
      			// email is stored as text made from the random integer, so -5 becomes the string
      			// -5.
      			SaveLoadData.saveString("email", UnityEngine.Random.Range(-17,17).ToString(), false);

	
	}
	
	/// <summary>
	/// Reads back the keys written by the save test in the same order, with defaults of 0 or 0f.
	/// Every returned value is discarded, so this exercises the read path without comparing
	/// anything.
	/// </summary>
	void TEST_LOAD_ENCRYPTACION() {
					for(int i=0;i<=DeadHunter.numero_regiones;i++){
						SaveLoadData.loadInt("last_diary_day_unblocked_"+i, 0);
						SaveLoadData.loadInt("last_type_mission_selected"+i, 0);
						SaveLoadData.loadInt("last_zombie_day_unblocked_"+i, 0);
						SaveLoadData.loadInt("last_special_day_unblocked_"+i, 0);
						SaveLoadData.loadInt("last_type_mission_selected"+i, 0);
						SaveLoadData.loadInt("last_daily_day_unblocked_"+i, 0);
						SaveLoadData.loadInt("couldplay_daily_"+i, 0);
						SaveLoadData.loadInt("last_daily_"+i, 0);
						SaveLoadData.loadInt("region_unlocked_"+i, 0);
						SaveLoadData.loadInt("last_partidasjugadas_"+i, 0);
						SaveLoadData.loadInt("partidasjugadas_"+i, 0);
					}

					for(int i=0;i<20;i++){
						SaveLoadData.loadInt("weapon_"+i+"_unlocked", 0);
						SaveLoadData.loadInt("status_weapon_"+i+"_power", 0);
						SaveLoadData.loadInt("status_weapon_"+i+"_stability", 0);
						SaveLoadData.loadInt("status_weapon_"+i+"_zoom", 0);
						SaveLoadData.loadInt("status_weapon_"+i+"_capacity", 0);
						SaveLoadData.loadInt("future_weapon_"+i+"_capacity_timestamp", 0);
						SaveLoadData.loadInt("future_weapon_"+i+"_zoom_timestamp", 0);
						SaveLoadData.loadInt("future_weapon_"+i+"_stability_timestamp", 0);
						SaveLoadData.loadInt("future_weapon_"+i+"_power_timestamp", 0);
						SaveLoadData.loadInt("future_weapon_"+i+"_capacity_futurestatus", 0);
						SaveLoadData.loadInt("future_weapon_"+i+"_zoom_futurestatus", 0);
						SaveLoadData.loadInt("future_weapon_"+i+"_stability_futurestatus", 0);
						SaveLoadData.loadInt("future_weapon_"+i+"_power_futurestatus", 0);
					}
					SaveLoadData.loadInt("lastday_reward", 0);
					SaveLoadData.loadInt("last_mission_number_unblocked",0);
					SaveLoadData.loadInt("last_type_mission_selected",0);
					SaveLoadData.loadInt("last_type_mission_unblocked", 0);
					SaveLoadData.loadInt("last_map_unblocked",0);
					SaveLoadData.loadInt("new_type_unblocked",0);
					SaveLoadData.loadInt("new_region_unblocked",0);
					SaveLoadData.loadInt("mode_extreme",0);
					SaveLoadData.loadInt("missiles",0);		

					SaveLoadData.loadInt("zombies_killed", 0);
					SaveLoadData.loadInt("radarcells", 0);
					SaveLoadData.loadInt("bullets_hollow", 0);
					SaveLoadData.loadInt("spankys", 0);
					SaveLoadData.loadInt("dogs_received", 0);
					SaveLoadData.loadInt("fbinitialgold", 0);
					SaveLoadData.loadInt("maxfbfriends", 0);
					SaveLoadData.loadInt("gold", 0);
					SaveLoadData.loadInt("heart_every_minutes", 0);

					SaveLoadData.loadInt("multiplier_coins",0);				
					SaveLoadData.loadInt("multiplier_secretbox", 0);
					SaveLoadData.loadInt("usuarioPago", 0);
					SaveLoadData.loadInt("id_arma_primaria",0);
					SaveLoadData.loadInt("id_arma_selected",0);
					SaveLoadData.loadInt("id_arma_secundaria",0);
					SaveLoadData.loadInt("money",0);
					SaveLoadData.loadInt("transactions", 0);
					SaveLoadData.loadInt("usuarioPago",0);
					SaveLoadData.loadInt("tutorial_status",0);
					SaveLoadData.loadInt("show_improve_tutorial",0);
					SaveLoadData.loadInt("isCopyScenes",0);
					SaveLoadData.loadInt("last_map_selected",0);
					SaveLoadData.loadInt("partidasjugadas", 0);
					EncryptedPlayerPrefs.GetInt("last_dog_date", 0);
					EncryptedPlayerPrefs.GetInt("actual_hearts",0);

					EncryptedPlayerPrefs.GetInt("install_date",0);

					SaveLoadData.loadInt("last_scrollzoom",0);
					SaveLoadData.loadInt("dinerogastado", 0);
					SaveLoadData.loadInt("move_sensibilidad", 0);
					SaveLoadData.loadFloat("rank",0f);
					EncryptedPlayerPrefs.GetFloat("cam_aditional", 0f);
					SaveLoadData.loadInt("btn_fire_x", 0);
					SaveLoadData.loadInt("btn_fire_y", 0);
					SaveLoadData.loadInt("btn_swap_x", 0);
					SaveLoadData.loadInt("btn_swap_y", 0);
					SaveLoadData.loadInt("btn_zoom_x", 0);
					SaveLoadData.loadInt("btn_zoom_y", 0);	
					SaveLoadData.loadInt("btn_extras_x", 0);
					SaveLoadData.loadInt("btn_extras_y", 0);
					SaveLoadData.loadInt("ui_panelbalas_x", 0);
					SaveLoadData.loadInt("ui_panelbalas_y", 0);
					SaveLoadData.loadInt("btn_right_x", 0);
					SaveLoadData.loadInt("btn_right_y", 0);
					SaveLoadData.loadInt("btn_left_x", 0);
					SaveLoadData.loadInt("btn_left_y", 0);
					SaveLoadData.loadInt("btn_slider_x", 0);
					SaveLoadData.loadInt("btn_slider_y", 0);
					SaveLoadData.loadInt("btn_pause_x", 0);
					SaveLoadData.loadInt("btn_pause_y", 0);
					SaveLoadData.loadString("email", string.Empty);
						
	
	}
}
