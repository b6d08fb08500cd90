/*
 * Options menu controller: it shows and changes the player's settings (axis inversion, movement
 * sensitivity, extra camera size and language) and also holds developer actions that edit saved
 * progress, currency and global flags. Settings live in static fields on DeadHunter and in keys
 * stored through SaveLoadData or PlayerPrefs. Many actions change one stored value and then reload
 * a scene, so the next scene starts from the new value. Sensitivity and language each keep their
 * working value in a field here (sensi, indicelanguage); each change redraws the related widgets
 * and, for sensitivity, saves at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class options : MonoBehaviour {

	public tk2dTextMesh		invertirtext;
	/// <summary>
	/// Its child renderers form the sensitivity bar, read in child order; child n is lit when the
	/// sensitivity level is at least n.
	/// </summary>
	public Transform		sensibilidad_container;
	/// <summary>
	/// Current sensitivity value; update_sensibilidad saves this field rather than its parameter,
	/// so it must be assigned before that call.
	/// </summary>
	float					sensi;
	public GameObject		uiconfigurator;
	/// <summary>
	/// Handle to the on-screen keyboard opened by open_hack.
	/// </summary>
	private TouchScreenKeyboard touch_keyboard_input;
	public tk2dTextMesh		hack_text;
	public tk2dTextMesh		aditional_cam_text;
	public tk2dTextMesh		btn_language_text;
	public GameObject		options_container;
	/// <summary>
	/// Language codes cycled by the language buttons; the position in this list is what
	/// indicelanguage stores.
	/// </summary>
	List<string>			languages_ids=new List<string>{"en","es","fr","it","de","ru"};
	/// <summary>
	/// Index into languages_ids for the language shown on the button; stays 0 ("en") when the
	/// active language is not in the list.
	/// </summary>
	int 					indicelanguage;
	/// <summary>
	/// Hidden at Start and shown once the player steps to another language, so the apply button
	/// only appears after a selection change.
	/// </summary>
	public GameObject		btn_apply_language;
	public tk2dTextMesh		btn_apply_text;
	public GameObject		btn_googleplay;
	public GameObject		btn_restorepurchases_ios;
	public GameObject		btn_facebooklogout;

	void Start () {
		// The panel is shown on start; the apply button stays hidden until select_language_plus or
		// select_language_minus runs.
		options_container.SetActive(true);
		btn_apply_language.SetActive(false);
		// Checks membership first because IndexOf would return -1 for an unknown code and break
		// the list lookups in update_language.
		if(languages_ids.Contains(LoadLanguage.language)){
			indicelanguage=languages_ids.IndexOf(LoadLanguage.language);
		}
		update_language();
		// Each button reference is null-checked, so a scene may leave any of these buttons
		// unassigned.
		if(btn_restorepurchases_ios){btn_restorepurchases_ios.SetActive(false);}
		// The Google Play button is visible only while the player is signed in to Play Games.
		if(PlayGameServices.isSignedIn()){
			if(btn_googleplay){btn_googleplay.SetActive(true);}
		}else{
			if(btn_googleplay){btn_googleplay.SetActive(false);}
		}

		//crea developer.
		if(DeadHunter.MODE_DEVELOPER){
			Debug.Log("CREA DEVELOPER MENU");
			GameObject _uis=Instantiate(Resources.Load("Prefabs/ui_developerUI")) as GameObject;
		}
	}

	/// <summary>
	/// Refreshes the axis label each time the panel is enabled, since DeadHunter.ejes can change
	/// while the panel is hidden.
	/// </summary>
	void OnEnable(){
		checkejes();
	}

	/// <summary>
	/// Reloads saved sensitivity (falling back to the game default), redraws the bar, and opens the
	/// UI configurator when another screen has requested it.
	/// </summary>
	void update_ui(){
		Debug.Log("update_ui_options");

		checkejes();
		
		sensi=SaveLoadData.loadFloat("move_sensibilidad",DeadHunter.move_sensibilidad_default);
		update_sensibilidad(sensi);

		// The request flag is cleared before opening, so one request opens the configurator once.
		if(DeadHunter.open_ui_options){
			DeadHunter.open_ui_options=false;
			show_uiconfigurator();
		}
	}

	
	void Update () {
	}

	/// <summary>
	/// Full wipe: PlayerPrefs, SaveLoadData values, metrics and the backup file are removed, then
	/// the intro scene loads so the game starts as on a first run.
	/// </summary>
	void reset_values(){
		PlayerPrefs.DeleteAll(); 
		SaveLoadData.resetall(); 
		Metricas.estadisticas_resetall();
		Backup.backup_deletefile();
		UnityEngine.SceneManagement.SceneManager.LoadScene("intro0");
	}


	/// <summary>
	/// Toggles extreme mode. Both branches set tutorial_status to 99 and delete its stored key.
	/// Turning it on stores "mode_extreme" as 1 and then as 2; turning it off deletes the key.
	/// </summary>
	void activarModeExtreme(){
		if(!DeadHunter.MODE_EXTREME){
			DeadHunter.tutorial_status=99;
			SaveLoadData.deleteKey("tutorial_status");
			DeadHunter.MODE_EXTREME=true;
			SaveLoadData.saveInt("mode_extreme",1,true);
			DeadHunter.MODE_EXTREMEv2=true;
			SaveLoadData.saveInt("mode_extreme",2,true);
		}else{
			//DESACTIVA MODE EXTREME
			DeadHunter.tutorial_status=99;
			SaveLoadData.deleteKey("tutorial_status");
			DeadHunter.MODE_EXTREME=false;
			SaveLoadData.deleteKey("mode_extreme");
			DeadHunter.MODE_EXTREMEv2=false;
			SaveLoadData.deleteKey("mode_extreme");
		}
	}

	/// <summary>
	/// Clears offer state and three offer timing keys, then reloads main so offers are built again.
	/// </summary>
	void RESET_OFFERS(){
		OffersManager.ResetOffers();
		PlayerPrefs.DeleteKey("starterlastoffer");
		PlayerPrefs.DeleteKey("timeplayed");
		PlayerPrefs.DeleteKey("startermiddleoffer");
		UnityEngine.SceneManagement.SceneManager.LoadScene("main");
	}

	void RESET_WEAPONS_OFFERS(){
		resetWeaponsOffers();
	}

	/// <summary>
	/// For each offer, re-locks its weapon and zeroes its four upgrade stats; with WeaponID 3 the
	/// keys are "weapon_3_unlocked", "status_weapon_3_power" and so on.
	/// </summary>
	void resetWeaponsOffers(){
		for(int i=0; i<OffersManager.NumOffers; i++){
			IOffer offer = OffersManager.GetOffer(i);
			SaveLoadData.saveInt("weapon_" + offer.WeaponID + "_unlocked",  0);
			string keyPower = "status_weapon_" + offer.WeaponID + "_power";
			string keyStability = "status_weapon_" + offer.WeaponID + "_stability";
			string keyCapacity = "status_weapon_" + offer.WeaponID + "_capacity";
			string keyZoom = "status_weapon_" + offer.WeaponID + "_zoom";
			SaveLoadData.saveInt(keyPower, 0, true);
			SaveLoadData.saveInt(keyStability, 0, true);
			SaveLoadData.saveInt(keyCapacity, 0, true);
			SaveLoadData.saveInt(keyZoom, 0, true);
		}
	}

	/// <summary>
	/// DeadHunter.ejes flips between 1 and -1; the value goes straight to PlayerPrefs under "axis",
	/// and the label is redrawn at once.
	/// </summary>
	void invert_eje(){
		DeadHunter.ejes=DeadHunter.ejes*-1;
		PlayerPrefs.SetInt("axis",DeadHunter.ejes);
		checkejes();
	}

	void activa_editorplus(){
		PlayerPrefs.SetString("editorplus","Z");
		UnityEngine.SceneManagement.SceneManager.LoadScene("main");
	}
	void reset_editorplus(){
		PlayerPrefs.DeleteKey("editorplus");
		UnityEngine.SceneManagement.SceneManager.LoadScene("main");		
	}

	void exportexcel(){
		SaveMissions.export_estadisticas();
	}
	void cache_ads(){
	}
	void show_ads(){
	}

	/// <summary>
	/// Unloads asset bundles and empties Unity's download cache; CleanCache returns false while the
	/// cache is in use, which is what the warning reports.
	/// </summary>
	void reset_bundles(){
		AssetBundleManager.Unload(true);
		Caching.CleanCache();
		if (Caching.CleanCache()){
			Debug.LogWarning("Successfully cleaned all caches.");
		}else{
			Debug.LogWarning("Cache was in use.");
		}
	}

	/// <summary>
	/// The label offers the opposite of the current state: with ejes equal to 1 it offers to
	/// invert, with any other value it offers to restore.
	/// </summary>
	void checkejes(){
		if(DeadHunter.ejes==1){
			invertirtext.text=LoadLanguage.gettext("INVERTIR EJES");
		}else{
			invertirtext.text=LoadLanguage.gettext("RESTAURAR EJES");
		}
		invertirtext.Commit();
	}

	/// <summary>
	/// Adds 1000 coins through the scene's moneycontrol; does nothing when none is found.
	/// </summary>
	void sumadinero(){
		moneycontrol _money=GameObject.FindObjectOfType<moneycontrol>();
		if(_money){
			_money.sumacoins(1000,true);	
		}
	}
	/// <summary>
	/// Adds 50000 to the stored money directly and reloads main so the new balance is read back.
	/// </summary>
	void dinero_reset(){
		int _moneyplayer=SaveLoadData.loadInt("money",0);
		_moneyplayer=_moneyplayer+50000;
		SaveLoadData.saveInt("money",_moneyplayer,true);	
		UnityEngine.SceneManagement.SceneManager.LoadScene("main");
	}

	/// <summary>
	/// Adds 500 gold to storage and reloads main.
	/// </summary>
	void gold_plus(){
		int goldplayer=SaveLoadData.loadInt("gold",0);
		goldplayer+=500;
		SaveLoadData.saveInt("gold",goldplayer,true);	
		UnityEngine.SceneManagement.SceneManager.LoadScene("main");
	}
	/// <summary>
	/// Same as gold_plus but adds 10 gold.
	/// </summary>
	void gold_plus_10(){
		int goldplayer=SaveLoadData.loadInt("gold",0);
		goldplayer+=10;
		SaveLoadData.saveInt("gold",goldplayer,true);	
		UnityEngine.SceneManagement.SceneManager.LoadScene("main");
	}
	/// <summary>
	/// Raises sensitivity one step, capped at ten levels (0 to 9 steps above the minimum); e.g.
	/// with minimum 1 and step 0.5 the cap is 1 + 0.5*9 = 5.5.
	/// </summary>
	void aumenta_sensibilidad(){
		//sumar
		sensi=Mathf.Min(sensi+DeadHunter.move_sensibilidad_scalon,DeadHunter.move_sensibilidad_min+(DeadHunter.move_sensibilidad_scalon*9));
		update_sensibilidad(sensi);
	}
	/// <summary>
	/// Lowers sensitivity one step, floored at the minimum.
	/// </summary>
	void reduce_sensiblidad(){
		//restar
		sensi=Mathf.Max(sensi-DeadHunter.move_sensibilidad_scalon,DeadHunter.move_sensibilidad_min);
		update_sensibilidad(sensi);
	}

	/// <summary>
	/// Turns the value into a step index and lights children 0 through that index, then saves
	/// sensi. Example with minimum 1 and step 0.5: a value of 2.5 gives round(1.5/0.5) = 3, so four
	/// children are lit.
	/// </summary>
	void update_sensibilidad(float counter){
		//pinta escala
		counter=Mathf.Round((counter-DeadHunter.move_sensibilidad_min)/DeadHunter.move_sensibilidad_scalon);

		int tempi=0;
		foreach (Transform child in sensibilidad_container) {
			if (counter>=tempi)
				child.GetComponent<Renderer>().enabled=true;				
			else
				child.GetComponent<Renderer>().enabled=false;
			tempi++;
		}
		SaveLoadData.saveFloat("move_sensibilidad",sensi);


		Debug.Log("sensi:"+sensi);
	}

	/// <summary>
	/// Opens the UI layout configurator object assigned in the inspector.
	/// </summary>
	void show_uiconfigurator(){
		uiconfigurator.SetActive(true);
	}
	/// <summary>
	/// Refills hearts to maxHearts; expects a HeartsControl in the scene.
	/// </summary>
	void fulllife(){
		HeartsControl _corazon=GameObject.FindObjectOfType<HeartsControl>();
		_corazon.update_hearts(_corazon.maxHearts);
	}
	/// <summary>
	/// Marks the player as non-paying and zeroes the daily weapons counter.
	/// </summary>
	void usuariopagofalse(){
		SaveLoadData.saveInt("usuarioPago",0);
		DeadHunter.partidas_multiplo_daily_weapons=0;
	}
	/// <summary>
	/// Toggles special effects; the static flag keeps its value through the scene reload that
	/// follows.
	/// </summary>
	void effects_off(){
		if(DeadHunter.show_SpecialEffectsFX){
			DeadHunter.show_SpecialEffectsFX=false;
		}else{
			DeadHunter.show_SpecialEffectsFX=true;
		}
		UnityEngine.SceneManagement.SceneManager.LoadScene("main");
	}
	/// <summary>
	/// Toggles shadows and reloads main; the same flip as noshadows.
	/// </summary>
	void shadow_off(){
		if(DeadHunter.show_shadows){
			DeadHunter.show_shadows=false;
		}else{
			DeadHunter.show_shadows=true;
		}
		UnityEngine.SceneManagement.SceneManager.LoadScene("main");
	}

	/// <summary>
	/// Loads the mission tables first, then for each region from 1 to numero_regiones marks it
	/// unlocked and unlocks the next mission for that map and for types 1 to 4, each unlock call
	/// coming after the static fields paired with it are set.
	/// </summary>
	void unlock_all(){
		SaveMissions.checkpath();
		LoadMission.check_available_regions();
		LoadMission.load_regions_names();
		LoadMission.busca_misiones_existentes(1);
		LoadMission.last_mission_1_unblocked=0;
		for (int i=1; i<=DeadHunter.numero_regiones; i++) {
			SaveLoadData.saveInt("region_unlocked_"+i,1);
			LoadMission.unblock_next_map=i;
			LoadMission.unlock_next_mission();

			LoadMission.mission_type=1;
			LoadMission.unblock_next_type=1;
			LoadMission.unlock_next_mission();
			
			LoadMission.mission_type=2;
			LoadMission.unblock_next_type=2;
			LoadMission.unlock_next_mission();
			
			LoadMission.mission_type=3;
			LoadMission.unblock_next_type=3;
			LoadMission.unlock_next_mission();
			
			LoadMission.mission_type=4;
			LoadMission.unblock_next_type=4;
			LoadMission.unlock_next_mission();

			SaveLoadData.saveInt("last_zombie_day_unblocked_"+i,1);
			SaveLoadData.saveInt("last_special_day_unblocked_"+i,1);
			SaveLoadData.saveInt("last_daily_day_unblocked_"+i,1);
		}

		// After the loop, day counters, "new" markers and the tutorial are settled, and the
		// missions scene loads to show the result.
		SaveLoadData.saveInt("last_diary_day_unblocked_1",10);
		SaveLoadData.saveInt("new_type_unblocked",0);
		SaveLoadData.saveInt("new_region_unblocked",0,true);
		DeadHunter.tutorial_status=99;
		SaveLoadData.deleteKey("tutorial_status");
		UnityEngine.SceneManagement.SceneManager.LoadScene("missions");
	}

	
	/// <summary>
	/// Adds coins through the scene's moneycontrol when one exists; otherwise adds them to the
	/// stored money value directly, so the amount is never lost.
	/// </summary>
	void add_coins(int cantidad){
		moneycontrol _money=GameObject.FindObjectOfType<moneycontrol>();
		if(_money){
			_money.sumacoins(cantidad,true);
		}else{		
			int coinsplayer=SaveLoadData.loadInt("money",0);
			coinsplayer+=cantidad;
			SaveLoadData.saveInt("money",coinsplayer,true);	
		}
	}
	void del_checkpackextreme(){
		PlayerPrefs.DeleteKey("pack03_bug_recover");
		UnityEngine.SceneManagement.SceneManager.LoadScene("main");
	}
	/// <summary>
	/// Opens the touch keyboard and starts polling update_text_hack every 0.2 s from now;
	/// execute_hack cancels that polling, so it has to follow open_hack.
	/// </summary>
	void open_hack(){
		touch_keyboard_input=TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default, false, false, false, true);
		InvokeRepeating("update_text_hack",0,0.2f);
	}

	void update_text_hack(){

	}

	/// <summary>
	/// Stops the keyboard polling, then runs the command that matches the text.
	/// </summary>
	void execute_hack(){
		CancelInvoke("update_text_hack");
		string text="";
		switch(text){
		case "money":
			add_coins(10000);
			write_hack_text(LoadLanguage.gettext("hack succesfully"));
			break;
		// Sets hearts to a fixed 7 rather than maxHearts, and needs a HeartsControl in the scene.
		case "full life":
			HeartsControl _corazon=GameObject.FindObjectOfType<HeartsControl>();
			_corazon.update_hearts(7);
			write_hack_text(LoadLanguage.gettext("hack succesfully"));
			break;
		case "unlock all":
			unlock_all();
			write_hack_text(LoadLanguage.gettext("hack succesfully"));
			break;
		case "reset":
			write_hack_text(LoadLanguage.gettext("hack succesfully"));
			UnityEngine.SceneManagement.SceneManager.LoadScene("main");
			break;
		// Adds 5 to the stored "spankys" count; no message is written for this case.
		case "spanky":
			int _spankys=SaveLoadData.loadInt("spankys",0);
			_spankys+=5;
			SaveLoadData.saveInt("spankys",_spankys);
			break;
		case "bullet":
			int _bullets=SaveLoadData.loadInt("bullets_hollow",0);
			_bullets+=5;
			SaveLoadData.saveInt("bullets_hollow",_bullets);
			break;
		}
	}

	void write_hack_text(string texto){
	}

	/// <summary>
	/// Raises the extra camera size multiplier by 0.05; no bound is applied here or in
	/// aditional_cam_menos, so repeated presses keep moving it.
	/// </summary>
	void aditional_cam_mas(){
		DeadHunter.multiplier_cam_size_aditional=DeadHunter.multiplier_cam_size_aditional+0.05f;
		update_cam_Text();
	}
	void aditional_cam_menos(){
		DeadHunter.multiplier_cam_size_aditional=DeadHunter.multiplier_cam_size_aditional-0.05f;
		update_cam_Text();
	}
	/// <summary>
	/// Saves the multiplier under "cam_aditional" in PlayerPrefs and shows its raw float text, so
	/// values such as 1.05 appear unformatted.
	/// </summary>
	void update_cam_Text(){
		PlayerPrefs.SetFloat("cam_aditional",DeadHunter.multiplier_cam_size_aditional);
		aditional_cam_text.text=DeadHunter.multiplier_cam_size_aditional+"";
		aditional_cam_text.Commit();
	}

	/// <summary>
	/// Applies the selected language and reloads main so every label is fetched again in that
	/// language.
	/// </summary>
	void change_language(){
		string idlanguage=languages_ids[indicelanguage];
		LoadLanguage.change_language_to(idlanguage);
		UnityEngine.SceneManagement.SceneManager.LoadScene("main");
	}

	/// <summary>
	/// Steps forward through the six codes and wraps from the last (index 5) back to 0.
	/// </summary>
	void select_language_plus(){
		indicelanguage++;
		if(indicelanguage>=languages_ids.Count){
			indicelanguage=0;
		}
		btn_apply_language.SetActive(true);
		update_language();
	}

	/// <summary>
	/// Steps backward and wraps from 0 to the last index, 5.
	/// </summary>
	void select_language_minus(){
		indicelanguage--;
		if(indicelanguage<0){
			indicelanguage=languages_ids.Count-1;
		}
		btn_apply_language.SetActive(true);
		update_language();
	}
	
	/// <summary>
	/// Shows each language's own name and its word for "apply"; the text is fixed here rather than
	/// fetched through LoadLanguage, so it reads the same whatever language is active.
	/// </summary>
	void update_language(){
		string idlanguage=languages_ids[indicelanguage];
		switch(idlanguage){
		case "es":
			btn_language_text.text="ESPAÑOL";
			btn_apply_text.text="APLICAR";	
			break;
		case "en":
			btn_language_text.text="ENGLISH";
			btn_apply_text.text="APPLY";	
			break;
		case "fr":
			btn_language_text.text="FRANÇAIS";
			btn_apply_text.text="APPLIQUER";	
			break;
		case "it":
			btn_language_text.text="ITALIANO";
			btn_apply_text.text="APPLICA";	
			break;
		case "de":
			btn_language_text.text="DEUTSCH";
			btn_apply_text.text="ANWENDEN";	
			break;
		case "ru":
			btn_language_text.text="русский";
			btn_apply_text.text="ОТНОСИТЬСЯ";	
			break;
		}
		btn_language_text.Commit();
		btn_apply_text.Commit();
	}
	/// <summary>
	/// Sets trailer mode and rainy weather, then loads the room scene in their place.
	/// </summary>
	void show_credits(){
		DeadHunter.MODE_TRAILER=true;
		LoadMission.weather="rain";
		UnityEngine.SceneManagement.SceneManager.LoadScene("room");
	}
	void hide_credits(){
		options_container.SetActive(true);
	}

	/// <summary>
	/// Makes the next daily event due 10 seconds from now, then reloads main.
	/// </summary>
	void daily_to_seconds(){
		DeadHunter.secondsNextDaily=10;
		UnityEngine.SceneManagement.SceneManager.LoadScene("main");
	}

	void dogsplus(){
		int _dogs=SaveLoadData.loadInt("dogs_received",0);
		SaveLoadData.saveInt("dogs_received",_dogs+5);	
		UnityEngine.SceneManagement.SceneManager.LoadScene("main");
	}

	void radarcellsplus(){
		int _cell=SaveLoadData.loadInt("radarcells",0);
		SaveLoadData.saveInt("radarcells",_cell+5);	
		UnityEngine.SceneManagement.SceneManager.LoadScene("main");
	}
	void reset_coins(){
		SaveLoadData.saveInt("money",0);
		SaveLoadData.saveInt("gold",0,true);	
		UnityEngine.SceneManagement.SceneManager.LoadScene("main");
	}

	/// <summary>
	/// Sets a dog to arrive every 60 seconds and reloads main.
	/// </summary>
	void dog_eachseconds(){
		DeadHunter.OneDogEverySeconds=60;
		UnityEngine.SceneManagement.SceneManager.LoadScene("main");
	}

	/// <summary>
	/// Marks notes 1 to 12 as won and sets the unlocked-note count to 12 before opening missions.
	/// </summary>
	void notes_unlock(){
		for(int i=0; i<12; i++){
			PlayerPrefs.SetInt("note_"+(i+1)+"_win",1);
		}
		DeadHunter.show_note_unlocked=12;
		UnityEngine.SceneManagement.SceneManager.LoadScene("missions");
	}

	void noshadows(){
		if(DeadHunter.show_shadows){
			DeadHunter.show_shadows=false;
		}else{
			DeadHunter.show_shadows=true;
		}
		UnityEngine.SceneManagement.SceneManager.LoadScene("main");
	}

	/// <summary>
	/// Only turns glow off; nothing here turns it back on.
	/// </summary>
	void noglow(){
		DeadHunter.show_GLOW_EFFECTS = false;
		UnityEngine.SceneManagement.SceneManager.LoadScene("main");
	}

	/// <summary>
	/// Sets the frame cap to 60 and reloads main.
	/// </summary>
	void set60fps(){
		DeadHunter.maxFramesPerSecond=60;
		UnityEngine.SceneManagement.SceneManager.LoadScene("main");
	}

	void restore_purchases(){
	}

	//TEST
	void TEST_ENCRYPTACION_LOOP(){
		for(int i=0; i<100; i++){
			Debug.Log("intento:"+i);
			TEST_SAVE_ENCRYPTACION();
			TEST_LOAD_ENCRYPTACION();
		}
	}

	/// <summary>
	/// Writes random values to every region, weapon, currency, setting and UI-position key. Unity's
	/// integer Random.Range excludes its upper bound, so Range(1,2) always gives 1, Range(1,4)
	/// gives 1 to 3, and Range(1,1) gives 1.
	/// </summary>
	void TEST_SAVE_ENCRYPTACION(){
		// The region loop includes index 0 as well as 1 to numero_regiones.
		for (int i=0; i<=DeadHunter.numero_regiones; i++){
			SaveLoadData.saveInt("last_diary_day_unblocked_"+i,Random.Range(1,10));
			SaveLoadData.saveInt("last_type_mission_selected"+i,Random.Range(1,4));
			SaveLoadData.saveInt("last_zombie_day_unblocked_"+i,Random.Range(1,4));
			SaveLoadData.saveInt("last_special_day_unblocked_"+i,Random.Range(1,40));	
			SaveLoadData.saveInt("last_type_mission_selected"+i,Random.Range(1,4));
			SaveLoadData.saveInt("last_daily_day_unblocked_"+i,Random.Range(1,4));
			SaveLoadData.saveInt("couldplay_daily_"+i,Random.Range(1,2));
			SaveLoadData.saveInt("last_daily_"+i,Random.Range(1,10));
			SaveLoadData.saveInt("region_unlocked_"+i,Random.Range(1,4));
			SaveLoadData.saveInt("last_partidasjugadas_"+i,Random.Range(1,40));
			SaveLoadData.saveInt("partidasjugadas_"+i,Random.Range(1,100));
		}
		//weapons
		for(int i=0; i<20; i++){
			SaveLoadData.saveInt("weapon_"+i+"_unlocked",Random.Range(1,2));
			SaveLoadData.saveInt("status_weapon_"+i+"_power",Random.Range(1,5));
			SaveLoadData.saveInt("status_weapon_"+i+"_stability",Random.Range(1,5));
			SaveLoadData.saveInt("status_weapon_"+i+"_zoom",Random.Range(1,5));
			SaveLoadData.saveInt("status_weapon_"+i+"_capacity",Random.Range(1,5));

			SaveLoadData.saveInt("future_weapon_"+i+"_capacity_timestamp",Random.Range(1,100000));
			SaveLoadData.saveInt("future_weapon_"+i+"_zoom_timestamp",Random.Range(1,100000));
			SaveLoadData.saveInt("future_weapon_"+i+"_stability_timestamp",Random.Range(1,100000));
			SaveLoadData.saveInt("future_weapon_"+i+"_power_timestamp",Random.Range(1,100000));

			SaveLoadData.saveInt("future_weapon_"+i+"_capacity_futurestatus",Random.Range(1,5));
			SaveLoadData.saveInt("future_weapon_"+i+"_zoom_futurestatus",Random.Range(1,5));
			SaveLoadData.saveInt("future_weapon_"+i+"_stability_futurestatus",Random.Range(1,5));
			SaveLoadData.saveInt("future_weapon_"+i+"_power_futurestatus",Random.Range(1,5));
		}

		SaveLoadData.saveInt("lastday_reward",Random.Range(1,50));
		SaveLoadData.saveInt("last_mission_number_unblocked",Random.Range(1,20));
		SaveLoadData.saveInt("last_type_mission_selected",Random.Range(1,5));
		SaveLoadData.saveInt("last_type_mission_unblocked",Random.Range(1,4));
		SaveLoadData.saveInt("last_map_unblocked",Random.Range(1,5));
		SaveLoadData.saveInt("new_type_unblocked",Random.Range(1,5));
		SaveLoadData.saveInt("new_region_unblocked",Random.Range(1,5));
		SaveLoadData.saveInt("mode_extreme",Random.Range(1,5));
		SaveLoadData.saveInt("missiles",Random.Range(1,500));
		SaveLoadData.saveInt("zombies_killed",Random.Range(1,5000000));
		SaveLoadData.saveInt("radarcells",Random.Range(1,5000000));
		SaveLoadData.saveInt("bullets_hollow",Random.Range(1,5000000));
		SaveLoadData.saveInt("spankys",Random.Range(1,5000000));
		SaveLoadData.saveInt("dogs_received",Random.Range(1,5000000));
		SaveLoadData.saveInt("fbinitialgold",Random.Range(1,5000000));
		SaveLoadData.saveInt("maxfbfriends",Random.Range(1,5000000));
		SaveLoadData.saveInt("gold",Random.Range(1,5000000));
		SaveLoadData.saveInt("heart_every_minutes",Random.Range(1,5000));
		SaveLoadData.saveInt("multiplier_coins",Random.Range(1,50));
		SaveLoadData.saveInt("multiplier_secretbox",Random.Range(1,4));
		SaveLoadData.saveInt("usuarioPago",Random.Range(1,2));
		SaveLoadData.saveInt("id_arma_primaria",Random.Range(1,17));
		SaveLoadData.saveInt("id_arma_selected",Random.Range(1,17));
		SaveLoadData.saveInt("id_arma_secundaria",Random.Range(1,17));
		SaveLoadData.saveInt("money",Random.Range(1,170000000));
		SaveLoadData.saveInt("transactions",Random.Range(1,17000));
		SaveLoadData.saveInt("usuarioPago",Random.Range(1,2));
		SaveLoadData.saveInt("tutorial_status",Random.Range(1,99));
		SaveLoadData.saveInt("show_improve_tutorial",Random.Range(1,17));
		SaveLoadData.saveInt("isCopyScenes",Random.Range(1,1));
		SaveLoadData.saveInt("last_map_selected",Random.Range(1,5));
		SaveLoadData.saveInt("partidasjugadas",Random.Range(1,174));

		// These three keys go through EncryptedPlayerPrefs directly instead of SaveLoadData.
		EncryptedPlayerPrefs.SetInt("last_dog_date",Random.Range(1,17));
		EncryptedPlayerPrefs.SetInt("actual_hearts",Random.Range(-17,17));
		EncryptedPlayerPrefs.SetInt("install_date",Random.Range(1,12323237));

		SaveLoadData.saveInt("last_scrollzoom",Random.Range(-17,17));
		SaveLoadData.saveInt("dinerogastado",Random.Range(-17,17));
		SaveLoadData.saveInt("move_sensibilidad",Random.Range(-17,17));

		// The float overload of Random.Range includes both bounds.
		SaveLoadData.saveFloat("rank",Random.Range(1f,10.123233f));
		EncryptedPlayerPrefs.SetFloat("cam_aditional",Random.Range(1f,10.123233f));

		//UI
		SaveLoadData.saveInt("btn_fire_x",Random.Range(-17,17));
		SaveLoadData.saveInt("btn_fire_y",Random.Range(-17,17));
		SaveLoadData.saveInt("btn_swap_x",Random.Range(-17,17));
		SaveLoadData.saveInt("btn_swap_y",Random.Range(-17,17));
		SaveLoadData.saveInt("btn_zoom_x",Random.Range(-17,17));
		SaveLoadData.saveInt("btn_zoom_y",Random.Range(-17,17));
		SaveLoadData.saveInt("btn_extras_x",Random.Range(-17,17));
		SaveLoadData.saveInt("btn_extras_y",Random.Range(-17,17));
		SaveLoadData.saveInt("ui_panelbalas_x",Random.Range(-17,17));
		SaveLoadData.saveInt("ui_panelbalas_y",Random.Range(-17,17));
		SaveLoadData.saveInt("btn_right_x",Random.Range(-17,17));
		SaveLoadData.saveInt("btn_right_y",Random.Range(-17,17));
		SaveLoadData.saveInt("btn_left_x",Random.Range(-17,17));
		SaveLoadData.saveInt("btn_left_y",Random.Range(-17,17));
		SaveLoadData.saveInt("btn_slider_x",Random.Range(-17,17));
		SaveLoadData.saveInt("btn_slider_y",Random.Range(-17,17));
		SaveLoadData.saveInt("btn_pause_x",Random.Range(-17,17));
		SaveLoadData.saveInt("btn_pause_y",Random.Range(-17,17));

		SaveLoadData.saveString("email",Random.Range(-17,17).ToString());
	}

	/// <summary>
	/// Reads back the keys written by TEST_SAVE_ENCRYPTACION in the same order; the results are
	/// discarded, so only the read path runs.
	/// </summary>
	void TEST_LOAD_ENCRYPTACION(){
		for (int i=0; i<=DeadHunter.numero_regiones; i++){
			SaveLoadData.loadInt("last_diary_day_unblocked_"+i,0);
			SaveLoadData.loadInt("last_type_mission_selected"+i,0);
			SaveLoadData.loadInt("last_zombie_day_unblocked_"+i,0);
			SaveLoadData.loadInt("last_special_day_unblocked_"+i,0);	
			SaveLoadData.loadInt("last_type_mission_selected"+i,0);
			SaveLoadData.loadInt("last_daily_day_unblocked_"+i,0);
			SaveLoadData.loadInt("couldplay_daily_"+i,0);
			SaveLoadData.loadInt("last_daily_"+i,0);
			SaveLoadData.loadInt("region_unlocked_"+i,0);
			SaveLoadData.loadInt("last_partidasjugadas_"+i,0);
			SaveLoadData.loadInt("partidasjugadas_"+i,0);
		}
		//weapons
		for(int i=0; i<20; i++){
			SaveLoadData.loadInt("weapon_"+i+"_unlocked",0);
			SaveLoadData.loadInt("status_weapon_"+i+"_power",0);
			SaveLoadData.loadInt("status_weapon_"+i+"_stability",0);
			SaveLoadData.loadInt("status_weapon_"+i+"_zoom",0);
			SaveLoadData.loadInt("status_weapon_"+i+"_capacity",0);

			SaveLoadData.loadInt("future_weapon_"+i+"_capacity_timestamp",0);
			SaveLoadData.loadInt("future_weapon_"+i+"_zoom_timestamp",0);
			SaveLoadData.loadInt("future_weapon_"+i+"_stability_timestamp",0);
			SaveLoadData.loadInt("future_weapon_"+i+"_power_timestamp",0);

			SaveLoadData.loadInt("future_weapon_"+i+"_capacity_futurestatus",0);
			SaveLoadData.loadInt("future_weapon_"+i+"_zoom_futurestatus",0);
			SaveLoadData.loadInt("future_weapon_"+i+"_stability_futurestatus",0);
			SaveLoadData.loadInt("future_weapon_"+i+"_power_futurestatus",0);
		}

		SaveLoadData.loadInt("lastday_reward",0);
		SaveLoadData.loadInt("last_mission_number_unblocked",0);
		SaveLoadData.loadInt("last_type_mission_selected",0);
		SaveLoadData.loadInt("last_type_mission_unblocked",0);
		SaveLoadData.loadInt("last_map_unblocked",0);
		SaveLoadData.loadInt("new_type_unblocked",0);
		SaveLoadData.loadInt("new_region_unblocked",0);
		SaveLoadData.loadInt("mode_extreme",0);
		SaveLoadData.loadInt("missiles",0);
		SaveLoadData.loadInt("zombies_killed",0);
		SaveLoadData.loadInt("radarcells",0);
		SaveLoadData.loadInt("bullets_hollow",0);
		SaveLoadData.loadInt("spankys",0);
		SaveLoadData.loadInt("dogs_received",0);
		SaveLoadData.loadInt("fbinitialgold",0);
		SaveLoadData.loadInt("maxfbfriends",0);
		SaveLoadData.loadInt("gold",0);
		SaveLoadData.loadInt("heart_every_minutes",0);
		SaveLoadData.loadInt("multiplier_coins",0);
		SaveLoadData.loadInt("multiplier_secretbox",0);
		SaveLoadData.loadInt("usuarioPago",0);
		SaveLoadData.loadInt("id_arma_primaria",0);
		SaveLoadData.loadInt("id_arma_selected",0);
		SaveLoadData.loadInt("id_arma_secundaria",0);
		SaveLoadData.loadInt("money",0);
		SaveLoadData.loadInt("transactions",0);
		SaveLoadData.loadInt("usuarioPago",0);
		SaveLoadData.loadInt("tutorial_status",0);
		SaveLoadData.loadInt("show_improve_tutorial",0);
		SaveLoadData.loadInt("isCopyScenes",0);
		SaveLoadData.loadInt("last_map_selected",0);
		SaveLoadData.loadInt("partidasjugadas",0);

		EncryptedPlayerPrefs.GetInt("last_dog_date",0);
		EncryptedPlayerPrefs.GetInt("actual_hearts",0);
		EncryptedPlayerPrefs.GetInt("install_date",0);

		SaveLoadData.loadInt("last_scrollzoom",0);
		SaveLoadData.loadInt("dinerogastado",0);
		SaveLoadData.loadInt("move_sensibilidad",0);

		SaveLoadData.loadFloat("rank",0f);
		EncryptedPlayerPrefs.GetFloat("cam_aditional",0f);

		//UI
		SaveLoadData.loadInt("btn_fire_x",0);
		SaveLoadData.loadInt("btn_fire_y",0);
		SaveLoadData.loadInt("btn_swap_x",0);
		SaveLoadData.loadInt("btn_swap_y",0);
		SaveLoadData.loadInt("btn_zoom_x",0);
		SaveLoadData.loadInt("btn_zoom_y",0);
		SaveLoadData.loadInt("btn_extras_x",0);
		SaveLoadData.loadInt("btn_extras_y",0);
		SaveLoadData.loadInt("ui_panelbalas_x",0);
		SaveLoadData.loadInt("ui_panelbalas_y",0);
		SaveLoadData.loadInt("btn_right_x",0);
		SaveLoadData.loadInt("btn_right_y",0);
		SaveLoadData.loadInt("btn_left_x",0);
		SaveLoadData.loadInt("btn_left_y",0);
		SaveLoadData.loadInt("btn_slider_x",0);
		SaveLoadData.loadInt("btn_slider_y",0);
		SaveLoadData.loadInt("btn_pause_x",0);
		SaveLoadData.loadInt("btn_pause_y",0);

		SaveLoadData.loadString("email","");
	}
}
