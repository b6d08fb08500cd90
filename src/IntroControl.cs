/*
 * Runs the startup sequence on the loading screen and then moves to the first playable scene.
 * Start fetches the language, local data, offers and weapons in order, waiting on each download,
 * then serverdata fetches server data and calls Starting. Starting applies quality settings, seeds
 * default saved values on a fresh install, counts the session, loads weapons, and schedules either
 * next (main menu) or nexttutorial (tutorial cutscene) one second later. A ten-second fallback
 * invoke and the yapuedespasardenivel flag gate the scene change, and Update shows the loading
 * percentage once a scene load has begun.
 */
using UnityEngine;
using System.Collections;

public class IntroControl : MonoBehaviour
{
	public Material[] mymaterials;
	
	public bool reset_textures;
	
	public Texture[] NormalResolution;
	public Texture[] SuperResolution;
	
	public tk2dTextMesh loading_text;
	
	/// <summary>
	/// Scene load in progress; it stays null until next, nexttutorial or nextDownloadScene starts a
	/// load, so Update only shows a percentage after that.
	/// </summary>
	private AsyncOperation async;
    /// <summary>
    /// Set by Starting when it had to seed defaults, which sends the flow to the tutorial instead
    /// of the main scene.
    /// </summary>
    private bool resetvalues = false;
    /// <summary>
    /// Gate that nexttutorial and nextDownloadScene poll once a second before loading a scene;
    /// forzarpasarnivel sets it after ten seconds as a fallback.
    /// </summary>
    private bool yapuedespasardenivel = true;
	
	void Awake()
	{
	}
	
	/// <summary>
	/// Unity runs an IEnumerator Start as a coroutine, so each yield on StartCoroutine holds the
	/// rest of startup until that download finishes.
	/// </summary>
	IEnumerator Start()
	{
		LoadLanguage.check_language();

		loading_text.text = LoadLanguage.gettext("LOADING") + "...";
		
		print("---------LOADING------------" + LoadLanguage.gettext("LOADING"));
		loading_text.Commit();
		
		Metricas.flurry_start_session();
		
		ServerData.checkLocalPath();
		
		ServerData.getLocalData();
		
		ServerOffersLoader serverOffers = FindObjectOfType<ServerOffersLoader>();
		if(serverOffers)
		{
			yield return StartCoroutine(serverOffers.DownloadOffersFromServer());
		}
		else
		{
			// Waits a single frame so both branches yield before the weapons download.
			yield return 0;
		}

		ServerWeaponsLoader serverWeapons = FindObjectOfType<ServerWeaponsLoader>();
		if(serverWeapons)
		{
			yield return StartCoroutine(serverWeapons.DownloadWeaponsFromServer());
		}
		
		yapuedespasardenivel = true;
		StartCoroutine(serverdata());
	}
	
	/// <summary>
	/// Only "RESTORE" with backups enabled, or "NO", continues to Starting; any other text does
	/// nothing.
	/// </summary>
	private void alertButtonClicked(string text)
	{
		if(text == "RESTORE")
		{
			if (DeadHunter.doBackup){
				Backup.Recovering_data();
				Starting();	
			}
		}else{
			if(text == "NO"){
				Starting();	
			}
		}
	}
	
	private IEnumerator serverdata()
	{
		// Scheduled before the server request so a slow server cannot hold the loading screen
		// forever; each scene-loading method cancels it.
		Invoke("forzarpasarnivel", 10f);
		
		yield return StartCoroutine(ServerData.GetServerData());
		
		Debug.Log("YA HA TERMINADO EL SERVERDATA");
		
		if (DeadHunter.doBackup){
			Backup.Backup_load_from_file();	
		}

        yapuedespasardenivel = true;
		
		bool debeempezar = true;
		
		// None of these four keys present means there is no saved progress, and only then is
		// sample backup data applied; Starting repeats this test to seed defaults.
		if (
			!PlayerPrefs.HasKey("money") && 
			!PlayerPrefs.HasKey("gold") && 
			!PlayerPrefs.HasKey("install_date") && 
			!PlayerPrefs.HasKey("sesiones") 
		){
			if (DeadHunter.doBackup && Backup.backup_loaded){
				Backup.sample_data();
			}
				
		}
		
		if (debeempezar){
			Starting();
		}
	}
	
