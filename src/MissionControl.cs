/*
 * Drives the mission-selection screen. Start restores weapon, statistics and mission data, runs
 * the note-based unlock rules, picks which region to show and then builds the screen through
 * update_mission. The shown region lives in region and region_unlocked, while the selected mission
 * type and mission progress live in static fields of LoadMission; the region arrows, swipes and
 * the four mission-type buttons change those values and then call update_mission again to redraw.
 * update_mission loads the chosen mission and either shows a lent weapon or builds one
 * recommendation tag per requirement, counting the unmet ones in no_recomended_values, which play
 * then checks before spending a heart and loading the game scene.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class MissionControl : MonoBehaviour
{
    /// <summary>
    /// Scene loader found in, or added to, the scene by Start; load_game_scene hands the game scene
    /// to it when present and only falls back to async when it is missing.
    /// </summary>
    private ui_loading_scene myloader;
	/// <summary>
	/// Looked up again on every call to play rather than cached in Start.
	/// </summary>
	private HeartsControl heartscontrol;
	
	/// <summary>
	/// Shows the current region's title, or the extreme-mode title while next_region shows that
	/// page.
	/// </summary>
	public tk2dTextMesh title_region;
	/// <summary>
	/// Id of the region on screen, taken from LoadMission.available_regions; next_region sets it to
	/// the list's count while the extreme-mode page is shown.
	/// </summary>
	public int region;
	/// <summary>
	/// 1 when the saved "region_unlocked_&lt;region&gt;" flag is set, 0 otherwise; region 1 is
	/// treated as playable whatever this holds.
	/// </summary>
	public int region_unlocked;
	public int actual_mission = 1;
	public int region_selected = 0;
	/// <summary>
	/// Number of mission ids for the selected type, set only for types 1 to 3, so a type 4
	/// selection keeps the previous value.
	/// </summary>
	public int mission_max_value;
	/// <summary>
	/// Mission id chosen in update_mission from the last unlocked mission of the selected type and
	/// passed to LoadMission.carga_mision.
	/// </summary>
	public int mission_selected_id = 0;
	
	/// <summary>
	/// One button per mission type; update_mission gives them the fixed type numbers 1 to 4 in this
	/// order: diary, zombie, special, daily.
	/// </summary>
	public btn_missionbox diary_btn;
	public btn_missionbox specialday_btn;
	public btn_missionbox zombieday_btn;
	public btn_missionbox dailyday_btn;
	
	public tk2dTextMesh description_mission_text;
	public tk2dTextMesh reward_mission_text;
	
	public tk2dTextMesh armamento_cedido_name_text;
	public tk2dTextMesh armamento_cedido_level_text;
	
	public GameObject ui_recommended_container;
	public GameObject ui_armamento_cedido_container;
	public Transform ui_armamento_pos;
	/// <summary>
	/// Spinning model of the lent weapon; hidden at the start of every update_mission so the model
	/// of a previous mission is not left showing.
	/// </summary>
	private GameObject armamento_prefab;
	
	public GameObject ui_btn_see_superzombies;
	public GameObject ui_btn_see_misiondescription;
	
	/// <summary>
	/// Bars refreshed after the lent weapon's parameters are loaded, so they show that weapon
	/// rather than the player's own.
	/// </summary>
	public ProgressBarSelected[] barras_arma_cedida;
	public GameObject ui_recomended_obj_template;
	/// <summary>
	/// Tags built by create_recomended_tag; destroyed and rebuilt on each update_mission that has
	/// no lent weapon.
	/// </summary>
	public List<GameObject> ui_recomended;
	/// <summary>
	/// Subset of the tags whose requirement the current weapon does not meet.
	/// </summary>
	public List<GameObject> ui_NOT_recomended;	
	/// <summary>
	/// Count of unmet requirements; reset to 0 before tags are built and raised once per failing
	/// tag. play refuses to start while it is above 0.
	/// </summary>
	public int no_recomended_values = 0;
	public GameObject uiuppermenu_prefab;
	/// <summary>
	/// Set once play has started loading, so further presses of the play button do nothing.
	/// </summary>
	private bool pressplay=false;
	public GameObject btn_improve_weapon;
	
	public GameObject btn_show_best_Weapon;
	public tk2dTextMesh recommended_weapon_text;

	public tk2dSlicedSprite btn_play;
	public BoxCollider btn_play_collider;
	public tk2dTextMesh btn_text;
	
	public tk2dTextMesh ui_equiporecomendado;
	public GameObject ui_box_recomended;
	public GameObject ui_box_accept, ui_box_obligatoriobetterweapon;
	public GameObject ui_box_aceptar_con_shop;
	
	public GameObject btn_next_region;
	public GameObject btn_previous_region;
	
	public GameObject ui_box_template;
	public GameObject ui_detailedmission_container;
	public GameObject ui_locked_container;
	public tk2dTextMesh text_lock_description;
	
	public GameObject btn_editor;

    /// <summary>
    /// Only set when there is no loader, by Application.LoadLevelAsync; Update shows its progress
    /// on the play button.
    /// </summary>
    private AsyncOperation async;
	
	/// <summary>
	/// Set by play; blocks shop, improve-weapon and back navigation while the game scene is
	/// loading.
	/// </summary>
	private bool loadinggame=false;
	
	/// <summary>
	/// These note arrays are indexed by note slot 0 to 3, matching the four notes of the region
	/// shown in update_notes.
	/// </summary>
	public tk2dTextMesh[] notes_text;
	public tk2dTextMesh[] notes_counter_text;
	public GameObject[] notes_icon_ok;
	public GameObject[] notes_icon_nook;
	public GameObject[] notes_icon_sprite;
	public tk2dSprite note_bg_sprite;
	public tk2dSprite[] note_bts_bg_sprite;
	
	public GameObject icon_weapon_primary;
	public GameObject icon_weapon_secundary;
	
	public tk2dBaseSprite btn_editor_sprite;
	public tk2dTextMesh editor_text;
	public tk2dTextMesh editor_unlockzombies_text;
	public GameObject editor_locked;
	
	public GameObject btn_editmision;
	public GameObject btn_NEW_editmision_master;
	public GameObject btn_NEW_editmision_request;
	public GameObject btn_NEW_editmision_purchased;
	
	public tk2dTextMesh unlockpreciotext;
	public GameObject unlockmap_btn;
	
	public GameObject unlockmodeextreme_obj;
	public Transform unlockmodeextreme_weaponreference;
	
	/// <summary>
	/// Model shown on the extreme-mode page; created on the first visit and kept for later visits.
	/// </summary>
	private GameObject WEAPON26;
		
	
	
	void Start () {
		// Recorded globally so other screens can tell which screen was visited last.
		DeadHunter.ultima_pantalla_visitada = "Mission Screen";
    	myloader = FindObjectOfType<ui_loading_scene>();
   		// Reuses an existing loader; only when none is found is one created from the prefab.
   		if (!myloader) {
    		GameObject loader = Instantiate(Resources.Load("Prefabs/UI_LOADING_SCENE")) as GameObject;
      		myloader = loader.GetComponent<ui_loading_scene>();
    	}
		
		// The screen starts with no popup open; most handlers here return early while
		// is_ui_window_opened is true, so a stale flag would freeze the screen.
		DeadHunter.is_ui_window_opened = false;
		DeadHunter.open_ui_options = false;
		
		// The editor button is visible only in developer mode and hidden otherwise.
		if(DeadHunter.MODE_DEVELOPER){
			if(btn_editor){
				btn_editor.SetActive(true);	
			}					
		}else{
			if(btn_editor){
				btn_editor.SetActive(false);
			}			
		}
		
		// Clears the editor and local-test flags so a mission started from this screen runs in
		// normal mode.
		DeadHunter.MODE_LEVEL_LOCAL_EDITOR = false;
		DeadHunter.MODE_TEST_LOCALMISSION = false;

		if (DeadHunter.MODE_EXTREME) {
			GameObject ii_modetutorial = Instantiate(Resources.Load("Prefabs/modeextreme")) as GameObject;
		}

		// SE ABRE EXTREMEMODE POR PRIMERA VEZ, DESBLOQUEA PRIMERA MISION
		if (DeadHunter.MODE_EXTREME && !DeadHunter.MODE_EXTREMEv2 && SaveLoadData.loadInt("region_unlocked_5", 0) == 0) {
			// Setting region_unlocked_5 first makes this run only once; new_region_unblocked then
			// drives the "new place" popup read further down in Start.
			SaveLoadData.saveInt("region_unlocked_5", 1);
			SaveLoadData.saveInt("new_region_unblocked", 5, true);
		}
				
		// The upper menu is created only when no object with that name already exists in the
		// scene.
		GameObject UIUpperMenu = GameObject.Find("UIUpperMenu");
		
		if(!UIUpperMenu){
			Instantiate(uiuppermenu_prefab);
		}
		
		
		// Weapons are loaded when not yet loaded or when no weapon is selected; the saved ids
		// default to 0 for the selected and primary weapons and 1 for the secondary.
		if (!WeaponsManager.weapons_loaded || WeaponsManager.id_arma_selected == -1) {
			WeaponsManager.Load_armas();
			Debug.Log("MissionControl: CARGA ARMAMENTO POR DEFECTO");
			WeaponsManager.id_arma_selected =SaveLoadData.loadInt("id_arma_selected",0);
			WeaponsManager.id_arma_primaria =SaveLoadData.loadInt("id_arma_primaria",0);
			WeaponsManager.id_arma_secundaria =SaveLoadData.loadInt("id_arma_secundaria",1);
		}

			
		if (!Metricas.estadisticas_fileloaded) {
			Metricas.estadisticas_load_from_file();
		}
		
		// Mission files are copied from resources to documents only once, marked by isCopyScenes =
		// 1, and never when levels load straight from resources.
		SaveMissions.checkpath();
		int isCopyScenes = SaveLoadData.loadInt("isCopyScenes", 0);
		if (isCopyScenes != 1 && !DeadHunter.MODE_LEVEL_LOADFROMRESOURCES) {
			SaveMissions.copyResourcesToDocuments();
			SaveLoadData.saveInt("isCopyScenes", 1);
		}

		// The region list must be filled before the fallbacks below read available_regions[0] and
		// before update_mission indexes maps_titles by the region's position.
		LoadMission.check_available_regions();

		LoadMission.load_regions_names();
		// Runs before new_region_unblocked is read, because completing a set of four notes here
		// writes that key and so decides which region opens.
		check_unlock_notes();

		// Joins map, type and mission number into one digit string, for example map 1, type 1,
		// mission 2 gives "112", which the tutorial switch below compares.
		string last_mission_unblocked = SaveLoadData.loadInt("last_map_unblocked", 1) + "" + SaveLoadData.loadInt("last_type_mission_unblocked", 1) + "" + SaveLoadData.loadInt("last_mission_number_unblocked", 1);
		string last_mission_played = LoadMission.last_map_played + "" + LoadMission.last_type_mission_played + "" + LoadMission.last_number_mission_played;

		// Region priority: a newly unlocked region (with its popup, and the key cleared so it
		// shows once), then the saved last selection, then the last map played, then the first
		// available region.
		int new_type_unblocked = SaveLoadData.loadInt("new_type_unblocked", 0);
		int new_region_unblocked = SaveLoadData.loadInt("new_region_unblocked", 0);
		if(new_region_unblocked != 0){
			DeadHunter.is_ui_window_opened = true;
			GameObject box = Instantiate(ui_box_template) as GameObject;
			box.SendMessage("changetext",LoadLanguage.gettext("CONGRATULATIONS"),SendMessageOptions.DontRequireReceiver);
			box.SendMessage("changetext2",LoadLanguage.gettext("NEW PLACE UNLOCKED!"),SendMessageOptions.DontRequireReceiver);
			region = new_region_unblocked;
			SaveLoadData.deleteKey("new_region_unblocked",true);
		}else{
			if(SaveLoadData.exist("last_map_selected")){
				region = SaveLoadData.loadInt("last_map_selected", 1);				
			}else{
				if(LoadMission.last_map_played != 0){
				 	region = LoadMission.last_map_played;
				}else{
					region = LoadMission.available_regions[0];
				}
			}
		}
		
		// A newly unlocked mission type shows its own popup; types 2 to 4 are also saved as this
		// region's selected type, and type 4 is set on the static selection straight away.
		if(new_type_unblocked != 0){
			DeadHunter.is_ui_window_opened = true;
			GameObject box = Instantiate(ui_box_template) as GameObject;
			box.SendMessage("changetext",LoadLanguage.gettext("CONGRATULATIONS"),SendMessageOptions.DontRequireReceiver);
			box.SendMessage("changetext2",LoadLanguage.gettext("NEW MODE UNLOCKED!"),SendMessageOptions.DontRequireReceiver);
			SaveLoadData.deleteKey("new_type_unblocked",true);		
			if(new_type_unblocked == 2 || new_type_unblocked == 3 || new_type_unblocked == 4){
				Debug.Log("new type unbloqueck"+new_type_unblocked);
				SaveLoadData.saveInt("last_type_mission_selected" + region, new_type_unblocked);
			}
			if(new_type_unblocked == 4){
				LoadMission.last_type_mission_selected = 4;
			}
		}
				
	    // Read after region is settled, since the key includes the region id.
	    region_unlocked = SaveLoadData.loadInt("region_unlocked_" + region,0);		
		
		// Unless returning from a weapon upgrade, the selection resets to type 1; the flag is
		// cleared afterwards so the exemption lasts for a single visit.
		if(!DeadHunter.hasupdateeweapon){
			LoadMission.last_type_mission_selected = 1;
			SaveLoadData.saveInt("last_type_mission_selected1", 1);
		}
		DeadHunter.hasupdateeweapon = false;
		
	    update_mission();
		
		// Chooses the tutorial from the last unlocked mission string: "112" gives mode 1, "111"
		// and "113" to "119" give mode 2, anything else gives 0 and no tutorial.
		int modetutoral = 0;
		switch(last_mission_unblocked){
			case "112":
				modetutoral = 1;
				break;
			case "111":
			case "113":
			case "114":
			case "115":
			case "116":
			case "117":
			case "118":
			case "119":
				modetutoral = 2;
				break;
		}
		int last_diary_day_unblocked_1 	= SaveLoadData.loadInt("last_diary_day_unblocked_1", 0);
		bool regionOneisUnlocked		= (SaveLoadData.loadInt("region_unlocked_2", 0) == 1)?true:false; //Region dos no debe estar desbloqueada

		if(last_diary_day_unblocked_1 > 9 || regionOneisUnlocked){ 	//Por si solo ha hecho las 10 primeras misiones o a desbloqueado la region 2
			modetutoral = 0;
		}
		// The tutorial prefab is created only for a non-zero mode and is named so other code can
		// find it by that name.
		if(modetutoral != 0){
			GameObject ii_modetutorial = Instantiate(Resources.Load("Prefabs/MODE_TUTORIAL")) as GameObject;
			ii_modetutorial.name = "MODE_TUTORIAL";
			ModeTutorial aModeTutorial = ii_modetutorial.GetComponent<ModeTutorial>();
			if(aModeTutorial){
				aModeTutorial.ActivarTutorialMissions(modetutoral);	
			}
		}
		// Enables the editor button only after enough days are unlocked; developer mode enables it
		// regardless.
		check_editor_button();
		
		admobScript admobitem = FindObjectOfType<admobScript>();
		
		// Asks the ad component whether to show an interstitial, and requests one only when
		// DeadHunter.show_admob is true at this point.
		if(admobitem){
			admobitem.check_if_show_instertitial();
			
			
			Debug.Log("show_admob: "+DeadHunter.show_admob);
			if(DeadHunter.show_admob){
				admobitem.request_instertitial();	
			}
		}
		
		// Writes a backup when DeadHunter.doBackup is set.
		if(DeadHunter.doBackup){
			Backup.Backup_save_to_file();
		}
		
		if(DeadHunter.ALLOW_LOGGER == true){
			ScreenCapture.logger_add_line("MENU MISIONES");
		}
	}
	
	void Update () {
		if (async != null) {
			// Progress runs from 0 to 1 and is rounded up, so 0.421 shows as 43%.
			int progress=Mathf.CeilToInt(async.progress*100);
			btn_text.text = LoadLanguage.gettext("LOADING")+"... "+progress+"%";
			btn_text.Commit();
		}
	}
	
	/// <summary>
	/// Enters level-editor mode and loads the current mission's scene, or "room" when no scene name
	/// is set; ignored while a popup is open.
	/// </summary>
	void mode_editor(){
		if(DeadHunter.is_ui_window_opened==true)
			return;
		
		DeadHunter.MODE_LEVEL_EDITOR = true;
		
		int isCopyScenes = SaveLoadData.loadInt("isCopyScenes", 0);
		// Same one-time copy as in Start, so the editor has mission files to work on even when
		// Start skipped the copy.
		if (isCopyScenes != 1) {
			SaveMissions.copyResourcesToDocuments();
			SaveLoadData.saveInt("isCopyScenes", 1);		
		}	
		string scenename = "room";
		if(LoadMission.scenename != "" && LoadMission.scenename != null){
			scenename = LoadMission.scenename;
		}		
		
		SceneManager.LoadScene(scenename);
	}
	/// <summary>
	/// A right swipe goes to the previous region, a left swipe to the next one.
	/// </summary>
	void OnSwipe(SwipeGesture gesture){
		if(DeadHunter.is_ui_window_opened==true)
			return;
		
		if (gesture.Direction == FingerGestures.SwipeDirection.Right){
			previous_region();
		}else if(gesture.Direction == FingerGestures.SwipeDirection.Left){
			next_region();
		}
	}

	void next_region(){
		if(DeadHunter.is_ui_window_opened==true)
		return;

		Debug.Log("nextregion");
		// aux is the shown region's position in the list; maxregions is the next position, capped
		// at the list count.
		int aux 	= LoadMission.available_regions.IndexOf(region);
		int maxregions = Mathf.Min(LoadMission.available_regions.Count, aux+1);

		print(aux+"----------------------"+maxregions);

		// With the nIAP key the cap is Count-1, so on the last region maxregions equals aux and
		// the same region is shown again instead of the extreme page.
		if(PlayerPrefs.HasKey("nIAP")){
			maxregions 	= Mathf.Min(LoadMission.available_regions.Count-1, aux+1);		
		}

		// Without nIAP, stepping past the last region (for example index 4 of a five-region list
		// gives 5 = Count) shows the extreme-mode page and hides all mission controls.
		if(maxregions == LoadMission.available_regions.Count){

			title_region.text = LoadLanguage.gettext("MODE EXTREME")+"";
			title_region.Commit();
			btn_next_region.SetActive(false);

			unlockmodeextreme_obj.SetActive(true);
			ui_detailedmission_container.SetActive(false);

			btn_play_collider.gameObject.SetActive(false);
			
			diary_btn.gameObject.SetActive(false);
			zombieday_btn.gameObject.SetActive(false);
			specialday_btn.gameObject.SetActive(false);
			dailyday_btn.gameObject.SetActive(false);
			
			if(PlayerPrefs.HasKey("nIAP")){
				btn_NEW_editmision_master.SetActive(false);
			}else{
				btn_editmision.SetActive(false);
			}
			ui_locked_container.SetActive(false);
			// region holds the list count while this page is shown, not a region id from the list.
			region = maxregions;

			// The model is created once under the reference transform and keeps spinning a full
			// turn every 15 seconds.
			if(WEAPON26 == null){

				WEAPON26 = Instantiate(Resources.Load("Prefabs/DH_Beast_menu"), unlockmodeextreme_weaponreference.position, Quaternion.Euler(new Vector3(9, 180+40+3, 16))) as GameObject;
				WEAPON26.transform.parent = unlockmodeextreme_weaponreference;
				iTween.RotateAdd(WEAPON26,iTween.Hash("y",360,"time",15,"delay",0.1f,"easetype","linear","looptype",iTween.LoopType.loop));
			}
			return;
		}
		// Any other step leaves the extreme page, so its panel is hidden before the next region is
		// drawn.
		unlockmodeextreme_obj.SetActive(false);

		int nextregion = LoadMission.available_regions[maxregions];
		int next_region_unlocked = SaveLoadData.loadInt("region_unlocked_"+nextregion,0);
		// The move happens only if LoadMission confirms the region exists; the selection is saved
		// only for an unlocked region, and the mission type resets to 1.
		if(LoadMission.existeregion(nextregion)){
			region_unlocked = next_region_unlocked;
			region = nextregion;
			if(region_unlocked == 1){
				SaveLoadData.saveInt("last_map_selected",nextregion);
			}
			LoadMission.last_type_mission_selected = 1;
			update_mission();
		}
		if(DeadHunter.ALLOW_LOGGER == true){
			ScreenCapture.logger_add_line("MIRAS LA REGION SIGUIENTE "+nextregion);
		}
	}
	
	void previous_region(){
		if(DeadHunter.is_ui_window_opened==true)
		return;
		
		unlockmodeextreme_obj.SetActive(false);
		
		int aux 	= LoadMission.available_regions.IndexOf(region);
		// Clamped at position 0, so on the first region this redraws the same region.
		int minregions = Mathf.Max(0, aux-1);
		int prevregion = LoadMission.available_regions[minregions];
		int prev_region_unlocked = SaveLoadData.loadInt("region_unlocked_"+prevregion,0);
		if(LoadMission.existeregion(prevregion)){
			region_unlocked = prev_region_unlocked;
			region = prevregion;
			// Region 1 is always saved as the last selection, because it is playable without its
			// unlock flag.
			if(region_unlocked == 1 || region == 1){
				SaveLoadData.saveInt("last_map_selected",prevregion);
			}
			LoadMission.last_type_mission_selected = 1;
			update_mission();
		}
		if(DeadHunter.ALLOW_LOGGER == true){
			ScreenCapture.logger_add_line("MIRAS LA REGION ANTERIOR "+prevregion);
		}
		print(aux+"----------------------"+prevregion+"-----------------"+prev_region_unlocked);
	}
	
	void check_editor_button(){
		// Each count is capped at 4, so total ranges from 0 to 8 and more than 5 needs both counts
		// high, for example 4 and 2.
		int dailydays = Mathf.Min(4,SaveLoadData.loadInt("last_zombie_day_unblocked_1", 0));
		int zombiedays    = Mathf.Min(4,SaveLoadData.loadInt("last_zombie_day_unblocked_2", 0));
		int total = dailydays + zombiedays;
		if(total > 5){
			editor_locked.SetActive(false);
			btn_editor_sprite.color = new Color(1,1,1,1);
			editor_text.color = new Color(1,1,1,0.6f);
			btn_editor_sprite.gameObject.GetComponent<Collider>().enabled = true;
		}else{
			editor_locked.SetActive(true);
			btn_editor_sprite.color = new Color(1,1,1,0.5f);
			editor_text.color = new Color(1,1,1,0.3f);
			btn_editor_sprite.gameObject.GetComponent<Collider>().enabled = false;
			
			// Zombies still needed: total 3 gives 3, total 0 gives 6 capped to 5.
			int number_zombies_to_unlock = Mathf.Min(5,6 - total); 
			editor_unlockzombies_text.text = LoadLanguage.gettext("UNLOCK")+" "+number_zombies_to_unlock+" "+LoadLanguage.gettext("SUPERZOMBIES");
			editor_unlockzombies_text.Commit();
		}
		
		// Developer mode turns the collider back on even when the button looks locked.
		if(DeadHunter.MODE_DEVELOPER){
			btn_editor_sprite.gameObject.GetComponent<Collider>().enabled = true;
		}
	}
	
	/// <summary>
	/// For each of sixteen notes, stores the current statistic in notes_values_check[n-1] for the
	/// progress counters; the first time its threshold is met, it writes note_n_win, marks a
	/// PlayerPrefs flag so this happens once, and points last_map_selected at the note's region.
	/// </summary>
	void check_unlock_notes(){
		int last_diary_day_unblocked_1 = SaveLoadData.loadInt("last_diary_day_unblocked_1", 0);
		// Note 1 needs 25 unlocked diary days in region 1.
		DeadHunter.notes_values_check[0] = last_diary_day_unblocked_1;
		if(last_diary_day_unblocked_1 >= 25 && PlayerPrefs.GetInt("note_1_check", 0) == 0){
			SaveLoadData.saveInt("note_1_win",1);
			DeadHunter.notes_check[0] = 1;
			PlayerPrefs.SetInt("note_1_check",1);
			SaveLoadData.saveInt("last_map_selected",2);
		}
		
		int zombies_killed = Metricas.estadisticas_loadInt("zombies_killed",0);
		DeadHunter.notes_values_check[1] = zombies_killed;
		// Note 2 needs 50 zombies killed in total.
		if(zombies_killed >= 50 && PlayerPrefs.GetInt("note_2_check", 0) == 0){
			SaveLoadData.saveInt("note_2_win",1);
			PlayerPrefs.SetInt("note_2_check",1);
			DeadHunter.show_note_unlocked = 2;
			SaveLoadData.saveInt("last_map_selected",2);
		}
		
		int weapon6 = SaveLoadData.loadInt("weapon_6_unlocked",0);	
		int weapon18 = SaveLoadData.loadInt("weapon_18_unlocked",0);
		DeadHunter.notes_values_check[2] = weapon6+weapon18;
		// Note 3 is met when either of the two weapons is unlocked; its progress value is their
		// sum, 0 to 2.
		if(weapon6 == 1 || weapon18  == 1){		
			if(PlayerPrefs.GetInt("note_3_check", 0) == 0){
				Debug.Log("NOTA 3 CUMPLIDA");
				SaveLoadData.saveInt("note_3_win",1);
				PlayerPrefs.SetInt("note_3_check",1);
				DeadHunter.show_note_unlocked = 3;
				SaveLoadData.saveInt("last_map_selected",2);
			}
		}
		
		int last_zombie_day_unblocked_1 = SaveLoadData.loadInt("last_zombie_day_unblocked_1", 0);
		DeadHunter.notes_values_check[3] = last_zombie_day_unblocked_1;
		// Notes 4, 8, 12 and 16 need the zombie-day value of their region to equal exactly 99.
		if(last_zombie_day_unblocked_1 == 99 && PlayerPrefs.GetInt("note_4_check", 0) == 0){
			SaveLoadData.saveInt("note_4_win",1);
			PlayerPrefs.SetInt("note_4_check",1);
			DeadHunter.show_note_unlocked = 4;
			SaveLoadData.saveInt("last_map_selected",2);
		}
		
		int secret_box_opened = Metricas.estadisticas_loadInt("secret_box_opened",0);
		DeadHunter.notes_values_check[4] = secret_box_opened;
		// Notes 5 to 7: 15 secret boxes opened, 30 diary days in region 2, 150 headshots.
		if(secret_box_opened >= 15 && PlayerPrefs.GetInt("note_5_check", 0) == 0){
			SaveLoadData.saveInt("note_5_win",1);
			PlayerPrefs.SetInt("note_5_check",1);
			DeadHunter.show_note_unlocked = 5;
			SaveLoadData.saveInt("last_map_selected",3);
		}
		
		int last_diary_day_unblocked_2 = SaveLoadData.loadInt("last_diary_day_unblocked_2", 0);
		DeadHunter.notes_values_check[5] = last_diary_day_unblocked_2;
		if(last_diary_day_unblocked_2 >= 30 && PlayerPrefs.GetInt("note_6_check", 0) == 0){
			SaveLoadData.saveInt("note_6_win",1);
			PlayerPrefs.SetInt("note_6_check",1);
			DeadHunter.show_note_unlocked = 6;
			SaveLoadData.saveInt("last_map_selected",3);
		}
		
		int zombies_headshots = Metricas.estadisticas_loadInt("zombies_headshots",0);
		DeadHunter.notes_values_check[6] = zombies_headshots;
		if(zombies_headshots >= 150 && PlayerPrefs.GetInt("note_7_check", 0) == 0){
			SaveLoadData.saveInt("note_7_win",1);
			PlayerPrefs.SetInt("note_7_check",1);
			DeadHunter.show_note_unlocked = 7;
			SaveLoadData.saveInt("last_map_selected",3);
		}
		
		int last_zombie_day_unblocked_2 = SaveLoadData.loadInt("last_zombie_day_unblocked_2", 0);
		DeadHunter.notes_values_check[7] = last_zombie_day_unblocked_2;
		if(last_zombie_day_unblocked_2 == 99 && PlayerPrefs.GetInt("note_8_check", 0) == 0){
			SaveLoadData.saveInt("note_8_win",1);
			PlayerPrefs.SetInt("note_8_check",1);
			DeadHunter.show_note_unlocked = 8;
			SaveLoadData.saveInt("last_map_selected",3);
		}
		
		int last_diary_day_unblocked_3 = SaveLoadData.loadInt("last_diary_day_unblocked_3", 0);
		DeadHunter.notes_values_check[8] = last_diary_day_unblocked_3;
		// Notes 9 to 11: 30 diary days in region 3, 500 zombies killed, 10 spankys used.
		if(last_diary_day_unblocked_3 >= 30 && PlayerPrefs.GetInt("note_9_check", 0) == 0){
			SaveLoadData.saveInt("note_9_win",1);
			PlayerPrefs.SetInt("note_9_check",1);
			DeadHunter.show_note_unlocked = 9;
			SaveLoadData.saveInt("last_map_selected",4);
		}
		
		DeadHunter.notes_values_check[9] = zombies_killed;
		if(zombies_killed >= 500 && PlayerPrefs.GetInt("note_10_check", 0) == 0){
			SaveLoadData.saveInt("note_10_win",1);
			PlayerPrefs.SetInt("note_10_check",1);
			DeadHunter.show_note_unlocked = 10;
			SaveLoadData.saveInt("last_map_selected",4);
		}
		
		int spankys_usados = Metricas.estadisticas_loadInt("spankys_usados",0);
		DeadHunter.notes_values_check[10] = spankys_usados;
		if(spankys_usados >= 10 && PlayerPrefs.GetInt("note_11_check", 0) == 0){
			SaveLoadData.saveInt("note_11_win",1);
			PlayerPrefs.SetInt("note_11_check",1);
			DeadHunter.show_note_unlocked = 11;
			SaveLoadData.saveInt("last_map_selected",4);
		}
		
		int last_zombie_day_unblocked_3 = SaveLoadData.loadInt("last_zombie_day_unblocked_3", 0);
		DeadHunter.notes_values_check[11] = last_zombie_day_unblocked_3;
		if(last_zombie_day_unblocked_3 == 99 && PlayerPrefs.GetInt("note_12_check", 0) == 0){
			SaveLoadData.saveInt("note_12_win",1);
			PlayerPrefs.SetInt("note_12_check",1);
			DeadHunter.show_note_unlocked = 12;
			SaveLoadData.saveInt("last_map_selected",4);
		}
		
		// Note 13 reads the diary days saved under key "last_diary_day_unblocked_4", with
		// threshold 25.
		int last_diary_day_unblocked_5 = SaveLoadData.loadInt("last_diary_day_unblocked_4", 0);
		DeadHunter.notes_values_check[12] = last_diary_day_unblocked_5;
		if(last_diary_day_unblocked_5 >= 25 && PlayerPrefs.GetInt("note_13_check", 0) == 0){
			SaveLoadData.saveInt("note_13_win",1);
			DeadHunter.notes_check[0] = 13;
			PlayerPrefs.SetInt("note_13_check",1);
			SaveLoadData.saveInt("last_map_selected",5);
		}
		
		//NOTE 14
		DeadHunter.notes_values_check[13] = zombies_killed;
		// Notes 14 and 15 reuse the kill and headshot counts with higher thresholds, 600 and 250.
		if(zombies_killed >= 600 && PlayerPrefs.GetInt("note_14_check", 0) == 0){
			SaveLoadData.saveInt("note_14_win",1);
			PlayerPrefs.SetInt("note_14_check",1);
			SaveLoadData.saveInt("last_map_selected",5);
		}
		
		//NOTE 15
		
		DeadHunter.notes_values_check[14] = zombies_headshots;
		if(zombies_headshots >= 250 && PlayerPrefs.GetInt("note_15_check", 0) == 0){
			SaveLoadData.saveInt("note_15_win",1);
			PlayerPrefs.SetInt("note_15_check",1);
			SaveLoadData.saveInt("last_map_selected",5);
		}
		
		//NOTE 16
		
		
		int last_zombie_day_unblocked_4 = SaveLoadData.loadInt("last_zombie_day_unblocked_4", 0);
		DeadHunter.notes_values_check[15] = last_zombie_day_unblocked_4;
		if(last_zombie_day_unblocked_4 == 99 && PlayerPrefs.GetInt("note_16_check", 0) == 0){
			SaveLoadData.saveInt("note_16_win",1);
			PlayerPrefs.SetInt("note_16_check",1);
			SaveLoadData.saveInt("last_map_selected",5);
		}
		
		// Each group of four notes unlocks one region (notes 1–4 → region 2, up to notes 13–16 →
		// region 5), only while that region is still locked, and queues the new_region_unblocked
		// popup that Start reads next.
		bool open_new_region = false;
		if(SaveLoadData.loadInt("note_1_win", 0) == 1 && SaveLoadData.loadInt("note_2_win", 0) == 1 && SaveLoadData.loadInt("note_3_win", 0) == 1 && SaveLoadData.loadInt("note_4_win", 0) == 1 && SaveLoadData.loadInt("region_unlocked_2", 0) == 0){
			SaveLoadData.saveInt("region_unlocked_2",1);
			SaveLoadData.saveInt("last_type_mission_unblocked",1);
			SaveLoadData.saveInt("last_mission_number_unblocked",1);
			SaveLoadData.saveInt("last_map_unblocked",2);
			SaveLoadData.saveInt("new_region_unblocked",2);
			open_new_region = true;
		}
		
		if(SaveLoadData.loadInt("note_5_win", 0) == 1 && SaveLoadData.loadInt("note_6_win", 0) == 1 && SaveLoadData.loadInt("note_7_win", 0) == 1 && SaveLoadData.loadInt("note_8_win", 0) == 1 && SaveLoadData.loadInt("region_unlocked_3", 0) == 0){
			SaveLoadData.saveInt("region_unlocked_3",1);
			SaveLoadData.saveInt("last_type_mission_unblocked",1);
			SaveLoadData.saveInt("last_mission_number_unblocked",1);
			SaveLoadData.saveInt("last_map_unblocked",3);
			SaveLoadData.saveInt("new_region_unblocked", 3);
			open_new_region = true;
		}
		
		if(SaveLoadData.loadInt("note_9_win", 0) == 1 && SaveLoadData.loadInt("note_10_win", 0) == 1 && SaveLoadData.loadInt("note_11_win", 0) == 1 && SaveLoadData.loadInt("note_12_win", 0) == 1 && SaveLoadData.loadInt("region_unlocked_4", 0) == 0){
			SaveLoadData.saveInt("region_unlocked_4",1);
			SaveLoadData.saveInt("last_type_mission_unblocked",1);
			SaveLoadData.saveInt("last_mission_number_unblocked",1);
			SaveLoadData.saveInt("last_map_unblocked",4);
			SaveLoadData.saveInt("new_region_unblocked", 4);
			open_new_region = true;
		}
		
		if(SaveLoadData.loadInt("note_13_win", 0) == 1 && SaveLoadData.loadInt("note_14_win", 0) == 1 && SaveLoadData.loadInt("note_15_win", 0) == 1 && SaveLoadData.loadInt("note_16_win", 0) == 1 && SaveLoadData.loadInt("region_unlocked_5", 0) == 0){
			SaveLoadData.saveInt("region_unlocked_5",1);
			SaveLoadData.saveInt("last_type_mission_unblocked",1);
			SaveLoadData.saveInt("last_mission_number_unblocked",1);
			SaveLoadData.saveInt("last_map_unblocked",5);
			SaveLoadData.saveInt("new_region_unblocked", 5);
			open_new_region = true;
		}
		
		// A note popup opens only if some note set show_note_unlocked and no region opened in this
		// call, so the region popup is not stacked on top of it.
		if(DeadHunter.show_note_unlocked != 0 && !open_new_region){
			DeadHunter.is_ui_window_opened = true;			
			GameObject notes_item = Instantiate(Resources.Load("Prefabs/notes")) as GameObject;
		}
	}
	/// <summary>
	/// Fills the four note slots of the locked region on screen; regions 1 and 2 both show notes
	/// 1–4, and each slot shows either "See Note" or its progress counter.
	/// </summary>
	void update_notes(){
		//show status notes
		
		
		
		int[] note_n = {1,2,3,4};
		int[] note_c = {25,50,1,4};
		switch(region){
		case 1: 
			note_n  = new int[]{1,2,3,4}; 			note_c = new int[]{25,50,1,4};
			break;
		case 2: 
			note_n = new int[]{1,2,3,4}; 			note_c = new int[]{25,50,1,4};
			break;
		case 3: 
			note_n = new int[]{5,6,7,8}; 			note_c = new int[]{15,30,150,4};
			break;
		case 4: 
			note_n = new int[]{9,10,11,12}; 		note_c = new int[]{30,500,10,4};
			break;
		case 5: 
			note_n = new int[]{13,14,15,16}; 		note_c = new int[]{25,600,250,4};
			break;
		}
		
		for(int i=0;i<4;i++){ 
			
			
			// Reads the win flag written by check_unlock_notes.
			int note_check = SaveLoadData.loadInt("note_"+note_n[i]+"_win", 0);
			
			if(note_check == 1){
				notes_text[i].text = LoadLanguage.gettext("See Note");
				notes_text[i].Commit();
				notes_icon_ok[i].SetActive(true);
				notes_icon_nook[i].SetActive(false);
				notes_icon_sprite[i].SetActive(true);
				
				note_bts_bg_sprite[i].color = new Color32(255,185,0,255);
				
				notes_counter_text[i].text = "";
				notes_counter_text[i].Commit();
			}else{
				notes_text[i].text = LoadLanguage.gettext("note_"+note_n[i]+"_locked");
				notes_text[i].Commit();
				notes_icon_ok[i].SetActive(false);
				notes_icon_nook[i].SetActive(true);
				notes_icon_sprite[i].SetActive(false);
				
				note_bts_bg_sprite[i].color = new Color32(0,0,0,111);
				
				// The counter reads the value stored by check_unlock_notes over the slot's target;
				// for example in region 3, slot 2 is note 7 and 40 headshots shows "40/150".
				notes_counter_text[i].text = DeadHunter.notes_values_check[note_n[i]-1]+"/"+note_c[i];
				notes_counter_text[i].Commit();
			}
			
		}
	}
	/// <summary>
	/// Regions not in the switch leave show_note_unlocked at its previous value, so that note is
	/// opened.
	/// </summary>
	void show_note_1(){
		
		switch(region){
		case 1: 
			DeadHunter.show_note_unlocked = 1; 
			break;
		case 2: 
			DeadHunter.show_note_unlocked = 1; 
			break;
		case 3: 
			DeadHunter.show_note_unlocked = 5; 
			break;
		case 4: 
			DeadHunter.show_note_unlocked = 9; 
			break;
		case 5: 
			DeadHunter.show_note_unlocked = 13; 
			break;
		}
		
		DeadHunter.is_ui_window_opened = true;
		GameObject notes_item = Instantiate(Resources.Load("Prefabs/notes")) as GameObject;
	}
	
	/// <summary>
	/// Same as show_note_1 for the second slot: region 1 or 2 opens note 2, then 6, 10 and 14 for
	/// regions 3 to 5.
	/// </summary>
	void show_note_2(){
		switch(region){
		case 1: 
			DeadHunter.show_note_unlocked = 2; 
			break;
		case 2: 
			DeadHunter.show_note_unlocked = 2; 
			break;
		case 3: 
			DeadHunter.show_note_unlocked = 6; 
			break;
		case 4: 
			DeadHunter.show_note_unlocked = 10; 
			break;
		case 5: 
			DeadHunter.show_note_unlocked = 14; 
			break;
		}
			
		DeadHunter.is_ui_window_opened = true;
		GameObject notes_item = Instantiate(Resources.Load("Prefabs/notes")) as GameObject;
	}
	
	/// <summary>
	/// Third slot: notes 3, 7, 11 and 15.
	/// </summary>
	void show_note_3(){		
		switch(region){
		case 1: 
			DeadHunter.show_note_unlocked = 3; 
			break;
		case 2: 
			DeadHunter.show_note_unlocked = 3; 
			break;
		case 3: 
			DeadHunter.show_note_unlocked = 7; 
			break;
		case 4: 
			DeadHunter.show_note_unlocked = 11; 
			break;
		case 5: 
			DeadHunter.show_note_unlocked = 15; 
			break;
		}
		DeadHunter.is_ui_window_opened = true;
		GameObject notes_item = Instantiate(Resources.Load("Prefabs/notes")) as GameObject;
	}
	
	/// <summary>
	/// Fourth slot: notes 4, 8, 12 and 16.
	/// </summary>
	void show_note_4(){
		switch(region){
		case 1: 
			DeadHunter.show_note_unlocked = 4; 
			break;
		case 2: 
			DeadHunter.show_note_unlocked = 4; 
			break;
		case 3: 
			DeadHunter.show_note_unlocked = 8; 
			break;
		case 4: 
			DeadHunter.show_note_unlocked = 12; 
			break;
		case 5: 
			DeadHunter.show_note_unlocked = 16; 
			break;
		}
		DeadHunter.is_ui_window_opened = true;
		GameObject notes_item = Instantiate(Resources.Load("Prefabs/notes")) as GameObject;
	}
	
	public void update_mission(){
		// maps_titles is read at the region's position in available_regions, so the two lists must
		// stay in the same order.
		int get_index 		= LoadMission.available_regions.IndexOf(region);
		print("===================="+get_index);
		LoadMission.actual_map_title = LoadMission.maps_titles[get_index]; 
		title_region.text = LoadMission.actual_map_title;

		title_region.Commit();


		// The previous arrow is hidden only on the first region.
		if(get_index == 0){

			btn_previous_region.SetActive(false);
		}else{
			btn_previous_region.SetActive(true);
		}
		// With the nIAP key the next arrow hides on the last region, matching next_region's cap
		// that keeps the extreme page out of reach.
		if(PlayerPrefs.HasKey("nIAP")){


			if(get_index == LoadMission.available_regions.Count-1){			
				btn_next_region.SetActive(false);
			}else{
				btn_next_region.SetActive(true);
			}
		}else{
			if(get_index == LoadMission.available_regions.Count){			
				btn_next_region.SetActive(false);
			}else{
				btn_next_region.SetActive(true);
			}
		}

		// Playable region: mission buttons and details are shown; the editor buttons depend on the
		// nIAP key, on region 2 being unlocked and on either purchase pref holding "Z".
		if(region_unlocked == 1 || region == 1){
			btn_play_collider.enabled = true;
			btn_play_collider.gameObject.SetActive(true);
			
			ui_detailedmission_container.SetActive(true);
			ui_locked_container.SetActive(false);
			
			diary_btn.gameObject.SetActive(true);
			zombieday_btn.gameObject.SetActive(true);
			specialday_btn.gameObject.SetActive(true);
			dailyday_btn.gameObject.SetActive(true);
			
			if(PlayerPrefs.HasKey("nIAP")){
				if(SaveLoadData.loadInt("region_unlocked_2",0) != 0){
					btn_NEW_editmision_master.SetActive(false);
					btn_editmision.SetActive(false);

					if(PlayerPrefs.GetString("editorpurchased", "") == "Z" || PlayerPrefs.GetString("editorplus","") == "Z"){
						btn_NEW_editmision_purchased.SetActive(true);
						btn_NEW_editmision_request.SetActive(false);
					}else{
						btn_NEW_editmision_purchased.SetActive(false);
						btn_NEW_editmision_request.SetActive(true);
					}
				}else{
					btn_NEW_editmision_master.SetActive(false);
					btn_editmision.SetActive(false);
				}
			}else{
				btn_NEW_editmision_master.SetActive(false);
				btn_editmision.SetActive(true);
			}
			
		}else{			
			// Locked region: mission controls are hidden, the notes panel is filled, and the gold
			// unlock button appears only for the next region in the chain.
			ui_detailedmission_container.SetActive(false);
			string lastmaprequired = (get_index<=0?" "+LoadLanguage.gettext("THE PREVIOUS MAP"):LoadMission.maps_titles[get_index-1] );
			text_lock_description.text = LoadLanguage.gettext("COLLECT ALL NOTES TO UNLOCK THIS MAP");
			text_lock_description.Commit();
			ui_locked_container.SetActive(true);
			
			btn_play_collider.enabled = false;
			btn_play_collider.gameObject.SetActive(false);
			
			diary_btn.gameObject.SetActive(false);
			zombieday_btn.gameObject.SetActive(false);
			specialday_btn.gameObject.SetActive(false);
			dailyday_btn.gameObject.SetActive(false);
			if(PlayerPrefs.HasKey("nIAP")){
				btn_NEW_editmision_master.SetActive(false);
			}else{
				btn_editmision.SetActive(false);
			}
			
			
			update_notes();

			// Region 2 needs only itself locked; regions 3 to 5 also need the region before them
			// unlocked, and the price comes from the matching DeadHunter.gold_unlock_map value.
			if(region == 2 && SaveLoadData.loadInt("region_unlocked_2",0) == 0){			
				unlockmap_btn.SetActive(true);	
				unlockpreciotext.text = DeadHunter.gold_unlock_map2+"";
				unlockpreciotext.Commit();
			}else if(region == 3 && SaveLoadData.loadInt("region_unlocked_2",0) == 1 && SaveLoadData.loadInt("region_unlocked_3",0) == 0){			
				unlockmap_btn.SetActive(true);	
				unlockpreciotext.text = DeadHunter.gold_unlock_map3+"";
				unlockpreciotext.Commit();
			}else if(region == 4 && SaveLoadData.loadInt("region_unlocked_3",0) == 1 && SaveLoadData.loadInt("region_unlocked_4",0) == 0){			
				unlockmap_btn.SetActive(true);	
				unlockpreciotext.text = DeadHunter.gold_unlock_map4+"";
				unlockpreciotext.Commit();
			}else if(region == 5 && SaveLoadData.loadInt("region_unlocked_4",0) == 1 && SaveLoadData.loadInt("region_unlocked_5",0) == 0){			
				unlockmap_btn.SetActive(true);	
				unlockpreciotext.text = DeadHunter.gold_unlock_map5+"";
				unlockpreciotext.Commit();
			}else{			
				unlockmap_btn.SetActive(false);
			}
		}
		
		diary_btn.number_region = region;
		zombieday_btn.number_region = region;
		specialday_btn.number_region = region;
		dailyday_btn.number_region = region;

		// Fills LoadMission.last_mission_N_unblocked and the ids_type_mission lists read from here
		// on, so it must run before the type switch.
		LoadMission.busca_misiones_existentes(region);
		diary_btn.button_selected = false;
		zombieday_btn.button_selected = false;
		specialday_btn.button_selected = false;
		dailyday_btn.button_selected = false;
		
		diary_btn.type_mission = 1;
		zombieday_btn.type_mission = 2;
		specialday_btn.type_mission = 3;
		dailyday_btn.type_mission = 4;
		Debug.Log("lasttype selected1:"+LoadMission.last_type_mission_selected);

		//Si no puedes jugar la diaria de este mapa, se selecciona la de tipo 1
		if(SaveLoadData.loadInt("couldplay_daily_"+region, 0) == 0 && LoadMission.last_type_mission_selected == 4){
			LoadMission.last_type_mission_selected = 1;
		}
		//Si ya has ganado la mision cargadada			
		if(LoadMission.last_mission_1_unblocked == DeadHunter.nivel_id_completado && LoadMission.last_type_mission_selected == 1){
			LoadMission.last_type_mission_selected = 2;
		}
		
		// Runs after the type 1 check, so when both current missions equal nivel_id_completado the
		// selection moves from type 1 through 2 to 3.
		if(LoadMission.last_mission_2_unblocked == DeadHunter.nivel_id_completado && LoadMission.last_type_mission_selected == 2){
			LoadMission.last_type_mission_selected = 3;
		}
		Debug.Log("lasttype selected2:"+LoadMission.last_type_mission_selected);
		ui_btn_see_superzombies.SetActive(false);
		ui_btn_see_misiondescription.SetActive(true);
		// Types 2 and 4 also turn off show_admob; type 2 swaps the description button for the
		// superzombies button.
		switch(LoadMission.last_type_mission_selected){
		case 1:
			mission_selected_id = LoadMission.last_mission_1_unblocked; 
			diary_btn.button_selected = true;  
			
			
			
			break;
		case 2: 
			mission_selected_id = LoadMission.last_mission_2_unblocked;  
			zombieday_btn.button_selected = true;
			ui_btn_see_superzombies.SetActive(true);
			ui_btn_see_misiondescription.SetActive(false);
			DeadHunter.show_admob = false;
			
			break;
		case 3: 
			mission_selected_id = LoadMission.last_mission_3_unblocked;  
			specialday_btn.button_selected = true; 
			
			
			break;
		case 4: 
			mission_selected_id = LoadMission.last_mission_4_unblocked;  
			dailyday_btn.button_selected = true;  
			DeadHunter.show_admob = false;
			
			break;
		}
		
		//Cargadata la mission
		LoadMission.carga_mision("",region,LoadMission.last_type_mission_selected, mission_selected_id);
		
		// A type whose last unlocked mission is below 1 shows as blocked with 0 of 0; otherwise
		// the button shows that mission number out of the type's mission count.
		if(LoadMission.last_mission_1_unblocked < 1){
			diary_btn.button_blocked = true;
			diary_btn.number_mission = 0;
			diary_btn.number_total_missions = 0;
		}else{
			diary_btn.button_blocked = false;
			diary_btn.number_mission = LoadMission.last_mission_1_unblocked;
			diary_btn.number_total_missions = LoadMission.ids_type_mission_1.Count;
		}
		
		if(LoadMission.last_mission_2_unblocked < 1){
			zombieday_btn.button_blocked = true;
			zombieday_btn.number_mission = 0;
			zombieday_btn.number_total_missions = 0;
		}else{
			zombieday_btn.button_blocked = false;
			zombieday_btn.number_mission = LoadMission.last_mission_2_unblocked;
			zombieday_btn.number_total_missions = LoadMission.ids_type_mission_2.Count;
		}
		
		if(LoadMission.last_mission_3_unblocked < 1){
			specialday_btn.button_blocked = true;
			specialday_btn.number_mission = 0;
			specialday_btn.number_total_missions = 0;
		}else{
			specialday_btn.button_blocked = false;
			specialday_btn.number_mission = LoadMission.last_mission_3_unblocked;
			specialday_btn.number_total_missions = LoadMission.ids_type_mission_3.Count;
		}
		
		if(LoadMission.last_mission_4_unblocked < 1){
			dailyday_btn.button_blocked = true;
			dailyday_btn.number_mission = 0;
			dailyday_btn.number_total_missions = 0;
		}else{
			dailyday_btn.button_blocked = false;
			dailyday_btn.number_mission = LoadMission.last_mission_4_unblocked;
			dailyday_btn.number_total_missions = LoadMission.ids_type_mission_4.Count;
		}
		
		// Runs after the per-type settings, so a locked region blocks all four buttons whatever
		// those set.
		if(region_unlocked == 0 && region != 1){
			diary_btn.button_blocked = true;
			zombieday_btn.button_blocked = true;
			specialday_btn.button_blocked = true;
			dailyday_btn.button_blocked = true;	
		}
		// Each button redraws only after all its fields above are set.
		diary_btn.update_button();
		zombieday_btn.update_button();
		specialday_btn.update_button();
		dailyday_btn.update_button();
		
		// True for every region except an unlocked region 1; the note backgrounds then copy the
		// sprite ids used by the mission buttons.
		if(region_unlocked == 0 || region != 1){
			note_bg_sprite.spriteId = diary_btn.btn_box_sprite.spriteId;
			foreach(tk2dSprite tsprite in note_bts_bg_sprite){
				tsprite.spriteId = dailyday_btn.btn_box_sprite.spriteId;
			}
		}
		
		switch(LoadMission.last_type_mission_selected){
			case 1:
				mission_max_value = LoadMission.ids_type_mission_1.Count;
			break;
			case 2:
				mission_max_value = LoadMission.ids_type_mission_2.Count;
			break;
			case 3:
				mission_max_value = LoadMission.ids_type_mission_3.Count;
			break;
		}
		
		// Singular text for 1, otherwise the number followed by the plural word.
		string text_zombies = (LoadMission.mission_zombies_objetive == 1 ? LoadLanguage.gettext("one zombie"):LoadMission.mission_zombies_objetive + " "+LoadLanguage.gettext("zombies"));
		string text_deads 	= (LoadMission.human_died_permitted == 1 ? LoadLanguage.gettext("a human dies"):LoadMission.human_died_permitted + " "+LoadLanguage.gettext("humans die"));
		description_mission_text.text = LoadLanguage.gettext("Kill") +" "+ text_zombies+" "+""+" "+""+"";
		description_mission_text.Commit();
		
		int total_reward_mision = LoadMission.mission_reward + LoadMission.mission_zombies_objetive*10+LoadMission.mission_zombies_objetive*30;
		reward_mission_text.text = LoadMission.mission_reward +"";
		reward_mission_text.Commit();
		
		// Hides the previous lent-weapon model before another may be created below.
		if(armamento_prefab){
			armamento_prefab.SetActive(false);
		}
		
		//Si la misssion es armamento cedido
		if(LoadMission.armamento_especifico){	
			// The lent model is loaded from "Prefabs/<prefab name>_menu", shrunk to 0.45 of its
			// size and spun a full turn every 15 seconds; no recommendation tags are built, so the
			// unmet count stays 0.
			ui_armamento_cedido_container.SetActive(true);
			
			
			string ii_prefab = "Prefabs/"+WeaponsManager.arma_prefab_name[LoadMission.temporal_arma_cedida_id] + "_menu";
			armamento_prefab = Instantiate(Resources.Load(ii_prefab), ui_armamento_pos.position, Quaternion.Euler(new Vector3(13,-183,-5))) as GameObject;
			armamento_prefab.transform.localScale = 0.45f*armamento_prefab.transform.localScale;
			armamento_prefab.SetActive(true);
			iTween.RotateAdd(armamento_prefab,iTween.Hash("y",360,"time",15,"easetype","linear","looptype",iTween.LoopType.loop));
			
			ui_recommended_container.SetActive(false);
			armamento_cedido_name_text.text = WeaponsManager.arma_name[LoadMission.temporal_arma_cedida_id];
			armamento_cedido_name_text.Commit();
			
			no_recomended_values = 0;
			
			WeaponsManager.update_parameters_arma_cedida();
			
			foreach(ProgressBarSelected abarras_arma_cedida in barras_arma_cedida){
				abarras_arma_cedida.updateValues();
			}
		}else{
			// Starts from the primary weapon and switches to the secondary only for mission type 3
			// that has a helicopter or more than 2 zombies as objective.
			WeaponsManager.id_arma_selected = WeaponsManager.id_arma_primaria;
			if(LoadMission.helicopter > 0 || LoadMission.mission_zombies_objetive > 2){
				if(LoadMission.mission_type == 3){
					WeaponsManager.id_arma_selected = WeaponsManager.id_arma_secundaria;	
				}
			}
			
			WeaponsManager.update_parameters_selected();		
			
			ui_armamento_cedido_container.SetActive(false);
			ui_recommended_container.SetActive(true);
			if(armamento_prefab){
				armamento_prefab.SetActive(false);
			}

			
			// Cleared here and set again at the end only when a better weapon is found.
			LoadMission.mission_recomended_weapon = 0;
			
			no_recomended_values = 0;
			// Old tags are destroyed while the list object is kept; the unmet list is replaced
			// with a new one.
			if(ui_recomended.Count > 0){
				foreach(GameObject ui_item in ui_recomended){
					Destroy(ui_item);
				}
			}else{
				ui_recomended = new List<GameObject>();
			}
			
			ui_NOT_recomended = new List<GameObject>();
			
			// The template is enabled while it is cloned so the clones start active, then disabled
			// again once all tags are built.
			ui_recomended_obj_template.SetActive(true);
			
			Vector3 start_position = ui_recomended_obj_template.transform.position;
				
			// The first tag sits at the template's position and each later one 20 units to its
			// right; if power is skipped, stability still moves to +20.
			if(LoadMission.mission_recomended_power > 0){
				create_recomended_tag(start_position,"ui_rec_power","POTENCIA",LoadMission.mission_recomended_power, WeaponsManager.selected_actual_power, "");
			}
			
			if(LoadMission.mission_recomended_stability > 0){
				start_position = start_position + new Vector3(20,0,0);
				// Stability is compared against 100 minus twice the weapon's stability, so a
				// stability of 10 gives 80 and meets a required 75%.
				create_recomended_tag(start_position,"ui_rec_stability","ESTABILIDAD",LoadMission.mission_recomended_stability,100-(WeaponsManager.selected_actual_stability)*2, "%");
			}
			
			if(LoadMission.mission_recomended_zoom > 0){
				start_position = start_position + new Vector3(20,0,0);
				// Both zoom values pass through the same formula; with zoom_max_value 60, a
				// required 20 gives 20 and a weapon zoom of 30 gives 15, so the tag fails.
				float rec_min = (DeadHunter.zoom_max_value - LoadMission.mission_recomended_zoom)*0.5f;
				float val = (DeadHunter.zoom_max_value - WeaponsManager.selected_actual_zoom)*0.5f;
				create_recomended_tag(start_position,"ui_rec_zoom","ZOOM",rec_min,val, "x");
			}
			
			if(LoadMission.mission_recomended_capacity > 0){
				start_position = start_position + new Vector3(20,0,0);
				create_recomended_tag(start_position,"ui_rec_capacidad","CAPACIDAD",LoadMission.mission_recomended_capacity, WeaponsManager.selected_actual_capacity, "");
			}
			
			// The heading says "recommended" or "mandatory" and marks which weapon, primary or
			// secondary, is in use.
			if(LoadMission.mission_recomended_obligatorio == 0){
				if(WeaponsManager.id_arma_selected == WeaponsManager.id_arma_primaria){
					ui_equiporecomendado.text = LoadLanguage.gettext("EQUIPO RECOMENDADO");
					icon_weapon_primary.SetActive(true);
					icon_weapon_secundary.SetActive(false);
				}else{
					ui_equiporecomendado.text = LoadLanguage.gettext("ARMA SECUNDARIA RECOMENDADA");
					icon_weapon_primary.SetActive(false);
					icon_weapon_secundary.SetActive(true);
				}
			}else{
				ui_equiporecomendado.text = LoadLanguage.gettext("EQUIPO OBLIGATORIO");
				icon_weapon_primary.SetActive(true);
				icon_weapon_secundary.SetActive(false);
			}
			ui_equiporecomendado.Commit();
			
			ui_recomended_obj_template.SetActive(false);
		}
		
		// Shared globally so the start-of-game log line can report the unmet count.
		DeadHunter.not_recomended_requeriments_weapon  = no_recomended_values;
		
		btn_improve_weapon.SetActive(false);
		btn_show_best_Weapon.SetActive(false);
		
		if(no_recomended_values > 0){

			// Asks WeaponsManager for a weapon meeting all four requirements, then compares its
			// orden_listado_arma rank with the rank of the weapon in use.
			int arma_recommended = WeaponsManager.idweapon_minimum_requeriments(LoadMission.mission_recomended_power, LoadMission.mission_recomended_stability, LoadMission.mission_recomended_capacity,LoadMission.mission_recomended_zoom);

			int grade = WeaponsManager.orden_listado_arma[WeaponsManager.id_arma_primaria];
			if(WeaponsManager.id_arma_selected ==  WeaponsManager.id_arma_secundaria){
				grade = WeaponsManager.orden_listado_arma[WeaponsManager.id_arma_secundaria];
			}
			// A higher-ranked weapon shows its name and the shop button and is stored as the
			// recommended weapon; otherwise the improve button is shown instead.
			if(WeaponsManager.orden_listado_arma[arma_recommended] > grade){
				
				btn_show_best_Weapon.SetActive(true);
				
				recommended_weapon_text.text = WeaponsManager.arma_name[WeaponsManager.id_arma.IndexOf(arma_recommended)]+"";
				recommended_weapon_text.Commit();
				Debug.Log("show best weapon:"+arma_recommended);
				LoadMission.mission_recomended_weapon = arma_recommended;
			}else{
				btn_improve_weapon.SetActive(true);	
				LoadMission.mission_recomended_weapon = 0;	
			}
		}
	}

	/// <summary>
	/// Clones the template under the same parent, shows the translated title and the value with its
	/// suffix, and marks the tag met when valor ≤ valorAcomparar.
	/// </summary>
	void create_recomended_tag(Vector3 initialpos, string name, string title, float valor, float valorAcomparar, string extratext){		
		GameObject ui_rec_element = Instantiate(ui_recomended_obj_template, initialpos,Quaternion.identity) as GameObject;
		ui_rec_element.name = name;
		ui_rec_element.transform.parent = ui_recomended_obj_template.transform.parent;
		
		Transform ui_text = ui_rec_element.transform.Find("ui_text");
		tk2dTextMesh ui_text_tk2d = ui_text.GetComponent<tk2dTextMesh>(); 
		ui_text_tk2d.text = LoadLanguage.gettext(title);
		ui_text_tk2d.Commit();

		Transform ui_value = ui_rec_element.transform.Find("ui_value");
		tk2dTextMesh ui_value_tk2d = ui_value.GetComponent<tk2dTextMesh>(); 
		ui_value_tk2d.text = valor+extratext;
		ui_value_tk2d.Commit();
		
		// For example, required power 30 against a weapon power of 25 fails, showing the tag in
		// red and raising no_recomended_values to 1.
		if(valor <= valorAcomparar){
			Transform ui_ok 			= ui_rec_element.transform.Find("ui_ok");
			Renderer ui_ok_tk2d 		= ui_ok.GetComponent<Renderer>(); 
			ui_ok_tk2d.enabled = true;
			
			ui_value_tk2d.color = new Color(1,1,1,1);
			ui_text_tk2d.color = new Color(1,1,1,1);
		}else{
			Transform ui_no 			= ui_rec_element.transform.Find("ui_no");
			Renderer ui_no_tk2d 		= ui_no.GetComponent<Renderer>(); 
			ui_no_tk2d.enabled = true;
			no_recomended_values ++;
			ui_NOT_recomended.Add(ui_rec_element);
			
			ui_value_tk2d.color = new Color(1,0,0,1);
			ui_text_tk2d.color = new Color(1,0,0,1);
			
		}
		// Every tag, met or not, is tracked here so the next update_mission can destroy it.
		ui_recomended.Add(ui_rec_element);
		
	}
	
	
	/// <summary>
	/// Selects diary missions unless a popup is open or the current diary mission equals
	/// nivel_id_completado; the choice is saved per region.
	/// </summary>
	void press_diary_days(){
		
		if(DeadHunter.is_ui_window_opened==true)
			return;
		
		if(LoadMission.last_mission_1_unblocked == DeadHunter.nivel_id_completado){
			return;
		}
		
		ui_btn_see_superzombies.SetActive(false);
		ui_btn_see_misiondescription.SetActive(true);
		LoadMission.last_type_mission_selected = 1;
		SaveLoadData.saveInt("last_type_mission_selected" + region, 1);
		
		diary_btn.button_selected = true;
		specialday_btn.button_selected = false;
		zombieday_btn.button_selected = false;
		dailyday_btn.button_selected = false;
		update_mission();
	}
	
	/// <summary>
	/// Special days can be selected only while their button is not blocked.
	/// </summary>
	void press_special_days(){
		
		if(DeadHunter.is_ui_window_opened==true)
			return;
		
		if(LoadMission.last_mission_3_unblocked == DeadHunter.nivel_id_completado){
			return;
		}
		
		//Si la sección esta desbloqueada...
		if(specialday_btn.button_blocked == false){
			ui_btn_see_superzombies.SetActive(false);
			ui_btn_see_misiondescription.SetActive(true);
			LoadMission.last_type_mission_selected = 3;
			SaveLoadData.saveInt("last_type_mission_selected" + region, 3);
			
			diary_btn.button_selected = false;
			specialday_btn.button_selected = true;
			zombieday_btn.button_selected = false;
			dailyday_btn.button_selected = false;
			
			update_mission();
		}
	}
	
	/// <summary>
	/// Zombie days also switch the description button for the superzombies button.
	/// </summary>
	void press_zombies_days(){
		
		if(DeadHunter.is_ui_window_opened==true)
			return;
		
		if(LoadMission.last_mission_2_unblocked == DeadHunter.nivel_id_completado){
			return;
		}
		
		if(zombieday_btn.button_blocked == false){
			ui_btn_see_superzombies.SetActive(true);
			ui_btn_see_misiondescription.SetActive(false);
			LoadMission.last_type_mission_selected = 2;
			SaveLoadData.saveInt("last_type_mission_selected" + region, 2);
			
			diary_btn.button_selected = false;
			specialday_btn.button_selected = false;
			zombieday_btn.button_selected = true;
			dailyday_btn.button_selected = false;
			
			update_mission();		
		}
	}
	
	/// <summary>
	/// Daily missions also need the button's couldplay flag, in addition to the completion and
	/// blocked checks.
	/// </summary>
	void press_daily_days(){
		
		if(DeadHunter.is_ui_window_opened==true)
			return;
		
		if(LoadMission.last_mission_4_unblocked == DeadHunter.nivel_id_completado){
			return;
		}
		
		if(dailyday_btn.couldplay == false){
			return;
		}
		
		if(dailyday_btn.button_blocked == false){
			ui_btn_see_superzombies.SetActive(false);
			ui_btn_see_misiondescription.SetActive(true);
			LoadMission.last_type_mission_selected = 4;
			SaveLoadData.saveInt("last_type_mission_selected" + region, 4);
			
			diary_btn.button_selected = false;
			specialday_btn.button_selected = false;
			zombieday_btn.button_selected = false;
			dailyday_btn.button_selected = true;
			
			update_mission();		
		}
	}
	
	void press_unlockMap(){

		if(DeadHunter.ALLOW_LOGGER){
			ScreenCapture.logger_add_line("PULSAS DESBLOQUEAR REGION CON ORO");
		}

		// Defaults to the region 2 price and region 1; the chain below matches the one that shows
		// the unlock button in update_mission.
		int necessary_gold = DeadHunter.gold_unlock_map2;
		
		int gold=SaveLoadData.loadInt("gold",0);
		
		int region_to_unlock = 1;
		
		if(region == 2 && SaveLoadData.loadInt("region_unlocked_2",0) == 0){
			necessary_gold = DeadHunter.gold_unlock_map2;
			region_to_unlock = 2;
		}else if(region == 3 && SaveLoadData.loadInt("region_unlocked_2",0) == 1 && SaveLoadData.loadInt("region_unlocked_3",0) == 0){
			necessary_gold = DeadHunter.gold_unlock_map3;
			region_to_unlock = 3;
		}else if(region == 4 && SaveLoadData.loadInt("region_unlocked_3",0) == 1 && SaveLoadData.loadInt("region_unlocked_4",0) == 0){
			necessary_gold = DeadHunter.gold_unlock_map4;
			region_to_unlock = 4;
		}else if(region == 5 && SaveLoadData.loadInt("region_unlocked_4",0) == 1 && SaveLoadData.loadInt("region_unlocked_5",0) == 0){
			necessary_gold = DeadHunter.gold_unlock_map5;
			region_to_unlock = 5;
		}
		
		
		// With enough gold and a gold controller present, the coins are taken, the region is
		// unlocked and selected, and the missions scene is reloaded so Start rebuilds the screen
		// from the saved data.
		if(gold >= necessary_gold){
			goldcontrol goldcontrol_item = FindObjectOfType<goldcontrol>();
			if(goldcontrol_item){
				goldcontrol_item.restacoins(necessary_gold,false);
				SaveLoadData.saveInt("region_unlocked_"+region_to_unlock,1);
				SaveLoadData.saveInt("last_map_selected",region_to_unlock);
				Metricas.flurry_logUnlockMapGold(region_to_unlock);
				if(DeadHunter.sendGA){
					string value_ga = ""+region_to_unlock;
				}
				SceneManager.LoadScene("missions");
			}
		}else{
			// Without enough gold, the in-app store is opened with page argument 2.
			GameObject store_item = Instantiate(Resources.Load("Prefabs/uiIAPurchases")) as GameObject;
			DHStorekit aDHStorekit = store_item.GetComponent<DHStorekit>();
			if(aDHStorekit){
				
				aDHStorekit.pre_load_store(2,null);
			}
		}
	}
	
	public void play(){
		
		// Checks run in order: hearts saved in encrypted prefs, an open popup, a locked region
		// other than region 1.
		if(EncryptedPlayerPrefs.GetInt("actual_hearts") <= 0){
			print("---------actual_hearts------");
			return;
		}
		
		if(DeadHunter.is_ui_window_opened==true)
			return;
		
		if(region_unlocked == 0 && region != 1){
			return;
		}
		
		
		
		heartscontrol = FindObjectOfType<HeartsControl>().GetComponent<HeartsControl>();
		
		// presstoplay on the hearts controller and pressplay here both stop a second start while
		// the first is loading.
		if(heartscontrol.presstoplay == false){
			if(heartscontrol.actual_hearts > 0){
				if(pressplay == false){
					
					// Unmet requirements show a warning box and never start the game; the box
					// depends on whether the equipment is mandatory and whether the weapon's
					// maximum damage reaches the required power.
					if(no_recomended_values > 0){
						float val = WeaponsManager.damageShoot_max[WeaponsManager.id_arma_primaria];
						if(LoadMission.mission_recomended_obligatorio == 1){							
							if(val >= LoadMission.mission_recomended_power){
								GameObject ui_box_temp = Instantiate(ui_box_recomended) as  GameObject;
							}else{
								GameObject ui_box_temp = Instantiate(ui_box_obligatoriobetterweapon) as  GameObject;
							}
						}else{
							// For recommended equipment, the secondary weapon's damage is used
							// when the secondary is selected.
							if(WeaponsManager.id_arma_selected == WeaponsManager.id_arma_secundaria){
								val = WeaponsManager.damageShoot_max[WeaponsManager.id_arma_secundaria];
								
							}						
							if(val >= LoadMission.mission_recomended_power){
								GameObject ui_box_temp = Instantiate(ui_box_accept) as  GameObject;
							}else{
								GameObject ui_box_temp = Instantiate(ui_box_aceptar_con_shop) as  GameObject;
							}
						}

						return;
					}
					//MODO DIARIO
					if(LoadMission.last_type_mission_selected == 4){
						//CHECKEAR SI PUEDES JUGAR
						if(SaveLoadData.loadInt("couldplay_daily_"+region, 0) == 0){
							return;
						}
						
						SaveLoadData.saveInt("couldplay_daily_"+region, 0);	
						int partidasjugadas = SaveLoadData.loadInt("partidasjugadas_"+region, 0);
						SaveLoadData.saveInt("last_partidasjugadas_"+LoadMission.mission_map,partidasjugadas);
					}
					
					DeadHunter.MODE_LEVEL_EDITOR = false;
					pressplay = true;
					heartscontrol.presstoplay = true;
					// A heart is spent now and the scene loads 0.75 s later; the popup flag blocks
					// the other buttons in between.
					heartscontrol.delete_heart();
					Invoke("load_game_scene",0.75f);
					DeadHunter.is_ui_window_opened = true;
					btn_play.color = new Color(1,1,1,0.3f);
					
					loadinggame = true;
					// Counts presses of play in PlayerPrefs across sessions.
					int clics = PlayerPrefs.GetInt("clics",0);
					PlayerPrefs.SetInt("clics",clics+1);
					
					DeadHunter.partidasjugadas ++;

					if(DeadHunter.ALLOW_LOGGER == true){
						ScreenCapture.logger_add_line("START "+Metricas.formatMission(LoadMission.mission_map, LoadMission.mission_type, LoadMission.number_mission)+" REQ NO CUMPLIDOS: "+DeadHunter.not_recomended_requeriments_weapon);
					}
				}
			}else{
				string[] mOptions = new string[] {"Close"};
				string msg = LoadLanguage.gettext("You need more hearts to play");
				// With no hearts left, the hearts controller shows its prompt for more energy.
				heartscontrol.show_more_energy();
				if(DeadHunter.ALLOW_LOGGER == true){
					ScreenCapture.logger_add_line("QUIERES JUGAR PERO NO TIENES MAS VIDAS");
				}
			}
		}
	}
	
	/// <summary>
	/// Opens the shop with its best-weapon flag set; ignored once the game is loading.
	/// </summary>
	private void show_best_weapon(){
		if(loadinggame)
			return;
		DeadHunter.shop_show_best_weapon = true;
		
	 	SceneManager.LoadScene("tienda");
	}
	
	
	/// <summary>
	/// Opens the notes popup with the current show_note_unlocked value.
	/// </summary>
	private void show_notes(){
		DeadHunter.is_ui_window_opened = true;
		GameObject notes_item = Instantiate(Resources.Load("Prefabs/notes")) as GameObject;
	}
	
	private void load_game_scene(){
		string scenename = "room";
		print("LoadMission.scenename----------------"+LoadMission.scenename);
		// Uses the mission's scene name, or "room" when it is null or empty.
		if(LoadMission.scenename != "" && LoadMission.scenename != null){
			scenename = LoadMission.scenename;
		}

		// With a loader the loader handles the switch; without one the scene loads asynchronously
		// and Update reports progress on the play button.
		if(myloader){
			myloader.LoadScene(scenename);
		}else{
    		async = Application.LoadLevelAsync(scenename);
		}
	}

 	IEnumerator Load() {
        yield return async;
    }
	
	/// <summary>
	/// Opens the weapon-upgrade scene unless the game is already loading.
	/// </summary>
	private void load_mejora_scene(){
		
		if(loadinggame)
			return;
		
	 	SceneManager.LoadScene("improveweapon");
	}
	
	/// <summary>
	/// Back on a locked region other than region 1 steps to the previous region instead of leaving;
	/// otherwise returns to the main scene.
	/// </summary>
	void atras(){
		if(DeadHunter.is_ui_window_opened==true)
			return;
		
		if(loadinggame)
			return;
			
		if(SaveLoadData.loadInt("region_unlocked_" + region, 0) == 0 && region != 1){
			previous_region();
		}else{
		 	SceneManager.LoadScene("main");
		}
	}
	
	void load_mymissions(){
		SceneManager.LoadScene("ServerMaps");
	}

	void open_purchaseEditor(){
		GameObject purchase_item = Instantiate(Resources.Load("Prefabs/ui_banner_editorPack")) as GameObject;
	}
	
	void load_zombies_room(){
		SceneManager.LoadScene("zombies");
	}
	
	/// <summary>
	/// Sets the preview flags with the current region so the loaded room can tell it is in preview
	/// mode.
	/// </summary>
	private void load_scenepreview(){

		DeadHunter.MODE_SCENEPREVIEW = true;
		DeadHunter.SCENEPREVIEW = region;
		if(DeadHunter.sendGA){
		}
		// Region 1's scene is room, the others' room<region>.
		SceneManager.LoadScene(region == 1 ? "room" : "room"+region);
	}
	
	/// <summary>
	/// Seconds from the Unix epoch to mytime; milliseconds are dropped and times before the epoch
	/// give negative values.
	/// </summary>
	private long convert_seconds(DateTime mytime){
		
	  DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, 0);
		
      TimeSpan span = mytime -  epoch ;
			
      // Days is cast to long before the multiply so large day counts cannot overflow int; for
      // example 1 day, 2 h, 3 min and 4 s gives 86400+7200+180+4 = 93784.
      return (long)span.Days*86400+span.Hours*3600+span.Minutes*60+span.Seconds ;
	}
}
