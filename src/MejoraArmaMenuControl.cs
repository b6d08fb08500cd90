/*
 * Drives the weapon upgrade screen. It spawns display models of the primary and secondary weapons,
 * slides the chosen one into view, and fills labels, progress bars and buttons from the static
 * WeaponsManager data for WeaponsManager.id_arma_selected. Swipes and
 * show_firstweapon/show_secondweapon change that id, then refresh the texts and the wait/buy
 * panels, so the id has to be set before either refresh. Coin purchases schedule a timed upgrade
 * through saved future_weapon_* keys and CheckUpgradeWeapons, and gold purchases finish a pending
 * upgrade early at a price scaled by its remaining time. A failed balance check opens the store
 * prefab instead.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Start and update_show_hide_buttons dereference the CheckUpgradeWeapons found in the scene, the
/// hide positions and every assigned UI reference, so each must be set in the scene.
/// </summary>
public class MejoraArmaMenuControl : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake to the most recently awoken instance, which gives other scripts static access
	/// to this screen.
	/// </summary>
	public static MejoraArmaMenuControl instence;

	/// <summary>
	/// Duration of every weapon slide tween on this screen; each tween also waits a fixed 0.1 s
	/// delay before starting.
	/// </summary>
	public const float ANIM_TIME_SECONDS   = 0.5f;
	
	/// <summary>
	/// When a weapon slides out, only the x of these positions is used; the initial spawn in Start
	/// uses the full position.
	/// </summary>
	public Transform PrimaryWeaponHidePos, SecondWeaponHidePos;
	
	public GameObject LeftArrow, RightArrow;
	
	/// <summary>
	/// The model currently centred. The show_* methods tween it out before reassigning it to the
	/// incoming model.
	/// </summary>
	public GameObject arma_selected;
	/// <summary>
	/// Only arma_pos_ref.position.x is read here, as the target x for the weapon being shown.
	/// </summary>
	public Transform arma_pos_ref,arma_pos_ref_canon,arma_pos_ref_mira;
	public iTween.EaseType default_ease;

	public tk2dTextMesh ui_weapon_name;

	public tk2dTextMesh ui_power_value,ui_maxzoom_value,ui_stability_value,ui_capacity_value,ui_infrared_value;

	public tk2dTextMesh ui_max_power_value,ui_max_capacity_value,ui_max_stability_value,ui_max_zoom_value;
	
	public tk2dTextMesh ui_upgrade_power_text,ui_upgrade_capacity_text,ui_upgrade_stability_text,ui_upgrade_zoom_text;
	
	public ProgressBar ui_bar_power,ui_bar_capacity,ui_bar_stability,ui_bar_zoom;

	/// <summary>
	/// Labels inside the upgrade buttons that show the coin cost of the next level; their parent
	/// objects are hidden once a stat reaches DeadHunter.num_max_status.
	/// </summary>
	public tk2dTextMesh bt_upgrade_power,bt_upgrade_stability,bt_upgrade_zoom,bt_upgrade_capacity;

	/// <summary>
	/// Paired panels per stat: the plain one holds the buy button, the ui_wait_* one holds the
	/// countdown and finish-now price; update_show_hide_buttons leaves exactly one of each pair
	/// active.
	/// </summary>
	public GameObject ui_power, ui_capacity,ui_stability,ui_zoom,ui_wait_power, ui_wait_capacity,ui_wait_stability,ui_wait_zoom;

	int status_upgrade_power = 0;
	int status_upgrade_stability = 0;
	int status_upgrade_zoom = 0;
	int status_upgrade_capacity = 0;
	
	public moneycontrol moneycontroller;
	
	public GameObject uiuppermenu_prefab;

	/// <summary>
	/// Found in Start. Its parallel lists weapon_id, weapon_mejora and weapon_future_status
	/// describe pending upgrades, and it answers the timeRemain queries used for gold pricing.
	/// </summary>
	private CheckUpgradeWeapons checkupgradeweapons;

	public GameObject ui_wait;
	public tk2dTextMesh waittimetext,upgradegoldnowtext;
	public tk2dTextMesh txttime_power,txttime_capacity,txttime_stability,txttime_zoom;
	public tk2dTextMesh txtcountergold_power,txtcountergold_capacity,txtcountergold_stability,txtcountergold_zoom;

	public changeTextconditional texto_change;
	public GameObject ui_iap_prefab;
	private float xDeg;
	private float yDeg;
	
	/// <summary>
	/// Both models are spawned once in Start and kept for the screen's lifetime; only their x
	/// positions change afterwards.
	/// </summary>
	private GameObject primaryWeapon;
	private GameObject secondaryWeapon;
	
	/// <summary>
	/// Runs before any Start, so the metrics file is loaded at most once per process (guarded by
	/// the static flag) and the UI-window flag is cleared; left true, that flag would make OnSwipe
	/// return early.
	/// </summary>
	void Awake(){
		instence = this;
		if(!Metricas.estadisticas_fileloaded) Metricas.estadisticas_load_from_file();

		LoadLanguage.check_language();
		DeadHunter.is_ui_window_opened = false;
	}
	
	// Use this for initialization
	void Start () {
		
		// Must be found before update_show_hide_buttons runs at the end of Start, which loops over
		// its lists.
		checkupgradeweapons = GameObject.FindObjectOfType<CheckUpgradeWeapons>();

		DeadHunter.ultima_pantalla_visitada="ImproveWeapon Screen";
		DeadHunter.hasupdateeweapon=true;
		
		GameObject cab_0 = GameObject.Find("UIUpperMenu");
		// Spawns the shared top menu only when no object named UIUpperMenu is found in the scene.
		if(!cab_0)  Instantiate(uiuppermenu_prefab);
		
		if(!moneycontroller) moneycontroller = GameObject.FindObjectOfType<moneycontrol>();
		
		// Weapon data is loaded when it has not been loaded yet or no weapon is selected (-1); the
		// saved selection defaults to weapon 1.
		if (!WeaponsManager.weapons_loaded || WeaponsManager.id_arma_selected ==-1 ) {
			WeaponsManager.Load_armas();
			WeaponsManager.id_arma_selected = SaveLoadData.loadInt("id_arma_selected",1);
		}

		// A selection whose unlocked key is missing or 0 falls back to the primary weapon, so a
		// locked weapon is replaced by the primary one.
		if(SaveLoadData.loadInt("weapon_"+WeaponsManager.id_arma_selected+"_unlocked",0)==0){
			WeaponsManager.id_arma_selected= WeaponsManager.id_arma_primaria;
		}
		Debug.Log("arma cargada:"+WeaponsManager.id_arma_selected+"  -  "+WeaponsManager.arma_name[WeaponsManager.id_arma_selected]);

		// Menu models come from Resources/Prefabs/<prefab name>_menu and are placed at their hide
		// positions with a fixed rotation; the built path must match an existing resource.
		string wp0=("Prefabs/"+ WeaponsManager.arma_prefab_name[WeaponsManager.id_arma_primaria] +"_menu");
		primaryWeapon = Instantiate(Resources.Load(wp0), PrimaryWeaponHidePos.position, Quaternion.Euler(new Vector3(9,223,16))) as GameObject;
		string wp1=("Prefabs/"+ WeaponsManager.arma_prefab_name[WeaponsManager.id_arma_secundaria] +"_menu");
		secondaryWeapon = Instantiate(Resources.Load(wp1), SecondWeaponHidePos.position, Quaternion.Euler(new Vector3(9,223,16))) as GameObject;
		
		// Any selection other than the primary is treated as the secondary model.
		if( WeaponsManager.id_arma_selected==WeaponsManager.id_arma_primaria){
			arma_selected= primaryWeapon;
		}else{
			arma_selected= secondaryWeapon;
		}
		
		// Only the x coordinate is tweened, sliding the selected model from its hide position to
		// the centre.
		iTween.MoveTo(arma_selected, iTween.Hash( "x", arma_pos_ref.position.x, "time", ANIM_TIME_SECONDS,"delay",0.1f,"easetype",default_ease));

		update_show_hide_buttons();
		updateWeaponTexts();
		check_tutorial();
		if(DeadHunter.ALLOW_LOGGER)ScreenCapture.logger_add_line("MENU MEJORAR ARMA");
	}

	/// <summary>
	/// Receives FingerGestures swipe events and ignores them while a UI window is open. A right
	/// swipe returns to the primary weapon and a left swipe goes to the secondary, each only from
	/// the other weapon, so repeated swipes do not replay the tween on the model already centred.
	/// </summary>
	private void OnSwipe(SwipeGesture gesture){
		if(DeadHunter.is_ui_window_opened) return;
		if (gesture.Direction == FingerGestures.SwipeDirection.Right) {
			if( WeaponsManager.id_arma_selected == WeaponsManager.id_arma_secundaria)show_firstweapon();
		}else if (gesture.Direction == FingerGestures.SwipeDirection.Left) {
			if(WeaponsManager.id_arma_selected == WeaponsManager.id_arma_primaria)show_secondweapon();
		}
	}

	/// <summary>
	/// Shows the improve tutorial once. The flag key is deleted only when the spawned prefab has a
	/// ModeTutorial, so a prefab without one leaves the flag in place for the next visit.
	/// </summary>
	void check_tutorial(){
		if(!SaveLoadData.exist("show_improve_tutorial")) return;
		GameObject tutorial_go = Instantiate(Resources.Load("Prefabs/MODE_TUTORIAL")) as GameObject;
		tutorial_go.name="MODE_TUTORIAL";
		ModeTutorial mT = tutorial_go.GetComponent<ModeTutorial>();
		if(mT){
			SaveLoadData.deleteKey("show_improve_tutorial");
			mT.ActivarTutorialImprove();
		}
	}

	void Update () {
		
	}

	/// <summary>
	/// Order matters here. The id is set first because both refresh calls read it, and the outgoing
	/// tween targets arma_selected before it is reassigned. The secondary slides to
	/// SecondWeaponHidePos x while the primary slides to the centre, and both start after the same
	/// 0.1 s delay.
	/// </summary>
	public void show_firstweapon(){
		WeaponsManager.id_arma_selected = WeaponsManager.id_arma_primaria;
		iTween.MoveTo(arma_selected, iTween.Hash( "x", SecondWeaponHidePos.position.x, "time", ANIM_TIME_SECONDS,"delay",0.1f,"easetype",default_ease));

		arma_selected = primaryWeapon;
		iTween.MoveTo(arma_selected, iTween.Hash( "x", arma_pos_ref.position.x, "time", ANIM_TIME_SECONDS,"delay",0.1f,"easetype",default_ease));
		updateWeaponTexts();
		update_show_hide_buttons();
	}
	
	/// <summary>
	/// Mirror of show_firstweapon: the outgoing primary slides to PrimaryWeaponHidePos x and the
	/// secondary moves to the centre.
	/// </summary>
	public void show_secondweapon(){
		WeaponsManager.id_arma_selected = WeaponsManager.id_arma_secundaria;
		iTween.MoveTo(arma_selected, iTween.Hash( "x", PrimaryWeaponHidePos.position.x, "time", ANIM_TIME_SECONDS,"delay",0.1f,"easetype",default_ease));
		arma_selected = secondaryWeapon;
		iTween.MoveTo(arma_selected, iTween.Hash( "x", arma_pos_ref.position.x, "time", ANIM_TIME_SECONDS,"delay",0.1f,"easetype",default_ease));
		updateWeaponTexts();
		update_show_hide_buttons();
	}
	
	
	/// <summary>
	/// Refreshes every stat row for the selected weapon: the current value label, the progress bar
	/// at the current level, a yellow marker for the level the mission needs, and the weapon's
	/// maximum value.
	/// </summary>
	public void updateWeaponTexts(){

		ui_weapon_name.text= WeaponsManager.arma_name[WeaponsManager.id_arma_selected] + string.Empty;
		ui_weapon_name.Commit();
		//Load META
		WeaponsManager.update_parameters_selected();

		texto_change.UpdateText();

		// The selected_* values read from here on were recomputed for the current id by
		// update_parameters_selected just above, so that call has to stay first. Each button shows
		// the coin cost of going from the current level to the next.
		bt_upgrade_power.text = WeaponsManager.mejora_power_selected( WeaponsManager.selected_status_upgrade_power )+ string.Empty;
		bt_upgrade_power.Commit();
		bt_upgrade_stability.text = WeaponsManager.mejora_stability_selected( WeaponsManager.selected_status_upgrade_stability ) + string.Empty;
		bt_upgrade_stability.Commit();
		bt_upgrade_zoom.text = WeaponsManager.mejora_zoom_selected(WeaponsManager.selected_status_upgrade_zoom)+ string.Empty;
		bt_upgrade_zoom.Commit();
		bt_upgrade_capacity.text = WeaponsManager.mejora_capacity_selected( WeaponsManager.selected_status_upgrade_capacity ) + string.Empty;
		bt_upgrade_capacity.Commit();

		// At or above DeadHunter.num_max_status the whole button (its parent) is hidden, because
		// there is no next level to buy.
		if( WeaponsManager.selected_status_upgrade_power >= DeadHunter.num_max_status ){
			bt_upgrade_power.transform.parent.gameObject.SetActive(false);
		}else{
			bt_upgrade_power.transform.parent.gameObject.SetActive(true);
		}
		if( WeaponsManager.selected_status_upgrade_stability >= DeadHunter.num_max_status ){
			bt_upgrade_stability.transform.parent.gameObject.SetActive(false);
		}else{
			bt_upgrade_stability.transform.parent.gameObject.SetActive(true);
		}
		if( WeaponsManager.selected_status_upgrade_zoom >= DeadHunter.num_max_status ){
			bt_upgrade_zoom.transform.parent.gameObject.SetActive(false);
		}else{
			bt_upgrade_zoom.transform.parent.gameObject.SetActive(true);
		}
		if( WeaponsManager.selected_status_upgrade_capacity >= DeadHunter.num_max_status ){
			bt_upgrade_capacity.transform.parent.gameObject.SetActive(false);
		}else{
			bt_upgrade_capacity.transform.parent.gameObject.SetActive(true);
		}

		ui_power_value.text = WeaponsManager.selected_actual_power + string.Empty;
		ui_power_value.Commit();
		ui_bar_power.updateBar(WeaponsManager.selected_status_upgrade_power);
			// For the secondary weapon the yellow "needed" marker is zeroed unless
			// LoadMission.mission_type is 3; the same rule repeats for every stat below.
			if(WeaponsManager.id_arma_selected==WeaponsManager.id_arma_secundaria && LoadMission.mission_type!=3){
				ui_bar_power.updateBarYellow(0);
			}else{
				ui_bar_power.updateBarYellow( WeaponsManager.status_power_needed() );
			}
		ui_max_power_value.text = string.Empty + WeaponsManager.damageShoot_max[WeaponsManager.id_arma_selected] + string.Empty;
		ui_max_power_value.Commit();

		//ZOOM
		float valuezoom = (DeadHunter.zoom_max_value-WeaponsManager.selected_actual_zoom)*0.5f;
		// Zoom is shown as half the distance below DeadHunter.zoom_max_value. For example, a
		// maximum of 20 and a current value of 14 give (20-14)*0.5 = 3, formatted with one decimal
		// as "3.0x".
		ui_maxzoom_value.text = valuezoom.ToString("n1")+"x";
		ui_maxzoom_value.Commit();
		ui_bar_zoom.updateBar(WeaponsManager.selected_status_upgrade_zoom);
		// Without a recommended mission zoom the zoom marker is not updated at all and keeps
		// whatever it last showed, unlike the other three bars.
		if(LoadMission.mission_recomended_zoom!=0){
			if(WeaponsManager.id_arma_selected==WeaponsManager.id_arma_secundaria && LoadMission.mission_type!=3){
				ui_bar_zoom.updateBarYellow(0);
			}else{
				ui_bar_zoom.updateBarYellow( WeaponsManager.status_zoom_needed() );
			}
		}

		// The same halving applies to the weapon's zoom_max, so a lower stored zoom value reads as
		// a larger magnification.
		float max_zoom_value = (DeadHunter.zoom_max_value - WeaponsManager.zoom_max[WeaponsManager.id_arma_selected])*0.5f;
		ui_max_zoom_value.text = string.Empty + max_zoom_value.ToString("n1")+"x";
		ui_max_zoom_value.Commit();
		//ESTABILIDAD
		ui_stability_value.text = (100-Mathf.CeilToInt(100*(WeaponsManager.selected_actual_stability / DeadHunter.stability_max_value)))+"%";
		ui_stability_value.Commit();
		ui_bar_stability.updateBar(WeaponsManager.selected_status_upgrade_stability);
			if(WeaponsManager.id_arma_selected==WeaponsManager.id_arma_secundaria  && LoadMission.mission_type!=3){
				ui_bar_stability.updateBarYellow(0);
			}else{
				ui_bar_stability.updateBarYellow( WeaponsManager.status_stability_needed() );
			}

		// Stability is shown inverted, as a percentage of DeadHunter.stability_max_value. An
		// amplitude of 0.3 against a maximum of 1 gives 100-ceil(30) = 70%, and 0.301 gives 100-31
		// = 69%, so lower amplitude reads as higher stability. The current value above uses the
		// same formula.
		ui_max_stability_value.text = string.Empty + (100-Mathf.CeilToInt(100*(WeaponsManager.stability_amplitude_max[WeaponsManager.id_arma_selected].x / DeadHunter.stability_max_value))) + "%"  ;
		ui_max_stability_value.Commit();
		//CAPACIDAD
		ui_capacity_value.text = WeaponsManager.selected_actual_capacity+string.Empty;
		ui_capacity_value.Commit();
		ui_bar_capacity.updateBar(WeaponsManager.selected_status_upgrade_capacity);
			if(WeaponsManager.id_arma_selected==WeaponsManager.id_arma_secundaria  && LoadMission.mission_type!=3){
				ui_bar_capacity.updateBarYellow(0);
			}else{
				ui_bar_capacity.updateBarYellow( WeaponsManager.status_capacidad_needed() );
			}
		ui_max_capacity_value.text = string.Empty + WeaponsManager.bullets_max_max[WeaponsManager.id_arma_selected] + string.Empty;
		ui_max_capacity_value.Commit();
	}
	
	/// <summary>
	/// Rebuilds the panels from scratch: all wait panels go off and all buy panels on, then each
	/// pending upgrade recorded for the selected weapon switches its stat to the wait panel and
	/// shows the current finish-now gold price. An entry with an upgrade name outside the four
	/// cases changes nothing.
	/// </summary>
	public void update_show_hide_buttons(){
		ui_wait_power.SetActive(false);
		ui_wait_capacity.SetActive(false);
		ui_wait_stability.SetActive(false);
		ui_wait_zoom.SetActive(false);
		
		ui_power.SetActive(true);
		ui_stability.SetActive(true);
		ui_zoom.SetActive(true);
		ui_capacity.SetActive(true);
		// Index i of weapon_id, weapon_mejora and weapon_future_status describes one pending
		// upgrade, so the three lists are read together.
		for(int i=0;i<checkupgradeweapons.weapon_id.Count;i++){
			if(checkupgradeweapons.weapon_id[i]==WeaponsManager.id_arma_selected){
				
				switch(checkupgradeweapons.weapon_mejora[i]){
				case "power":
					ui_wait_power.SetActive(true);
					ui_power.SetActive(false);
					txtcountergold_power.text = golds_now(checkupgradeweapons.weapon_future_status[i], "power") + string.Empty;
					txtcountergold_power.Commit();
				break;
				
				case "stability":
					ui_wait_stability.SetActive(true);
					ui_stability.SetActive(false);
					txtcountergold_stability.text = golds_now(checkupgradeweapons.weapon_future_status[i], "stability") + string.Empty;
					txtcountergold_stability.Commit();
				break;
				
				case "zoom":
					ui_wait_zoom.SetActive(true);
					ui_zoom.SetActive(false);
					txtcountergold_zoom.text = golds_now(checkupgradeweapons.weapon_future_status[i], "zoom") + string.Empty;
					txtcountergold_zoom.Commit();
				break;
				
				case "capacity":
					ui_wait_capacity.SetActive(true);
					ui_capacity.SetActive(false);
					txtcountergold_capacity.text = golds_now(checkupgradeweapons.weapon_future_status[i], "capacity") + string.Empty;
					txtcountergold_capacity.Commit();
				break;
					
					
				}
			}
		}
		if(WeaponsManager.id_arma_secundaria!=0){ //only for one to show arrows avoiding if only a weapon no arrows
			if(WeaponsManager.id_arma_selected==WeaponsManager.id_arma_primaria){
				LeftArrow.SetActive(false);
				RightArrow.SetActive(true);
			}else{
				LeftArrow.SetActive(true);
				RightArrow.SetActive(false);
			}
			}else{
			LeftArrow.SetActive(false);
			RightArrow.SetActive(false);
		}			
	}

	/// <summary>
	/// Schedules a timed upgrade. The finish time is the current seconds from ConvertTime plus the
	/// level's duration, stored with the target level under keys built from the weapon id and
	/// upgrade name, e.g. future_weapon_3_zoom_timestamp. checkupgradeweapons.updateCheckings is
	/// called before the panel refresh, which reads its lists.
	/// </summary>
	void add_future_update(int futurestatus, string mejora){
		int timestamp = (int)ConvertTime.convert_seconds(DateTime.Now) + upgrade_time(futurestatus);

		Debug.Log("future_weapon_"+ WeaponsManager.id_arma_selected +"_"+mejora+"_timestamp"+timestamp);

		SaveLoadData.saveInt("future_weapon_"+ WeaponsManager.id_arma_selected +"_"+mejora+"_timestamp",timestamp);
		SaveLoadData.saveInt("future_weapon_"+ WeaponsManager.id_arma_selected +"_"+mejora+"_futurestatus",futurestatus);
		checkupgradeweapons.updateCheckings();
		
		update_show_hide_buttons();
		updateWeaponTexts();

		int temps_informe = upgrade_time(futurestatus); // segundos de tiempo restante en la mejora
		string weapon_name = WeaponsManager.arma_name[WeaponsManager.id_arma_selected];
		string id_noti = weapon_name+string.Empty+mejora;
		// A notification is queued only once per weapon name plus upgrade name; a repeated id adds
		// nothing. Its time is relative to Time.realtimeSinceStartup, not the saved timestamp, so
		// a 600 s upgrade started 50 s into the session is stored as 650. The four notif lists are
		// appended together so their indices stay aligned.
		if(!DeadHunter.notif_id.Contains(id_noti)){
			int informe_time = temps_informe+(int)Time.realtimeSinceStartup;
			DeadHunter.notif_upgrade_weapon.Add( informe_time );
			DeadHunter.notif_upgrade_mejoraname.Add( LoadLanguage.gettext(mejora));
			DeadHunter.notif_upgrade_mejoraarmaname.Add( weapon_name );
			DeadHunter.notif_id.Add(id_noti);
		}

		Metricas.flurry_logMejoraArma(WeaponsManager.arma_name[WeaponsManager.id_arma_selected],mejora,futurestatus+string.Empty);
	}
	
	/// <summary>
	/// Coin purchase of the next power level. It requires the saved money to cover the current
	/// level's cost and the level to be below DeadHunter.num_max_status. The target is current+1,
	/// capped, so level 2 schedules level 3. The balance is charged through
	/// moneycontroller.restacoins after scheduling; otherwise the store opens with argument 1,
	/// including when the stat is already at its maximum.
	/// </summary>
	void upgrade_power(){
		string save_name = "status_weapon_"+WeaponsManager.id_arma_selected+"_power";
		int cost = WeaponsManager.mejora_power_selected( WeaponsManager.selected_status_upgrade_power );
		int money = SaveLoadData.loadInt("money",0);
		int futurestatus = WeaponsManager.selected_status_upgrade_power;

				Debug.Log("actual_status:"+futurestatus);
				
		if( money >= cost && futurestatus < DeadHunter.num_max_status){
			money-=cost;
			futurestatus=Mathf.Min(DeadHunter.num_max_status, futurestatus+1);
			add_future_update(futurestatus,"power");
			moneycontroller.restacoins(cost);
			if(DeadHunter.REGISTRY_METRICAS_LOCALLY)Metricas.add_mejora_to_file(WeaponsManager.arma_name[WeaponsManager.id_arma_selected],"power",futurestatus, cost);
			if(DeadHunter.ALLOW_LOGGER)ScreenCapture.logger_add_line("MEJORAS POTENCIA DEL ARMA "+ WeaponsManager.arma_name[WeaponsManager.id_arma_selected] +" A NIVEL "+ futurestatus);
		}else{
			open_IAP(1);
			Debug.Log("no tienes dinero para comprar este articulo");
		}
	}
	
	/// <summary>
	/// Forwards the index to AdsManager.instance.ggC; nothing on this screen changes here.
	/// </summary>
	public void upgradeGGClick(int i){
			AdsManager.instance.ggC(i);
	}

	/// <summary>
	/// Finish-now handler for power. It prices the next level with golds_now before calling
	/// checkupgradeweapons.upgrade_now, so the logged price uses the remaining time at the moment
	/// of the click. This handler calls upgrade_now and logs without a balance comparison or
	/// goldcontrol charge of its own.
	/// </summary>
	public void upgrade1Handler(){
		int gold = SaveLoadData.loadInt("gold",0);
		int futurestatus = WeaponsManager.selected_status_upgrade_power;
		
			futurestatus=Mathf.Min(DeadHunter.num_max_status, futurestatus+1);
			int golds= golds_now(futurestatus,"power");
			checkupgradeweapons.upgrade_now( WeaponsManager.id_arma_selected , "power");
				Metricas.flurry_logMejoraArmaNow(WeaponsManager.arma_name[WeaponsManager.id_arma_selected],"power",futurestatus+"",golds+"");
				if(DeadHunter.ALLOW_LOGGER)ScreenCapture.logger_add_line("CONSUMES ORO PARA POTENCIA DEL ARMA "+ WeaponsManager.arma_name[WeaponsManager.id_arma_selected] +" A NIVEL "+futurestatus);
	}

	/// <summary>
	/// Gold-paid finish of a pending power upgrade. The price comes from golds_now for the next
	/// level. When the saved gold covers it, the upgrade is completed and the gold is taken through
	/// the scene's goldcontrol; otherwise the store opens with argument 2.
	/// </summary>
	void upgrade_power_now(){
		int futurestatus = WeaponsManager.selected_status_upgrade_power;
		int money = SaveLoadData.loadInt("gold",0);
			futurestatus=Mathf.Min(DeadHunter.num_max_status, futurestatus+1);
			int golds= golds_now(futurestatus,"power");

			if( money >= golds){
				checkupgradeweapons.upgrade_now( WeaponsManager.id_arma_selected , "power");
				goldcontrol gc =  GameObject.FindObjectOfType<goldcontrol>();
				gc.restacoins(golds);
				Metricas.flurry_logMejoraArmaNow(WeaponsManager.arma_name[WeaponsManager.id_arma_selected],"power",futurestatus+"",golds+"");
				if(DeadHunter.ALLOW_LOGGER)ScreenCapture.logger_add_line("CONSUMES ORO PARA POTENCIA DEL ARMA "+ WeaponsManager.arma_name[WeaponsManager.id_arma_selected] +" A NIVEL "+ futurestatus);
			}else{
				open_IAP(2);
				Debug.Log("no tienes gold");
			}

	}
	
	/// <summary>
	/// Same flow as upgrade1Handler, for stability.
	/// </summary>
	public void upgrade2Handler(){
		int gold = SaveLoadData.loadInt("gold",0);
		int futurestatus = WeaponsManager.selected_status_upgrade_stability;

				futurestatus  = Mathf.Min(DeadHunter.num_max_status,  futurestatus+1);

				int golds= golds_now(futurestatus,"stability");
				checkupgradeweapons.upgrade_now( WeaponsManager.id_arma_selected , "stability");
				Metricas.flurry_logMejoraArmaNow(WeaponsManager.arma_name[WeaponsManager.id_arma_selected],"stability",futurestatus+"",golds+"");
				if(DeadHunter.ALLOW_LOGGER)ScreenCapture.logger_add_line("CONSUMES ORO PARA ESTABILIDAD DEL ARMA "+ WeaponsManager.arma_name[WeaponsManager.id_arma_selected] +" A NIVEL "+ futurestatus);
	}
	
	/// <summary>
	/// Same flow as upgrade_power_now, for stability.
	/// </summary>
	void upgrade_stability_now(){
		int gold = SaveLoadData.loadInt("gold",0);
		int futurestatus = WeaponsManager.selected_status_upgrade_stability;
		futurestatus  = Mathf.Min(DeadHunter.num_max_status,  futurestatus+1);
		
		int golds= golds_now(futurestatus,"stability");
		if( gold >= golds){
			checkupgradeweapons.upgrade_now( WeaponsManager.id_arma_selected , "stability");
			goldcontrol gc =  GameObject.FindObjectOfType<goldcontrol>();
			gc.restacoins(golds);

			Metricas.flurry_logMejoraArmaNow(WeaponsManager.arma_name[WeaponsManager.id_arma_selected],"stability",futurestatus+"",golds+"");
			if(DeadHunter.ALLOW_LOGGER)ScreenCapture.logger_add_line("CONSUMES ORO PARA ESTABILIDAD DEL ARMA "+ WeaponsManager.arma_name[WeaponsManager.id_arma_selected] +" A NIVEL "+ futurestatus);
		}else{
			open_IAP(2);
			Debug.Log("no tienes gold");
		}

	}

	/// <summary>
	/// Same flow as upgrade_power, for stability, with an extra updateWeaponTexts after the charge.
	/// </summary>
	void upgrade_stability(){
		string save_name = "status_weapon_"+WeaponsManager.id_arma_selected+"_stability";
		int cost = WeaponsManager.mejora_stability_selected( WeaponsManager.selected_status_upgrade_stability );
		int money = SaveLoadData.loadInt("money",0);
		int futurestatus = WeaponsManager.selected_status_upgrade_stability;
		
		if( money >= cost && futurestatus < DeadHunter.num_max_status){
			money-=cost;
			futurestatus=Mathf.Min(DeadHunter.num_max_status, futurestatus+1);
			add_future_update(futurestatus,"stability");
			moneycontroller.restacoins(cost);
			updateWeaponTexts();
			if(DeadHunter.REGISTRY_METRICAS_LOCALLY)Metricas.add_mejora_to_file(WeaponsManager.arma_name[WeaponsManager.id_arma_selected],"stability",futurestatus, cost);
			if(DeadHunter.ALLOW_LOGGER)ScreenCapture.logger_add_line("MEJORAS ESTABILIDAD DEL ARMA "+ WeaponsManager.arma_name[WeaponsManager.id_arma_selected] +" A NIVEL "+ futurestatus);
		}else{
			open_IAP(1);
			Debug.Log("no tienes dinero para comprar este articulo");
		}
	}
	
	/// <summary>
	/// Same flow as upgrade_power, for zoom, with an extra updateWeaponTexts after the charge.
	/// </summary>
	void upgrade_zoom(){
		string save_name = "status_weapon_"+WeaponsManager.id_arma_selected+"_zoom";
		int cost = WeaponsManager.mejora_zoom_selected( WeaponsManager.selected_status_upgrade_zoom );
		int money = SaveLoadData.loadInt("money",0);
		int futurestatus = WeaponsManager.selected_status_upgrade_zoom;
		
		if( money >= cost && futurestatus < DeadHunter.num_max_status){
			money-=cost;
			futurestatus=Mathf.Min(DeadHunter.num_max_status, futurestatus+1);
			add_future_update(futurestatus,"zoom");
			moneycontroller.restacoins(cost);

			updateWeaponTexts();
			if(DeadHunter.REGISTRY_METRICAS_LOCALLY)Metricas.add_mejora_to_file(WeaponsManager.arma_name[WeaponsManager.id_arma_selected],"zoom",futurestatus, cost);
			if(DeadHunter.ALLOW_LOGGER)ScreenCapture.logger_add_line("MEJORAS ZOOM DEL ARMA "+ WeaponsManager.arma_name[WeaponsManager.id_arma_selected] +" A NIVEL "+ futurestatus);
		}else{
			open_IAP(1);
			Debug.Log("no tienes dinero para comprar este articulo");
		}
	}

	/// <summary>
	/// Same flow as upgrade1Handler, for zoom.
	/// </summary>
	public void upgrade3Handler(){
		int gold = SaveLoadData.loadInt("gold",0);
		int futurestatus = WeaponsManager.selected_status_upgrade_zoom;
		futurestatus  = Mathf.Min(DeadHunter.num_max_status,  futurestatus+1);
		int golds= golds_now(futurestatus,"zoom");
		checkupgradeweapons.upgrade_now( WeaponsManager.id_arma_selected , "zoom");
		Metricas.flurry_logMejoraArmaNow(WeaponsManager.arma_name[WeaponsManager.id_arma_selected],"zoom",futurestatus+"",golds+"");
		if(DeadHunter.ALLOW_LOGGER)ScreenCapture.logger_add_line("CONSUMES ORO PARA ZOOM DEL ARMA "+ WeaponsManager.arma_name[WeaponsManager.id_arma_selected] +" A NIVEL "+ futurestatus);

	}
	
	/// <summary>
	/// Same flow as upgrade_power_now, for zoom.
	/// </summary>
	void upgrade_zoom_now(){
		int gold = SaveLoadData.loadInt("gold",0);
		int futurestatus = WeaponsManager.selected_status_upgrade_zoom;
		futurestatus  = Mathf.Min(DeadHunter.num_max_status,  futurestatus+1);
		
		int golds= golds_now(futurestatus,"zoom");
		if(gold >= golds){
			checkupgradeweapons.upgrade_now( WeaponsManager.id_arma_selected , "zoom");
			goldcontrol gc =  GameObject.FindObjectOfType<goldcontrol>();
			gc.restacoins(golds);
			
			Metricas.flurry_logMejoraArmaNow(WeaponsManager.arma_name[WeaponsManager.id_arma_selected],"zoom",futurestatus+"",golds+"");
			if(DeadHunter.ALLOW_LOGGER)ScreenCapture.logger_add_line("CONSUMES ORO PARA ZOOM DEL ARMA "+ WeaponsManager.arma_name[WeaponsManager.id_arma_selected] +" A NIVEL "+ futurestatus);
		}else{
			open_IAP(2);
			Debug.Log("no tienes gold");
		}
	}

	/// <summary>
	/// Same flow as upgrade_power, for capacity, with an extra updateWeaponTexts after the charge.
	/// </summary>
	void upgrade_capacity(){
		string save_name = "status_weapon_"+WeaponsManager.id_arma_selected+"_capacity";
		int cost = WeaponsManager.mejora_capacity_selected( WeaponsManager.selected_status_upgrade_capacity );
		int money = SaveLoadData.loadInt("money",0);
		int futurestatus = WeaponsManager.selected_status_upgrade_capacity;
		
		if( money >= cost && futurestatus < DeadHunter.num_max_status){
			money-=cost;
			futurestatus=Mathf.Min(DeadHunter.num_max_status, futurestatus+1);
			add_future_update(futurestatus,"capacity");
			moneycontroller.restacoins(cost);
			updateWeaponTexts();
			if(DeadHunter.REGISTRY_METRICAS_LOCALLY)Metricas.add_mejora_to_file(WeaponsManager.arma_name[WeaponsManager.id_arma_selected],"capacity",futurestatus, cost);
			if(DeadHunter.ALLOW_LOGGER)ScreenCapture.logger_add_line("MEJORAS CAPACIDAD DEL ARMA "+ WeaponsManager.arma_name[WeaponsManager.id_arma_selected] +" A NIVEL "+ futurestatus);
		}else{
			open_IAP(1);
			Debug.Log("no tienes dinero para comprar este articulo");
		}
	}
	
	/// <summary>
	/// Same flow as upgrade1Handler, for capacity.
	/// </summary>
	public void upgrade4Handler(){
			int gold = SaveLoadData.loadInt("gold",0);
			int futurestatus = WeaponsManager.selected_status_upgrade_capacity;
			futurestatus  = Mathf.Min(DeadHunter.num_max_status,  futurestatus+1);
			int golds= golds_now(futurestatus,"capacity");
			checkupgradeweapons.upgrade_now( WeaponsManager.id_arma_selected , "capacity");
			Metricas.flurry_logMejoraArmaNow(WeaponsManager.arma_name[WeaponsManager.id_arma_selected],"capacity",futurestatus+"",golds+"");
			if(DeadHunter.ALLOW_LOGGER)ScreenCapture.logger_add_line("CONSUMES ORO PARA CAPACIDAD DEL ARMA "+ WeaponsManager.arma_name[WeaponsManager.id_arma_selected] +" A NIVEL "+ futurestatus);

	}
	
	/// <summary>
	/// Same flow as upgrade_power_now, for capacity.
	/// </summary>
	void upgrade_capacity_now(){
		int gold = SaveLoadData.loadInt("gold",0);
		int futurestatus = WeaponsManager.selected_status_upgrade_capacity;
		futurestatus  = Mathf.Min(DeadHunter.num_max_status,  futurestatus+1);
		
		int golds= golds_now(futurestatus,"capacity");
		if(gold >= golds){
			checkupgradeweapons.upgrade_now( WeaponsManager.id_arma_selected , "capacity");
			goldcontrol gc =  GameObject.FindObjectOfType<goldcontrol>();
			gc.restacoins(golds);

			Metricas.flurry_logMejoraArmaNow(WeaponsManager.arma_name[WeaponsManager.id_arma_selected],"capacity",futurestatus+"",golds+"");
			if(DeadHunter.ALLOW_LOGGER)ScreenCapture.logger_add_line("CONSUMES ORO PARA CAPACIDAD DEL ARMA "+ WeaponsManager.arma_name[WeaponsManager.id_arma_selected] +" A NIVEL "+ futurestatus);
		}else{
			open_IAP(2);
			Debug.Log("no tienes gold");
		}
	}
	
	/// <summary>
	/// Maps a target level from 1 to 4 to the selected weapon's upgrade duration in the matching
	/// per-level array. Any other level gives 0, which makes add_future_update's finish time equal
	/// to now.
	/// </summary>
	int upgrade_time(int thisstatus){
		switch( thisstatus){
		case 1: 
			return (WeaponsManager.upgrade_times_1[WeaponsManager.id_arma_selected]);
		case 2:
			return (WeaponsManager.upgrade_times_2[WeaponsManager.id_arma_selected]);
		case 3:
			return (WeaponsManager.upgrade_times_3[WeaponsManager.id_arma_selected]);
		case 4:
			return (WeaponsManager.upgrade_times_4[WeaponsManager.id_arma_selected]);
		}
		return 0;
	}
	
	/// <summary>
	/// Prices finishing a pending upgrade now in gold: the level's full gold price scaled by the
	/// share of its duration still remaining, plus 1, capped at the full price.
	/// </summary>
	int golds_now(int thistatus, string mejoraname){
		long timeRemain = checkupgradeweapons.timeRemain( WeaponsManager.id_arma_selected , mejoraname);
		
		int tiempo_total = 0;
		
		int gold_total; 
			switch( thistatus){
			case 1: 
				gold_total = WeaponsManager.upgrade_gold_1[WeaponsManager.id_arma_selected];
				tiempo_total = WeaponsManager.upgrade_times_1[WeaponsManager.id_arma_selected];
				break;
			case 2:
				gold_total = WeaponsManager.upgrade_gold_2[WeaponsManager.id_arma_selected];
				tiempo_total = WeaponsManager.upgrade_times_2[WeaponsManager.id_arma_selected];
				break;
			case 3:
				gold_total = WeaponsManager.upgrade_gold_3[WeaponsManager.id_arma_selected];
				tiempo_total = WeaponsManager.upgrade_times_3[WeaponsManager.id_arma_selected];
				break;
			case 4:
				gold_total = WeaponsManager.upgrade_gold_4[WeaponsManager.id_arma_selected];
				tiempo_total = WeaponsManager.upgrade_times_4[WeaponsManager.id_arma_selected];
				break;
			default:
				gold_total = 0;
				break;
			}
			
			Debug.Log(mejoraname +" tiempototal:"+tiempo_total+"      Time Remain:"+timeRemain);
			// Guards the division below. For levels outside 1 to 4 the gold total is 0 anyway, so
			// the result is 0.
			if(tiempo_total==0) tiempo_total=1;

			// The product and division happen in long integer arithmetic before the float cast, so
			// the quotient is already truncated and CeilToInt leaves it unchanged. Example: 20
			// gold, 3600 s total and 1800 s left give 1800*20/3600 = 10, plus 1 = 11, under the
			// cap of 20. With 100 s left, 2000/3600 = 0, so the price is 1.
			int oro_minimo = Mathf.Min(gold_total, 1+ Mathf.CeilToInt( (float)(timeRemain * gold_total / tiempo_total) ) );

			Debug.Log(mejoraname +" orototal:"+gold_total+"       Oro Recalculado:"+oro_minimo);
			return oro_minimo;
	}
	
	/// <summary>
	/// Writes a gold amount to the finish-now label; Commit applies the text change to the tk2d
	/// mesh.
	/// </summary>
	void update_goldnow_text(int golds){
		upgradegoldnowtext.text= golds+string.Empty;
		upgradegoldnowtext.Commit();
	}
	
	void upgrade_now(){
		
		int gold = SaveLoadData.loadInt("gold",0);
	}
	
	/// <summary>
	/// Loads the scene named main by name, so that scene must be in the build's scene list.
	/// </summary>
	void load_main_scene(){
		SceneManager.LoadScene("main");
	}

		/// <summary>
		/// Spawns a new store object on each call and passes the currency kind: 1 from coin
		/// purchases, 2 from gold purchases. If the prefab lacks DHStorekit, the object stays in
		/// the scene without being configured.
		/// </summary>
		void open_IAP(int tipomoneda){
		GameObject StoreKitEvent_go = Instantiate(ui_iap_prefab);
		DHStorekit sK = StoreKitEvent_go.GetComponent<DHStorekit>();
		if(sK){
			sK.pre_load_store(tipomoneda);
		}
	}
	
	void OnDestroy(){
	}
}