	private void forzarpasarnivel(){
		Debug.LogWarning("FORZADO PASAR DE NIVEL!!!");
		yapuedespasardenivel = true;
	}
	
	/// <summary>
	/// Must run after server and backup data are loaded, because it reads the saved keys they may
	/// restore.
	/// </summary>
	private void Starting()
	{
		if (!Metricas.estadisticas_fileloaded){
			Metricas.estadisticas_load_from_file();	
		}	
		
		Debug.Log ("Screen_width:"+Screen.width);
		// A width of 960 or less selects Low and turns glow off; for example 1280 selects Hight.
		if (Screen.width<=960){
			DeadHunter.resolucion = DeadHunter.calidad.Low;
			DeadHunter.show_GLOW_EFFECTS = false;
		}else{
			DeadHunter.resolucion = DeadHunter.calidad.Hight;
		}
		
		if (Screen.width>960){
			DeadHunter.show_shadows = true;
		}else{
			DeadHunter.show_shadows = false;
		}
		
		//forzado desactivado sombras:
		DeadHunter.show_shadows = false;
		
		QualitySettings.blendWeights = BlendWeights.OneBone;
		
		DeadHunter.multiplier_cam_size_aditional = 0.7f;
		
		// Shadows, forced off just above, come back only when the saved allow_shadows value is 1;
		// a missing key is written as 0.
		if (!PlayerPrefs.HasKey("allow_shadows")){
			PlayerPrefs.SetInt("allow_shadows",0);
		}else{
			if (PlayerPrefs.GetInt("allow_shadows",0)==1){
				DeadHunter.show_shadows = true;	
			}
		}
		
		if (!PlayerPrefs.HasKey("fov_effect")){
			DeadHunter.show_HIGH_EFFECTS = false;	
			PlayerPrefs.SetInt("fov_effect",0);
		}else{
			if (PlayerPrefs.GetInt("fov_effect",0)==1){
				DeadHunter.show_HIGH_EFFECTS = true;	
			}else{
				DeadHunter.show_HIGH_EFFECTS = false;
			}
		}
		
		DeadHunter.show_SpecialEffectsFX = false;
		
		if (SaveLoadData.exist ("move_sensibilidad")) {
            var save_ms = SaveLoadData.loadFloat("move_sensibilidad", DeadHunter.move_sensibilidad_default);

            // A saved sensitivity at or below the minimum is overwritten with the default.
            if (save_ms <= DeadHunter.move_sensibilidad_min) {
                SaveLoadData.saveFloat("move_sensibilidad", DeadHunter.move_sensibilidad_default, false);
            }
        }
		
		if (DeadHunter.firstrun==false){
			DeadHunter.firstrun = true;
		}
		
		Application.targetFrameRate = DeadHunter.maxFramesPerSecond;
		
		
		// Seconds since the epoch from convert_seconds, narrowed to int for comparison with fixed
		// thresholds.
		int datenow = (int)convert_seconds(System.DateTime.Now);
		int dateplay = 1438600014;
		
		// The logger is switched off once the current seconds count reaches the threshold, or when
		// the pirate flag is 1.
		if (datenow>=dateplay || PlayerPrefs.GetInt("pirate",0)==1){
			DeadHunter.ALLOW_LOGGER = false;
		}
		
		
		Debug.Log("datenow:"+datenow);
		
		// The M16 gift is disabled once the current time is past this parsed date, compared in the
		// same seconds scale.
		System.DateTime dt_m16end = System.DateTime.ParseExact("31/08/2017","dd/MM/yyyy",null);
		
		int datem16end = (int)convert_seconds(dt_m16end);
		
		if (datenow>datem16end){
			DeadHunter.ALLOW_M16GIFT = false;
		}
		
		if 
		(
			!PlayerPrefs.HasKey("money") &&
			!PlayerPrefs.HasKey("gold") &&
			!PlayerPrefs.HasKey("install_date") &&
			!PlayerPrefs.HasKey("sesiones")				
		)
		{
			Debug.Log("valores reseteados");
			EncryptedPlayerPrefs.SaveVersion();
			
			resetvalues = true;
			
			PlayerPrefs.SetInt("savePrefs",1);

			if (INITIAL_CONTENT.EXPLORER_AVAILABLE){
				PlayerPrefs.SetInt("ExplorerAvailable1",1);
			}
			
			PlayerPrefs.SetInt("nArm",INITIAL_CONTENT.N_ARM);
			PlayerPrefs.SetInt("nRev",INITIAL_CONTENT.N_REV);
			PlayerPrefs.SetInt("nPack",INITIAL_CONTENT.N_PACK);
			PlayerPrefs.SetInt("nIAP",INITIAL_CONTENT.N_IAP);
			PlayerPrefs.SetInt("nuevoFlurry",INITIAL_CONTENT.N_FLURRY);
			
			// The key written is chosen by indexing the reward system names with the configured
			// index.
			PlayerPrefs.SetInt(INITIAL_CONTENT.REWARD_SYSTEMS[INITIAL_CONTENT.REWARD_SYSTEM_USED],INITIAL_CONTENT.REWARD_SYSTEM);
			
			PlayerPrefs.SetInt("narmas",INITIAL_CONTENT.N_ARMAS);	
			
			PlayerPrefs.SetInt("gifm16",INITIAL_CONTENT.GIFT_M16);
			
			SaveLoadData.saveInt ("money", INITIAL_CONTENT.MONEY,false);
			SaveLoadData.saveInt ("gold", INITIAL_CONTENT.GOLD,false);
			SaveLoadData.saveFloat ("rank",INITIAL_CONTENT.RANK,false);
			
			SaveLoadData.saveInt ("id_arma_selected",INITIAL_CONTENT.SELECTED_WEAPON_ID,false);
			SaveLoadData.saveInt ("id_arma_primaria",INITIAL_CONTENT.PRIMARY_WEAPON_ID,false);
			SaveLoadData.saveInt ("id_arma_secundaria",INITIAL_CONTENT.SECONDARY_WEAPON_ID,false);
			
			SaveLoadData.saveInt ("weapon_0_unlocked",INITIAL_CONTENT.WEAPON_0_UNLOCKED,false);
			SaveLoadData.saveInt ("weapon_1_unlocked",INITIAL_CONTENT.WEAPON_1_UNLOCKED,false);
			SaveLoadData.saveInt ("spankys",DeadHunter.initial_spankys,false);
			SaveLoadData.saveInt ("bullets_hollow",DeadHunter.initial_bullets_hollow,false);
			SaveLoadData.saveInt ("radarcells",DeadHunter.initial_radarcells,false);
			
			SaveLoadData.saveInt ("tutorial_status",INITIAL_CONTENT.TUTORIAL_STATUS,false);
			SaveLoadData.saveInt ("show_improve_tutorial",INITIAL_CONTENT.IMPROVE_TUTORIAL,false);
			SaveLoadData.saveInt ("status_weapon_0_zoom",INITIAL_CONTENT.STATUS_WEAPON_0_ZOOM,false);
			SaveLoadData.saveFloat ("last_scrollzoom",INITIAL_CONTENT.LAST_SCROLL_ZOOM,false);

			
			
			// Setting -1 makes the weapon block further down reload weapons from the just-seeded
			// values.
			WeaponsManager.id_arma_selected = -1;
			
			EncryptedPlayerPrefs.SetInt("actual_hearts",INITIAL_CONTENT.ACTUAL_HEARTS);
			
			
			int datenow1 = (int)convert_seconds(System.DateTime.Now);
			EncryptedPlayerPrefs.SetInt("install_date",datenow1);
			
			SaveLoadData.saveInt ("lastday_reward",INITIAL_CONTENT.LASTDAY_REWARD,false);
			
			LoadLanguage.init_automatic_language();

            // Preset control positions are saved only when the screen width is exactly 1024 or
            // 2048.
            if (Screen.width == 1024 || Screen.width == 2048) {
                SaveLoadData.saveFloat("btn_fire_x", 1.038f, false);
				SaveLoadData.saveFloat("btn_fire_y", -0.036f, false);

				SaveLoadData.saveFloat("btn_swap_x", 1.004f, false);
				SaveLoadData.saveFloat("btn_swap_y", -0.0348f, false);

				SaveLoadData.saveFloat("btn_zoom_x", 1.037f, false);
				SaveLoadData.saveFloat("btn_zoom_y", -0.0157f, false);

				SaveLoadData.saveFloat("btn_extras_x", 0.4847f, false);
				SaveLoadData.saveFloat("btn_extras_y", -0.032f, false);

				SaveLoadData.saveFloat("ui_panelbalas_x", 1.035f, false);
				SaveLoadData.saveFloat("ui_panelbalas_y", -0.026f, false);
            }
        }
		
		DeadHunter.tutorial_status = SaveLoadData.loadInt("tutorial_status",99);
		Debug.Log("TUTORIAL STATUS:"+DeadHunter.tutorial_status);
		
		// GetInt returns 0 for a missing key, so a first session is stored as 1.
		int sesiones = PlayerPrefs.GetInt("sesiones");
		sesiones++;
		PlayerPrefs.SetInt("sesiones",sesiones);
		
		
		// Weapons reload if not yet loaded or after a reset; primary defaults to id 0 and
		// secondary to id 1 when nothing is saved.
		if (WeaponsManager.weapons_loaded==false || WeaponsManager.id_arma_selected == -1){
			WeaponsManager.Load_armas();
			WeaponsManager.id_arma_selected = SaveLoadData.loadInt("id_arma_selected",0);
			WeaponsManager.id_arma_primaria = SaveLoadData.loadInt("id_arma_primaria",0);
			WeaponsManager.id_arma_secundaria = SaveLoadData.loadInt("id_arma_secundaria",1);
		}
		
		if (resetvalues==false){
			Invoke("next",1f);
		}else{
			SaveMissions.checkpath();
			
			int iscopy = SaveLoadData.loadInt("isCopyScenes",0);
			// Mission scenes are copied into documents only once, and only when levels are not
			// read from resources; the flag records the copy.
			if (iscopy!=1){
				if (!DeadHunter.MODE_LEVEL_LOADFROMRESOURCES){
					SaveMissions.copyResourcesToDocuments();
					SaveLoadData.saveInt ("isCopyScenes" ,1,false);
				}
			}
			
			LoadMission.check_available_regions();
			LoadMission.load_regions_names();
			LoadMission.busca_misiones_existentes(1);
			LoadMission.last_type_mission_selected = 1;
			
			Invoke("nexttutorial",1f);
		}
		
		
		EtceteraAndroid.cancelAllNotifications();
	}
	
	private void next()
	{
		CancelInvoke("forzarpasarnivel");
		
		async = Application.LoadLevelAsync("main");
		
		Load();
	}
	
	
	/// <summary>
	/// Reschedules itself every second until the gate opens, then loads the ServerMaps scene.
	/// </summary>
	void nextDownloadScene()
	{
		if (yapuedespasardenivel==false){
			Invoke("nextDownloadScene",1f);
			return;
		}
		
		CancelInvoke("forzarpasarnivel");
		
		async = Application.LoadLevelAsync("ServerMaps");
		
		Load();
	}
	
	void nexttutorial()
	{
		if (yapuedespasardenivel==false){
			Invoke("nexttutorial",1f);
			return;
		}
		
		CancelInvoke("forzarpasarnivel");
		
		// Sets the tutorial map title and mission before loading the room scene in cutscene mode.
		LoadMission.actual_map_title = "JACKSONVILLE - 12 DAYS LATER";
		
		LoadMission.carga_mision("",1,1,1);
		
		DeadHunter.MODE_CUTSCENE = true;
		
		async = Application.LoadLevelAsync("room");
		
		Load();
		
	}
	
	IEnumerator Load()
	{
		yield return async;
	}
	
	void Update()
	{
		
		if(async != null)
		{
			// Progress runs from 0 to 1; for example 0.455 becomes 45.5 and rounds up to 46%.
			int prog = Mathf.CeilToInt(async.progress * 100f);
			loading_text.text = LoadLanguage.gettext("LOADING")+"... " + prog + "%";
			loading_text.Commit();
		}
	}


    /// <summary>
    /// Adds up the whole days, hours, minutes and seconds since the epoch, dropping fractions; for
    /// example 1 day 2 h 3 min 4 s gives 86400 + 7200 + 180 + 4 = 93784.
    /// </summary>
    long convert_seconds(System.DateTime mytime)
    {

        System.DateTime unixEpoch = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        System.TimeSpan unixTime = mytime - unixEpoch;

        return unixTime.Days*24*60*60 + unixTime.Hours*60*60 + unixTime.Minutes*60 + unixTime.Seconds;

    }
}
