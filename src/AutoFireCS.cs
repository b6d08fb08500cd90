/*
 * Runs the player's first-person shooting view for a mission. Start restores weapon and mission
 * settings, places the player at a spawn point, builds the weapon models and prepares the UI;
 * startgame then plays optional intro cameras through startgame2 to startgame5 before zombies are
 * activated. Update turns the view from touch deltas (or values a FingerManager writes into
 * posX/posY), adds sway and recoil in moveCam, and keeps lateral moves inside the spawn's limits.
 * A shot goes start_dispara, disparar, then the dispara coroutine, which raycasts, applies damage,
 * counts kills and can end the mission through final; reloading runs through timed Invokes from
 * action_recarga. Power-ups share pre_select_powerup with one confirm or purchase dialog and tick
 * down once per second through InvokeRepeating, and many methods are reached by name through
 * Invoke, StartCoroutine or SendMessage strings, so renaming them breaks those calls silently.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AutoFireCS: MonoBehaviour
{
	/// <summary>
	/// Handed to AdsManager.instance.addEquipGG2[2] at the end of Start.
	/// </summary>
	public GameObject freeEquip;
	/// <summary>
	/// Start resets its local position to (0, 0, 0.9) each time the scene begins.
	/// </summary>
	public Transform weapon_offset;

	/// <summary>
	/// Index of the touch that last reported a Moved phase; a Stationary phase on that same index
	/// zeroes posX and posY so a resting finger stops turning the view.
	/// </summary>
	private int id_touch_moved;
	/// <summary>
	/// When one exists in the scene, Update skips its own touch reading; Start hands this component
	/// to it through myautofire.
	/// </summary>
	private FingerManager myfingermanager;

	/// <summary>
	/// 1024 divided by the screen width (and 768 by the height below), so touch deltas are scaled
	/// to a 1024x768 reference. On a 2048-pixel-wide screen this is 0.5, so the same pixel sweep
	/// turns the view half as far.
	/// </summary>
	private float multiplicadorScreen_X;
	private float multiplicadorScreen_Y;

	/// <summary>
	/// Index into spawnplayervalues. Start overwrites it from LoadMission.SpawnPlayerID, and a
	/// value of 0 makes startgame skip the intro camera path unless the mission uses a helicopter.
	/// </summary>
	public int spawnID =	1;
	/// <summary>
	/// Filled in Start from the children of the "SpawnsPlayer" object in hierarchy order, so
	/// spawnID refers to child position, not to a name.
	/// </summary>
	public SpawnPlayerValues[] spawnplayervalues;
	private createmutantes mycreatemutantes;

	public GameObject cameragui;
	/// <summary>
	/// Busy flag raised while cambiazoom runs and by scroll_zoom; while set, dispara refuses to
	/// fire, swap_weapon is blocked and standalone touch reading sends no deltas.
	/// </summary>
	public bool is_scroll_zooming;
	/// <summary>
	/// True from the start of a reload until next_action_recarga; blocks firing, zoom changes and
	/// the radar button.
	/// </summary>
	public bool is_reloading;
	public bool isMouse;
	/// <summary>
	/// While true, Update copies the mouse position into initialmouseposition each frame, and
	/// moveCam subtracts that from posX/posY.
	/// </summary>
	public bool iniciarmouse;
	public Vector3 initialmouseposition;
	private Ray ray ;
	private RaycastHit rayHitInfo = new RaycastHit();
	/// <summary>
	/// Public, but Update recomputes it every frame from the zoom state, so an Inspector value only
	/// lasts until the first frame.
	/// </summary>
	public float rotateSpeed = 5.0f;
	public Transform player;
	/// <summary>
	/// Resting position of the player; lateral moves change it and Update places the player at it
	/// plus a small recoil offset each frame.
	/// </summary>
	public Vector3 playerPOS;


	/// <summary>
	/// Accumulated view angles in degrees. Start seeds them from the player's rotation so the first
	/// moveCam does not snap; moveCam adds touch input and clamps them to the spawn's limits.
	/// </summary>
	private float pitch;
	private float yaw;
	private Vector3 oRotation = new Vector3(0,0,0);
	public float posX;
	public float posY;
	/// <summary>
	/// Smoothed sway offset that moveCam eases toward a sine or cosine target and adds to the
	/// player's rotation.
	/// </summary>
	private Vector3 sintarget;
	/// <summary>
	/// -4, 0 or 4 as set by StartMoveLeft, StartMoveRight and StopMove; Update shifts playerPOS by
	/// 0.1 times this, so 0.4 units per frame while moving.
	/// </summary>
	private int player_move_leftright = 0;

	private Vector2 finger_initialpos;

	/// <summary>
	/// Recoil offset. Automatic fire re-randomises it every 0.1 s after a hit; Update eases it back
	/// toward zero and it feeds both the player position and the sway target.
	/// </summary>
	private Vector3 player_dispersion_disparo = new Vector3(0,0,0);

	/// <summary>
	/// Start replaces this with the saved "move_sensibilidad" setting, falling back to
	/// DeadHunter.move_sensibilidad_default.
	/// </summary>
	public float move_sensibilidad = 1.25f;

	private bool ui_pressed = false;
	public Camera camaraplayer;
	public Camera camaraUI;
	public GameObject camara_action_obj;
	public Camera camaraUI_actioncam;
	public tk2dTextMesh actioncam_text;


	private GameObject camcuerda;
	/// <summary>
	/// True while the intro rope camera is on screen; desactiveBulletCam checks it so a bullet
	/// camera ending during the intro finishes the intro instead of restoring the player camera.
	/// </summary>
	private bool CamCuerda_activada = false;
	/// <summary>
	/// Guards the part of startgame5 that starts tutorials, zombies and the look raycast, because
	/// several intro paths can call startgame5 more than once.
	/// </summary>
	private bool startgame5_iniciado = false;

	public Renderer gui_zoom_mirilla;
	public Renderer gui_mirilla;
	public tk2dSprite gui_mirilla_sprite;
	/// <summary>
	/// 0.75 while optimize_cam_screen has shrunk the player camera's viewport, 1.0 otherwise;
	/// scroll_zoom multiplies it into the field of view.
	/// </summary>
	private float multiplicador_cam_rect = 1.0f;
	public tk2dUIScrollbar scrollzoombar;
	public tk2dTextMesh scroolzoomtext;
	public GameObject btn_move_left;
	public GameObject btn_move_right;
	public GameObject btn_cambiarweapon;
	public bool allow_swap_weapon = true;
	public GameObject btn_recargarmanual;
	public GameObject btn_zoom;
	public GameObject btn_fire;
	public GameObject btn_panelbalas;
	public GameObject btn_pausa;

	/// <summary>
	/// Set by getweaponmodel for weapons whose tipo_recarga is 3. Then ammo comes from the saved
	/// "missiles" count or the mission objective, reloads do not refill it, and an empty shot opens
	/// the purchase dialog.
	/// </summary>
	public bool bullets_limited = false;
	/// <summary>
	/// Rounds in the current weapon. The two fields below keep each weapon's count across swaps,
	/// and a stored 0 is treated as "refill to capacity" by getweaponmodel.
	/// </summary>
	public int bullets_remain;
	public int bullets_remain_primaria;
	public int bullets_remain_secundaria;

	public tk2dTextMesh gui_bullets_remain;
	/// <summary>
	/// A shot is allowed once Time.time reaches this plus the weapon's time_next_fire; reloads push
	/// it forward to keep the fire button locked until the reload ends.
	/// </summary>
	private float time_last_fire = 0;
	private float time_last_recarga = 0;



	public tk2dSprite button_fire_sprite;
	public tk2dSprite button_zoom_sprite;
	public tk2dSlicedSprite button_radar_sprite;
	public tk2dSlicedSprite button_spanky_sprite;
	public tk2dSlicedSprite button_hollowbullets_sprite;
	public tk2dSlicedSprite button_dogs_sprite;

	public GameObject bulletprefab;
	public GameObject bulletwithCamprefab;
	public GameObject bulletSecundariawithCamprefab;
	public GameObject MisilwithCamprefab;
	/// <summary>
	/// Missile instance parented to weapon_models until dispara releases it toward the hit point.
	/// </summary>
	private GameObject misil_created;

	public GameObject muzzleFlashFront;
	public GameObject explosionFX;
	public Vector3 originalPosMuzzle;
	/// <summary>
	/// Origin of bullet trails, bullet cameras and explosions; getweaponmodel moves it onto the
	/// active weapon's "spawnweapon" child, and Start falls back to this transform when unset.
	/// </summary>
	public Transform spawnPoint;
	public Transform spawnMisilPoint;
	public AudioSource disparo_sound;
	public AudioClip disparo_clip;
	public AudioClip disparo_ametralladora_clip;
	public AudioClip disparo_rpg_clip;
	public AudioClip cartridge_clip;
	public AudioClip cartridge_clip_out;
	public AudioClip pestillo_clip;
	public AudioClip recamara_clip;
	public AudioClip cambia_zoom_sound;
	public AudioClip radar_soundclip;
	public AudioClip crossbow_clip;

	public LayerMask HitLayers;
	/// <summary>
	/// Two uses: true for 0.1 s after each shot until end_dispara clears it, and set by dialogs and
	/// tutorial code to lock input. Update returns at once while it is set and the weapon is not
	/// automatic.
	/// </summary>
	public bool isfiring = false;
	/// <summary>
	/// Stops start_dispara from restarting fire while the button is held; stop_dispara clears it,
	/// so a semi-automatic weapon needs a stop between shots.
	/// </summary>
	public bool isholdfirebutton = false;
	/// <summary>
	/// Marks that the current burst already started its recoil randomising; stop_dispara clears it.
	/// </summary>
	public bool isdispersion = false;
	public Transform mytransform;


	public Transform weapon_transform;


	private Vector3 stability_target;
	/// <summary>
	/// The sign of each component picks cosine or sine for that sway axis in moveCam;
	/// check_stability re-rolls it every 2 seconds.
	/// </summary>
	private Vector2 random_stability;
	/// <summary>
	/// Frame counter used as the sway phase; moveCam adds 1 per call, so sway speed depends on
	/// frame rate.
	/// </summary>
	private int t = 0;

	public GameObject weapon_models;
	public Animation weapon_zoomINOUT;
	/// <summary>
	/// Set when a reload starts while zoomed: cambiazoom zooms out first, and next_action_recarga
	/// zooms back in and clears the flag, keeping the zoom button disabled in between.
	/// </summary>
	private bool zoom_after_recarga = false;


	public GameObject weapon_object;
	public GameObject weapon_object_secundaria;
	public GameObject weapon_object_radar;
	public Animation rifle_animation;
	public Animation hand_animator;
	/// <summary>
	/// Name of the hand clip playing when the radar takes over, replayed by desactivar_radar.
	/// </summary>
	private string old_handanimation;

	public GameObject bloodsplatter;
	public GameObject[] concretesplatter;
	public GameObject[] glassplatter;

	public tk2dTextMesh final_text;
	
	/// <summary>
	/// Set once the mission is won or lost so later hits on humans or objective kills do not end it
	/// again.
	/// </summary>
	public bool endgame = false;
	public tk2dTextMesh zombies_uipanel_counter;
	public tk2dTextMesh humans_uipanel_counter;
	public GameObject humans_uipanel_obj;
	public GameObject zombies_uipanel_obj;


	public TriggerBulletCam triggersBulletsCams;
	/// <summary>
	/// Camera taken from TriggerBulletCam for a kill replay; isbulletcam_active stops a second
	/// replay from starting while one is showing.
	/// </summary>
	private Camera activeBulletCamera;
	private bool isbulletcam_active = false;

	public GameObject fx_headshot_template;
	public fxAnimation fx_headshot;
	
	public tk2dTextMesh ui_sms;

	public GameObject camblack;
	public GameObject panel_pause_template;
	/// <summary>
	/// One-shot guard so the death camera in activa_cam_muerte starts at most once.
	/// </summary>
	private bool camaramuertefinal_activada = false;

	private Transform spawnweapon_principal;
	private Transform spawnweapon_secundaria;

	/// <summary>
	/// Extra zombies added to the kill objective by add_zombie_panels_zombies; every objective
	/// check uses mission_zombies_objetive plus this value.
	/// </summary>
	public int humans_convert_to_zombie = 0;

	/// <summary>
	/// Position handed to activa_cam_muerte when the last permitted human is lost.
	/// </summary>
	public Vector3 lastzombiemordiendo_pos;

	/// <summary>
	/// Time.time when each power-up started; the matching countdown compares the current time
	/// against this plus the power-up's duration.
	/// </summary>
	private float actual_timer_spanky;
	private float actual_timer_bullets;
	private float actual_timer_dog;
	private float actual_timer_radar;
	public tk2dTextMesh spankys_text;
	public tk2dTextMesh bullets_hollow;
	public tk2dTextMesh dogs_text;
	public tk2dTextMesh radar_text;	
	
	public tk2dTextMesh spankys_timer_text;
	public tk2dTextMesh bullets_timer_hollow;
	public tk2dTextMesh dogs_timer_text;
	public tk2dTextMesh radar_timer_text;

	public tk2dSprite spanky_btn_sprite;
	public tk2dSprite bullets_btn_sprite;
	public tk2dSprite dog_btn_sprite;
	public tk2dSprite radar_btn_sprite;	
	
	public tk2dSlicedSprite spanky_btn_sprite_bg;
	public tk2dSlicedSprite bullets_btn_sprite_bg;
	public tk2dSlicedSprite dog_btn_sprite_bg;
	public tk2dSlicedSprite radar_btn_sprite_bg;

	public GameObject spanky_btn;
	public GameObject bullets_btn;
	public GameObject dog_btn;
	public GameObject radar_btn;

	public Color32 color_iluminado;

	private int balas_especiales;
	private int spankys;
	private int dogs;
	private int radarcells;
	/// <summary>
	/// Active flags for each power-up, set by the post_activate methods and cleared when their
	/// countdown ends.
	/// </summary>
	private bool bool_balasespeciales;
	private bool bool_spankys;
	private bool bool_dogs;
	public bool bool_radar;

	public GameObject fx_freeze;

	public AudioSource music;
	public AudioClip clip_tension;
	public AudioClip clip_final_ok;
	public AudioClip clip_final_failed;

	/// <summary>
	/// When false, update_extrapowers hides that power-up's button and its activar/desactiva
	/// helpers return without touching it.
	/// </summary>
	public bool allow_spankys = true;
	public bool allow_hollows = true;
	public bool allow_dogs = false;
	public bool allow_radar = true;
	
	/// <summary>
	/// When true, the confirm panel is shown before a power-up is spent; when false,
	/// activate_powerup runs immediately.
	/// </summary>
	public bool open_question_powerups = true;

	public GameObject ui_aceptar_powerup;
	public tk2dTextMesh aceptar_powerup_text;
	/// <summary>
	/// Power-up awaiting confirmation or purchase: 1 spanky, 2 hollow bullets, 3 dog, 4 missiles, 5
	/// radar, 0 none.
	/// </summary>
	private int pre_select_powerup = 0;

	/// <summary>
	/// Currency and price of the pending purchase; a currency of 0 uses the "money" save key and 1
	/// uses "gold".
	/// </summary>
	private int pre_tipo_moneda = 0;
	private int pre_valor_moneda = 0;


	public GameObject ui_comprar_mas;
	public GameObject ui_comprar_mas_gold_icon;
	public GameObject ui_comprar_mas_money_icon;
	public tk2dTextMesh ui_comprar_mas_title;
	public tk2dTextMesh ui_comprar_mas_gold_value;
	public tk2dTextMesh ui_comprar_mas_money_value;

	public Vector3 look_position;
	public bool login_to_fb_opened = false;
	public bool purchasing_opened = false;

	/// <summary>
	/// Spawn-specific factor applied to every field-of-view formula in this class; Start takes it
	/// from the spawn's corrector_zoom when that is not 1.
	/// </summary>
	public float correctorZoomSpawnPlayer = 1.0f;


	private RadarControl myradarcontrol;
	private HelicopterController helicopter_controller;
	private AICar car_controller;

	public Transform CamMordido_obj;
	public Camera CamMordido;
	public GameObject CamMordido_triangle;

	/// <summary>
	/// True when weapon id 26 is selected; every hit on a person then becomes a critical, instantly
	/// lethal hit.
	/// </summary>
	bool isCutter = false;
	/// <summary>
	/// True while hollow bullets are active, making every hit on a person critical.
	/// </summary>
	bool allow_golpe_critico = false;
	/// <summary>
	/// Per-shot critical flag; dispara clears it after applying the hit.
	/// </summary>
	bool is_golpe_critico = false;
	public CriticalHitUI criticalhitUI;

  	public GameObject crosshuman;
    /// <summary>
    /// When true, moveCam returns before touching pitch, yaw or the player's rotation.
    /// </summary>
    public bool freezeMovingOnPlay = false;

	/// <summary>
	/// Raised from final once, before the game status switches to final.
	/// </summary>
	public event System.Action OnEndGame;
    
	/// <summary>
	/// Detaches the camera from its parent so it stays at pos, shows it with its triangle marker,
	/// and hides both again 12 seconds later.
	/// </summary>
	public void activarCamMordido(Vector3 pos)
	{
		CamMordido_obj.parent = null;
		CamMordido.enabled = true;
		CamMordido.transform.position = pos;
		CamMordido_triangle.SetActive(true);
		Invoke("desactivarCamMordido", 12.0f);
	}

	private void desactivarCamMordido()
	{
		CamMordido.enabled = false;
		CamMordido_triangle.SetActive(false);
	}

	// Use this for initialization
	void Start ()
	{
		// Start order matters: statistics and weapon data load first, weapon models must exist
		// before getweaponmodel reads them, the spawn must be placed before pitch and yaw are
		// seeded from the player's rotation, and the headshot effect and power-up counts are
		// prepared before play.
		mycreatemutantes = FindObjectOfType<createmutantes>();
		triggersBulletsCams = FindObjectOfType<TriggerBulletCam>();

		// Statistics are loaded once; the static flag keeps later scenes from reloading them.
		if(Metricas.estadisticas_fileloaded == false)
			Metricas.estadisticas_load_from_file();

		// When weapons are not yet loaded or no weapon is selected, the selections come from saved
		// keys, defaulting to weapon 0 as primary and weapon 1 as secondary.
		if(WeaponsManager.weapons_loaded == false || WeaponsManager.id_arma_selected == -1)
		{
			WeaponsManager.Load_armas();

			Debug.Log("CARGA ARMAMENTO POR DEFECTO");
			WeaponsManager.id_arma_selected = SaveLoadData.loadInt("id_arma_selected", 0);
			WeaponsManager.id_arma_primaria = SaveLoadData.loadInt("id_arma_primaria", 0);
			WeaponsManager.id_arma_secundaria = SaveLoadData.loadInt("id_arma_secundaria", 1);
		}
		mytransform = transform;
		camaraplayer = mytransform.GetComponent<Camera>();
		// Raises the extra camera multiplier to its configured minimum before it scales the field
		// of view.
		DeadHunter.multiplier_cam_size_aditional = Mathf.Max(DeadHunter.min_multiplier_cam_size_aditional, DeadHunter.multiplier_cam_size_aditional);
		// Unzoomed field of view is corrector times default size times extra multiplier; the same
		// formula restores it after zooming out and in final.
		camaraplayer.fieldOfView = correctorZoomSpawnPlayer*DeadHunter.default_cam_size*DeadHunter.multiplier_cam_size_aditional;
		move_sensibilidad = SaveLoadData.loadFloat("move_sensibilidad", DeadHunter.move_sensibilidad_default);
		
		camaraUI = cameragui.GetComponent<Camera>();
		camara_action_obj.SetActive(false);
		camaraUI_actioncam.enabled = false;
		gui_zoom_mirilla.enabled = false;
		gui_mirilla.enabled = true;
		gui_mirilla_sprite.scale = new Vector3(25,25,25);
		// gui_mirilla was just enabled, so this sets the full-screen viewport and a multiplier of
		// 1.
		optimize_cam_screen();
	
		is_scroll_zooming = false;
		is_reloading = false;
		DeadHunter.iszoom = false;

		btn_recargarmanual.SetActive(false);

		muzzleFlashFront.active = false;
		// The muzzle flash starts hidden; dispara shows it per shot and end_dispara hides it
		// again.
		originalPosMuzzle = muzzleFlashFront.transform.localPosition;

		//***aqui decidimos signo de arma que vamos a cargar
		WeaponsManager.id_arma_selected = WeaponsManager.id_arma_primaria;
		// Missions start on the primary weapon, except helicopter missions, which start on the
		// secondary.
		if(LoadMission.helicopter > 0)
		{
			WeaponsManager.id_arma_selected = WeaponsManager.id_arma_secundaria;
		}


		
		// Mission type 3 with an objective above 2 forces the secondary weapon and removes weapon
		// swapping.
		if(LoadMission.mission_type == 3 && LoadMission.mission_zombies_objetive > 2 )
		{
			allow_swap_weapon = false;
			if(btn_cambiarweapon)
				btn_cambiarweapon.SetActive(false);
			WeaponsManager.id_arma_selected = WeaponsManager.id_arma_secundaria;
		}



		// createweaponmodels instantiates the weapons; getweaponmodel then shows the selected one
		// and takes its ammo, animation and muzzle point from it.
		createweaponmodels();
		getweaponmodel();
		
		player.eulerAngles = LoadMission.initialrotation;
		
		GameObject playerfirespot = GameObject.Find("SpawnsPlayer");	
		// The array is sized from the spawn container's children, and spawnID indexes it directly,
		// so a SpawnPlayerID beyond the child count throws here.
		spawnplayervalues = new SpawnPlayerValues[playerfirespot.transform.childCount];
		int id = 0;
		foreach(Transform tr in playerfirespot.transform)
		{
			spawnplayervalues[id]=tr.GetComponent<SpawnPlayerValues>();
			id++;
		}
		spawnID = LoadMission.SpawnPlayerID;

		player.position=spawnplayervalues[spawnID].transform.position;
		// A spawn with a nonzero offsetX_max slides along X, so the mission's start offset is
		// applied to X; otherwise the offset goes to Z, matching the axis Update clamps during
		// lateral moves.
		if(spawnplayervalues[spawnID].offsetX_max!=0)
		{
		  player.position += new Vector3(LoadMission.initialposXoffset,0,0);
		}
		else
		{
		  player.position += new Vector3(0,0,LoadMission.initialposXoffset);
		}

		playerPOS = player.position;
		// A spawn with its own zoom corrector replaces the default and recomputes the field of
		// view with it.
		if(spawnplayervalues[spawnID].corrector_zoom!=1.0f)
		{
			correctorZoomSpawnPlayer = spawnplayervalues[spawnID].corrector_zoom;
			camaraplayer.fieldOfView = correctorZoomSpawnPlayer*DeadHunter.default_cam_size*DeadHunter.multiplier_cam_size_aditional;
		}

		if(spawnPoint == null)
		{
			spawnPoint = transform;
		}
		
		isfiring = false;
		isholdfirebutton = false;
		isdispersion = false;
		// Re-rolls the sway pattern every 2 seconds, starting 1 second in.
		InvokeRepeating("check_stability", 1.0f, 2.0f);

		// Treats the scene start as the last shot, so the first shot waits one time_next_fire
		// interval.
		time_last_fire = Time.time;

		scrollzoombar.gameObject.SetActive(false);


		// The zoom slider stays hidden until a zoom overlay weapon zooms in, but its saved
		// position is restored now.
		scrollzoombar.Value = SaveLoadData.loadFloat("last_scrollzoom", 1.0f);
		
		// Seeding pitch and yaw from the rotation set above keeps moveCam from snapping the view
		// back to zero.
		oRotation = player.eulerAngles;
		pitch = oRotation.x;
		yaw = oRotation.y;

		weapon_offset.localPosition = new Vector3(0,0,0.9f);

		update_gui_text();
		create_panels_zombies_humans();

		// One headshot effect instance is created here and reused for every headshot.
		GameObject tr_new = (GameObject)GameObject.Instantiate(fx_headshot_template);
		fx_headshot = tr_new.GetComponent<fxAnimation>();


		// Power-up counts come from saved keys and are written back when spent or bought.
		balas_especiales = SaveLoadData.loadInt("bullets_hollow", 0);
		spankys = SaveLoadData.loadInt("spankys", 0);
		dogs = SaveLoadData.loadInt("dogs_received", 0);
		radarcells = SaveLoadData.loadInt("radarcells", 0);


		ui_aceptar_powerup.SetActive(false);

		update_extrapowers();


		// Music starts silent and fades to the player's music volume over 2 seconds; with volume 0
		// it is not started and music stays unset.
		GameObject musicObj = GameObject.Find("music");
		if(musicObj && DeadHunter.music_volumen>0)
		{
			music = musicObj.GetComponent<AudioSource>();
			music.volume = 0.0f;
			iTween.AudioTo(musicObj, iTween.Hash("volume",DeadHunter.music_volumen, "time",2));
			music.Play();
		}

		// With a FingerManager present, Update stops reading touches itself and relies on it to
		// fill posX and posY.
		myfingermanager = FindObjectOfType<FingerManager>();
		if(myfingermanager)
		{
			myfingermanager.myautofire = this;
		}
		multiplicadorScreen_X = 1024.0f/Screen.width;
		multiplicadorScreen_Y = 768.0f/Screen.height;

		// In cutscene mode both cameras and the music are stopped; end_cutscene_01 restarts the
		// music after 14 seconds, and end_cutscene_02 restores the cameras when called.
		if(DeadHunter.MODE_CUTSCENE)
		{
			if(camaraplayer)
				camaraplayer.enabled = false;
			if(camaraUI)
				camaraUI.enabled = false;
			if(music && music.isPlaying)
				music.Stop();

			Invoke("end_cutscene_01", 14.0f);
		}

		// Clears the on-screen message text left from the previous mission.
		hide_mensaje();

		// Records the weapon setup and the mission's recommended values for the mission metrics
		// sent on the next line.
		Metricas.played_arma_primaria_usada = WeaponsManager.id_arma_primaria;
		Metricas.played_arma_secundaria_usada = WeaponsManager.id_arma_secundaria;
		Metricas.played_potencia_arma_primaria = WeaponsManager.selected_actual_power;
		Metricas.played_potencia_recomendada = LoadMission.mission_recomended_power;
		// Stability is reported as 100 minus the rounded-up percentage of the maximum; stability 6
		// with a maximum of 20 gives 100 - 30 = 70.
		Metricas.played_estabilidad_arma_primaria = 100-Mathf.CeilToInt(100.0f*(WeaponsManager.selected_actual_stability/DeadHunter.stability_max_value));
		Metricas.played_estabilidad_recomendada = LoadMission.mission_recomended_stability;
		// Zoom is reported as half the gap below the maximum, the same scale scroll_zoom shows as
		// "x"; a maximum of 40 and a zoom of 20 give 10.
		Metricas.played_zoom_arma_primaria = (DeadHunter.zoom_max_value-WeaponsManager.selected_actual_zoom)*0.5f;
		Metricas.played_zoom_recomendada = LoadMission.mission_recomended_zoom;
		Metricas.played_capacidad_arma_primaria = WeaponsManager.selected_actual_capacity;
		Metricas.played_capacidad_recomendada = LoadMission.mission_recomended_capacity;

		Metricas.sendInitialMissionToFlurry();

		if(DeadHunter.sendGA==true)
		{
			string location = Metricas.formatMission(Metricas.played_region, Metricas.played_type_mission, Metricas.played_mission_number);
		}
		AdsManager.instance.addEquipGG2[2] = freeEquip;
	}

	/// <summary>
	/// Restarts the music with the same 2-second fade-in that Start uses, after the cutscene delay.
	/// </summary>
	private void end_cutscene_01()
	{
		GameObject musicObj = GameObject.Find("music");
		if(musicObj && DeadHunter.music_volumen>0)
		{
			music = musicObj.GetComponent<AudioSource>();
			music.volume = 0.0f;
			iTween.AudioTo(musicObj, iTween.Hash("volume",DeadHunter.music_volumen, "time",2));
			music.Play();
		}

	}

	/// <summary>
	/// Turns the player and UI cameras back on after a cutscene.
	/// </summary>
	public void end_cutscene_02()
	{
		if(camaraplayer)
			camaraplayer.enabled = true;
		if(camaraUI)
			camaraUI.enabled = true;
	}
	
	/// <summary>
	/// Builds a mission key by concatenating map, type and number (map 1, type 1, number 1 gives
	/// "111") and maps known keys to a tutorial step; unknown keys leave m at 0 and no tutorial
	/// starts.
	/// </summary>
	private void check_tutorial()
	{
		string id_mission = LoadMission.mission_map+string.Empty+LoadMission.mission_type+string.Empty+LoadMission.number_mission;
		int m = 0;
		switch(id_mission)
		{
			case "111":
				m = 1;
				// The first mission also forces weapon stability to 6 for its tutorial.
				WeaponsManager.selected_actual_stability = 6;
			break;
			case "112":
				m = 22;
			break;
			case "113":
				m = 3;
			break;
			case "114":
				m = 2;
			break;
			case "141":
				m = 4;
			break;
			case "115":
				m = 8;
			break;
			case "116":
				m = 5;
			break;
			case "117":
				m = 7;
			break;
			case "118":
				m = 6;
			break;
		}
		
		// Starting a tutorial also shows the weapons and sets the game to playing before the
		// tutorial's first step is activated.
		if(m!=0)
		{
			GameObject tutorialobj = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/MODE_TUTORIAL"));
			tutorialobj.name="MODE_TUTORIAL";
			ModeTutorial mytutorial = tutorialobj.GetComponent<ModeTutorial>(); 
			if(mytutorial)
			{
				weapon_models.SetActive(true);				
				DeadHunter.status_game=DeadHunter.STATUS_GAME_PLAYING;
				mytutorial.ActivarTutorialGame(m);
			}
		}
	}
	
	
	/// <summary>
	/// Entry point that leaves the intro and starts play; car missions start the car first.
	/// </summary>
	public void startgame()
	{
	
		camblack = GameObject.Find("CameraBlack");
Debug.Log("LoadMission.CarPathId:"+LoadMission.CarPathId);
		// A CarPathId of 1 or more marks a car mission; the AICar in the scene gets its audio and
		// movement started.
		if(LoadMission.CarPathId>=1)
		{
			car_controller = FindObjectOfType<AICar>();
			if(car_controller)
			{
				Debug.Log("encontrado car controller");
				car_controller.start_audio();
				car_controller.start_car_game();		
			}
			else
			{
				Debug.Log("NO encontrado car controller");
			}		
		}
		
		
		// The intro camera path plays only for a nonzero spawn or in helicopter missions, and only
		// when a "CameraBlack" object exists; spawn 0 outside helicopters goes straight to
		// startgame5.
		if(spawnID!=0 || LoadMission.helicopter > 0 )
		{
			
			
			if(camblack)
			{
			Invoke("startgame2", 0.1f);
			weapon_models.SetActive(false);
			}			
		}
		else
		{
			startgame5();
		}
		
		
	}

	public void PreCargaDOF()
	{
	}

	private void deactivateDOF()
	{
	}
	
	/// <summary>
	/// Shows the rope camera when present, then plays the camera path for the current spawn; every
	/// failing lookup falls through to startgame5 so play still starts.
	/// </summary>
	private void startgame2()
	{
		camcuerda = GameObject.Find("PathSpawnsCameras/CameraCuerda");
		if(camcuerda)
		{
			CamCuerda_activada = true;		
			camcuerda.GetComponent<Camera>().enabled=true;
			camaraplayer.enabled = false;
			camaraUI.enabled = false;
			camara_action_obj.SetActive(true);
			camaraUI_actioncam.enabled=true;
		}
		else
		{
			// Without a rope camera the game starts immediately. The camera path below is still
			// looked up and played, so startgame5 is reached again later; only its first call
			// starts play.
			startgame5();
		}
		
		// Path objects are found by name, so spawn 2 plays "PathCamera2"; helicopter missions use
		// "PathCameraHelicopter" instead.
		GameObject objetopath = GameObject.Find("PathSpawnsCameras/PathCamera"+spawnID);
		if(LoadMission.helicopter>0)
		{
			helicopter_controller =  FindObjectOfType<HelicopterController>();		
			objetopath = GameObject.Find("PathSpawnsCameras/PathCameraHelicopter");		
			if(helicopter_controller)
			{
				helicopter_controller.start_audio();
			}
			Debug.Log("cam helicopter");
		}
		
		if(objetopath)
		{
			CameraPathBezierAnimator mypath = objetopath.GetComponent<CameraPathBezierAnimator>();
			if(mypath)
			{
				mypath.Play();
				// startgame3 is scheduled 0.3 seconds before the path ends so the screen fade
				// starts before the camera stops.
				Invoke("startgame3", mypath.pathTime-0.3f);
			}
			else
			{
				startgame5();
			}
		}
		else
		{
			startgame5();
		}
	}
	
	
	/// <summary>
	/// Fades the screen through CameraBlack's "activar" message and hands over to startgame4 half a
	/// second later.
	/// </summary>
	private void startgame3()
	{
		if(camblack)
		{
			camblack.SendMessage("activar", SendMessageOptions.DontRequireReceiver);
			Invoke("startgame4", 0.5f);
		}
		else
		{
			startgame5();
		}
	}
	
	/// <summary>
	/// Switches from the rope camera back to the player and UI cameras, then starts play.
	/// </summary>
	private void startgame4()
	{
		if(  camcuerda )
		{
		
			CamCuerda_activada = false;
			camcuerda.GetComponent<Camera>().enabled=false;
			camaraplayer.enabled = true;
			camaraUI.enabled = true;
			camara_action_obj.SetActive(false);		
			camaraUI_actioncam.enabled=false;

		}
		startgame5();

	}
	
	/// <summary>
	/// Reached from several intro paths, so everything outside the guarded block must be safe to
	/// repeat.
	/// </summary>
	private void startgame5()
	{
		Debug.Log("startgame5");
		// The rope camera is turned off on every call so a fallback path cannot leave it on over
		// the player camera.
		if(camcuerda)
		{
			camcuerda.GetComponent<Camera>().enabled=false;
			CamCuerda_activada = false;
		}
		// Tutorial, zombie activation and the periodic look raycast start once per scene.
		if(!startgame5_iniciado)
		{
			startgame5_iniciado = true;
			check_tutorial();
			mycreatemutantes.activarZombies();
			InvokeRepeating("detectar_look_position",1.0f, 0.1f);
		}
		// Weapon models, hidden during the intro, are shown again and the helicopter is started on
		// each call.
		weapon_models.SetActive(true);
		
		if(LoadMission.helicopter>0 && helicopter_controller)
			{
			Debug.Log("Encontrado Helicoptero");
			helicopter_controller.start_helicopter_game();
			
		}
	}
	
	/// <summary>
	/// Runs every 0.1 s to record where the view points and to flag humans under the zoom overlay.
	/// </summary>
	private void detectar_look_position()
	{
		RaycastHit rayHitposition;
		// The hit result is not checked, so on a miss look_position takes the point of the empty
		// hit.
		Physics.Raycast(mytransform.position, mytransform.forward, out rayHitposition, 100000.0f, HitLayers.value);
		look_position =  rayHitposition.point;
		if(crosshuman.activeSelf)
		{
			crosshuman.SetActive(false);
		}
		
		// The human marker is shown only with the zoom overlay active, a hit on layer 8, and a
		// PersonControl2 on the hit's root whose ishuman is set; the line above hides it first, so
		// it disappears as soon as one condition fails.
		if(rayHitposition.transform && gui_zoom_mirilla.enabled && rayHitposition.transform.gameObject.layer==8)
		{
			PersonControl2 objetivo1 = rayHitposition.transform.root.GetComponent<PersonControl2>();
			if(objetivo1 && objetivo1.ishuman && ! crosshuman.activeSelf)
			{
				crosshuman.SetActive(true);				
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// While a semi-automatic shot is within its 0.1-second firing window, the whole frame is
		// skipped: no look, no lateral move and no recoil decay.
		if(isfiring==true && WeaponsManager.selected_actual_automatic==0)
			return;

		
		// Turning speed is based on the primary weapon or, in missions with a given weapon, on
		// that weapon.
		int id_weapon_test = WeaponsManager.id_arma_primaria;
		if(DeadHunter.es_arma_cedida == true)
			id_weapon_test = DeadHunter.id_arma_cedida;

		int zoom_mirilla_value = WeaponsManager.has_mirilla_zoom[id_weapon_test];

		// Zoom overlay weapons turn slower the narrower the view: a field of view of 10 with a
		// factor of 1 gives 1.0, never below 0.1. Zoom without the overlay keeps full speed for
		// primary weapons and halves it for others.
		if(DeadHunter.iszoom && zoom_mirilla_value==1)
			rotateSpeed = Mathf.Max(0.1f, camaraplayer.fieldOfView*0.1f*DeadHunter.factor_desptouchconzoom);
		else if(DeadHunter.iszoom && zoom_mirilla_value==0)
		{
			if(WeaponsManager.is_primary[WeaponsManager.id_arma_selected] == 1 || (DeadHunter.es_arma_cedida == true && WeaponsManager.is_primary[DeadHunter.id_arma_cedida] == 1) )
			{
				rotateSpeed = DeadHunter.factor_desptouchsinzoom;
			}
			else
			{
				rotateSpeed = DeadHunter.factor_desptouchsinzoom * 0.5f;
			}
		}
		else
			rotateSpeed = DeadHunter.factor_desptouchsinzoom;

		// Helicopter missions turn 25% faster.
		if(helicopter_controller)
		{
			rotateSpeed *= 1.25f;
		}	

		// Standalone touch handling: the moving touch feeds posX/posY, and a lift or a resting
		// finger zeroes them, so the view turns only while a finger is actually moving.
		if(!myfingermanager)
		{
			if(Input.touches.Length > 0)
			{
				for(int i = 0; i < Input.touchCount; ++i)
				{
					if(	Input.GetTouch(i).phase == TouchPhase.Began)
					{
						if(!is_scroll_zooming )
							initialmouseposition = new Vector3(0,0,0);
					}

					if( Input.GetTouch(i).phase == TouchPhase.Ended)
					{
						initialmouseposition = new Vector3(0,0,0);
						posX = 0;
						posY = 0;
						is_scroll_zooming = false;
					}
									
					if(Input.GetTouch(i).phase == TouchPhase.Moved)
					{
						if(!is_scroll_zooming)
						{
							id_touch_moved = i;
							posY = Input.GetTouch(i).deltaPosition.y;
							posX = Input.GetTouch(i).deltaPosition.x ;
						}
						else
						{
							posX = 0;
							posY = 0;
						}
					}
					
					// Only the touch that last moved can stop the view, so another resting finger
					// does not cancel a drag.
					if(Input.GetTouch(i).phase == TouchPhase.Stationary && id_touch_moved==i)
					{
						posX=0;
						posY=0;
					}
					
				}
				
				
			}
		}
		
		if(DeadHunter.status_game==DeadHunter.STATUS_GAME_PLAYING)		
		{
			moveCam();
		}
		
		if(iniciarmouse == true)
			initialmouseposition = Input.mousePosition;

		
		// Lateral moves step playerPOS along the spawn's axis and clamp it. With limits -3..3,
		// invertX 1 and x at 2.9, one right step gives 2.9 + 0.4 = 3.3, clamped to 3.
		if(player_move_leftright!=0 && DeadHunter.status_game==DeadHunter.STATUS_GAME_PLAYING)
		{

			if(spawnplayervalues[spawnID].offsetX_max!=0)
			{
				// Spawns with an X range move along X; the else branch moves along Z with the sign
				// flipped and clamps to the Z range.
				float valorlimite = Mathf.Min(spawnplayervalues[spawnID].offsetX_max,Mathf.Max(spawnplayervalues[spawnID].offsetX_min, playerPOS.x+(0.1f*player_move_leftright*spawnplayervalues[spawnID].invertX)));
				playerPOS = new Vector3(valorlimite,playerPOS.y, playerPOS.z);
			}
			else
			{
				float valorlimite = Mathf.Min(spawnplayervalues[spawnID].offsetZ_max,Mathf.Max(spawnplayervalues[spawnID].offsetZ_min, playerPOS.z-(0.1f*player_move_leftright*spawnplayervalues[spawnID].invertX)));
				playerPOS = new Vector3(playerPOS.x,playerPOS.y, valorlimite);
			}

		}
		
		// In helicopter missions the player rides the helicopter's position; otherwise recoil
		// decays and offsets the resting position.
		if(helicopter_controller)
		{
			player.position = helicopter_controller.helicopter_obj.transform.position;	
		}
		else
		{
			// Recoil eases toward zero by deltaTime times 2.5 each frame, about 4% of what remains
			// per frame at 60 fps, and only a tenth of it moves the player.
			player_dispersion_disparo = Vector3.Lerp(player_dispersion_disparo, Vector3.zero, Time.deltaTime*2.5f);
			player.position = playerPOS + (player_dispersion_disparo*0.1f);
		}
	}
	
	/// <summary>
	/// Applies sway, recoil and touch deltas to pitch and yaw, clamps them to the spawn's limits
	/// and writes the player's rotation; freezeMovingOnPlay skips all of it.
	/// </summary>
	private void moveCam ()
	{
		if(freezeMovingOnPlay)
			return;
			
		// Sway per axis is a sine or cosine of the frame counter times the weapon's pulso, scaled
		// by the weapon's stability amplitude; the sign of random_stability picks which function.
		float amp_sin_w = random_stability.x <= 0.0f ? 
			Mathf.Cos(t * WeaponsManager.pulso[WeaponsManager.id_arma_selected]) * WeaponsManager.stability_amplitude[WeaponsManager.id_arma_selected].x :
			Mathf.Sin(t * WeaponsManager.pulso[WeaponsManager.id_arma_selected]) * WeaponsManager.stability_amplitude[WeaponsManager.id_arma_selected].x;
		float amp_cos_w = random_stability.y <= 0.0f ? 
			Mathf.Cos(t * WeaponsManager.pulso[WeaponsManager.id_arma_selected]) * WeaponsManager.stability_amplitude[WeaponsManager.id_arma_selected].y :
			Mathf.Sin(t * WeaponsManager.pulso[WeaponsManager.id_arma_selected]) * WeaponsManager.stability_amplitude[WeaponsManager.id_arma_selected].y;

		// Recoil pushes the sway target harder sideways (125) than vertically (85).
		amp_sin_w += player_dispersion_disparo.x*125.0f;
		amp_cos_w += player_dispersion_disparo.y*85.0f;


		// The sway target is approached very slowly, by deltaTime times 0.025 per frame, so sway
		// drifts rather than jitters.
		sintarget = Vector3.Lerp(sintarget, new Vector3(amp_sin_w, amp_cos_w, 0), Time.deltaTime * 0.025f);

		t += 1;

		// Sway is 1.5 times stronger while zoomed, except for weapon 26.
		float multiplier_d = 1.0f;
		if(DeadHunter.iszoom)
			multiplier_d = 1.5f;
				
		if(WeaponsManager.id_arma_selected == 26 && DeadHunter.iszoom)
			multiplier_d = 1.0f;

		// Vertical turn uses half the horizontal rate. With posX 20, rotateSpeed 1, sensitivity
		// 1.25 and screen factor 1, yaw grows by 20 × 1 × 1.25 × 0.01 = 0.25 degrees.
		pitch -= (posY - initialmouseposition.y) * rotateSpeed * move_sensibilidad * 0.01f * 0.5f * multiplicadorScreen_Y;
		yaw += (posX -  initialmouseposition.x) * rotateSpeed * move_sensibilidad * 0.01f * multiplicadorScreen_X;
		// Deltas are zeroed so each reported movement turns the view once.
		posX = 0f;
		posY = 0f;
	
		if(!helicopter_controller)
		{
			
			// Without ladooPuesto the clamp reads the player's current angle, a frame behind yaw,
			// in 0..360: past yaw_min on the low side yaw is held within 0..yaw_min, and below
			// yaw_max on the high side within yaw_max..360, letting the range wrap through 0.
			float valoractual = player.localEulerAngles.y;
			
			// Spawns with ladooPuesto use a plain clamp between yaw_min and yaw_max instead.
			if(!spawnplayervalues[spawnID].ladooPuesto)
			{
				
				if(valoractual>spawnplayervalues[spawnID].yaw_min && valoractual<180)
				{
					yaw = Mathf.Clamp(yaw, 0.0f, spawnplayervalues[spawnID].yaw_min);
				}
				
				 if(valoractual<spawnplayervalues[spawnID].yaw_max && valoractual>180)
				{
				  yaw = Mathf.Clamp(yaw, spawnplayervalues[spawnID].yaw_max, 360.0f);
				}
			}
			else
			{
				yaw = Mathf.Clamp(yaw, spawnplayervalues[spawnID].yaw_min , spawnplayervalues[spawnID].yaw_max );
			}
			
			
			// Pitch uses the same wrapped clamp as yaw, with pitch_min and pitch_max.
			float valoractual2 = player.localEulerAngles.x;
			
			float minpitch = spawnplayervalues[spawnID].pitch_min;
			
			if(valoractual2>minpitch && valoractual2<180)
			{
				pitch = Mathf.Clamp(pitch, 0.0f, minpitch);
			}
			
			if(valoractual2<spawnplayervalues[spawnID].pitch_max   && valoractual2>180)
			{
				pitch = Mathf.Clamp(pitch, spawnplayervalues[spawnID].pitch_max, 360.0f);
			}
			
			
			// Sway strength is 0.2 plus four times the stability ratio, capped at 1.2 in total;
			// stability 3 of 20 gives 0.2 + 0.6 = 0.8, and an active spanky halves it to 0.4.
			float extraforce = 0.2f + Mathf.Min(1.0f, (WeaponsManager.selected_actual_stability/DeadHunter.stability_max_value)*4.0f);
			if(bool_spankys)
				extraforce*=0.5f;
			player.eulerAngles = new Vector3( DeadHunter.ejes * pitch, DeadHunter.ejes * yaw, 0f ) + (sintarget * extraforce * multiplier_d);
		}
		else
		{
			// In helicopter missions the view is relative to the helicopter's rotation, with no
			// clamping and no sway.
			player.eulerAngles = helicopter_controller.helicopter_obj.transform.eulerAngles + new Vector3(DeadHunter.ejes * pitch, DeadHunter.ejes * yaw, 0f ) ;
		}
		
	}
	
	/// <summary>
	/// Movement starts only while playing; StopMove ends it and plays the stop animation.
	/// </summary>
	private void StartMoveLeft()
	{
		if(DeadHunter.status_game==DeadHunter.STATUS_GAME_PLAYING)		
		{
			player_move_leftright= -4;
			weapon_zoomINOUT.Play("weaponMoveStart");
		}
	}
	
	private void StartMoveRight()
	{
		if(DeadHunter.status_game==DeadHunter.STATUS_GAME_PLAYING)		
		{
			player_move_leftright= 4;
			weapon_zoomINOUT.Play("weaponMoveStart");
		}
	}
	
	private void StopMove()
	{
		if(DeadHunter.status_game==DeadHunter.STATUS_GAME_PLAYING)		
		{
			weapon_zoomINOUT.Play("weaponMoveStop");
			player_move_leftright= 0;
		}		
	}
	
	/// <summary>
	/// Only acts while the zoom slider is visible. The slider runs from the weapon's current zoom
	/// at 0 to zoom_min + 2 at 1.
	/// </summary>
	private void scroll_zoom()
	{
		if(scrollzoombar.gameObject.activeSelf)
		{
			is_scroll_zooming = true;

			// With zoom 30, zoom_min 6 and slider 0.5, the base is 30 - (30 - 8) × 0.5 = 19, then
			// multiplied by the corrector, zoom, extra and viewport multipliers.
			camaraplayer.fieldOfView = correctorZoomSpawnPlayer*DeadHunter.multiplier_cam_size_aditional_forzoom*multiplicador_cam_rect*DeadHunter.multiplier_cam_size_aditional*( WeaponsManager.selected_actual_zoom - 
				(WeaponsManager.selected_actual_zoom - (WeaponsManager.zoom_min[WeaponsManager.id_arma_selected]+2) ) * scrollzoombar.Value);

			// Dividing the multipliers back out recovers the base, shown as (maximum zoom - base)
			// × 0.5; a maximum of 40 and a base of 19 read "10.5x".
			float zoomvalue =  ( DeadHunter.zoom_max_value - camaraplayer.fieldOfView / (  correctorZoomSpawnPlayer*DeadHunter.multiplier_cam_size_aditional_forzoom*DeadHunter.multiplier_cam_size_aditional* multiplicador_cam_rect)  )*0.5f;
			scroolzoomtext.text = zoomvalue.ToString("n1")+"x";
			
			scroolzoomtext.Commit();
		}
	}
	
	/// <summary>
	/// Shows "remaining/capacity", for example "4/10", or "remaining/-" for weapons with limited
	/// ammo, which have no capacity to refill to.
	/// </summary>
	private void update_gui_text()
	{
		if(!bullets_limited)
		{
			gui_bullets_remain.text = bullets_remain+"/"+WeaponsManager.selected_actual_capacity;
		}
		else
		{
			gui_bullets_remain.text = bullets_remain+"/-";
		}		
		gui_bullets_remain.Commit();
	}

	/// <summary>
	/// Toggles zoom in or out as a coroutine. It is ignored while another zoom change or a reload
	/// runs or when not playing, and it holds is_scroll_zooming for its whole run.
	/// </summary>
	public IEnumerator cambiazoom()
	{
		if(!is_scroll_zooming && !is_reloading && DeadHunter.status_game==DeadHunter.STATUS_GAME_PLAYING)
		{
			
				// Fire stays disabled until the zoom animation and any semi-automatic delay are
				// over.
				desactivaButtonFire();
			
			is_scroll_zooming = true;

			if(cambia_zoom_sound && DeadHunter.effects_volumen>0.0f)
			{
				disparo_sound.PlayOneShot(cambia_zoom_sound, DeadHunter.effects_volumen);
			}
			
			
			if(!DeadHunter.iszoom)
			{
				desactivaButtonZoom();
				if(allow_radar == true)
					desactivaButtonRadar();
				
				weapon_zoomINOUT.Play("weaponZoomIN");
				// The zoom button stays disabled while a reload is waiting to re-zoom, so the
				// player cannot toggle zoom in between.
				yield return new WaitForSeconds(weapon_zoomINOUT.GetComponent<Animation>()["weaponZoomIN"].length);
					if(!zoom_after_recarga)
						activaButtonZoom();

				DeadHunter.iszoom = true;
				
				btn_move_right.SetActive(false);
				btn_move_left.SetActive(false);
				btn_cambiarweapon.SetActive(false);

				// Zoom overlay weapons hide the normal crosshair and the weapon models, shrink the
				// viewport and show the zoom slider; other weapons only shrink the crosshair from
				// 25 to 17.
				if(WeaponsManager.has_mirilla_zoom[WeaponsManager.id_arma_selected]==1)
				{
					gui_zoom_mirilla.enabled=true;
					gui_mirilla.enabled = false;
					optimize_cam_screen();
					weapon_models.SetActive(false);
					scrollzoombar.gameObject.SetActive(true);
				}
				else
				{
					if(gui_mirilla.enabled && gui_mirilla_sprite)
						gui_mirilla_sprite.scale = new Vector3(17,17,17);
				}
				
				
				// Sets the weapon's narrowest field of view, which scroll_zoom then replaces with
				// the slider's value when the slider is visible.
				camaraplayer.fieldOfView =  correctorZoomSpawnPlayer*WeaponsManager.zoom_min[WeaponsManager.id_arma_selected]*DeadHunter.multiplier_cam_size_aditional_forzoom;
				scroll_zoom();
				is_scroll_zooming = false;
					// Semi-automatic weapons wait another 0.15 seconds before fire is re-enabled.
					if(WeaponsManager.automatic[WeaponsManager.id_arma_selected]!=1)
						yield return new WaitForSeconds(0.15f);
					if(!is_reloading)
						activaButtonFire();
			}
			else
			{
				// Zoom out restores the default field of view, the full viewport and the crosshair
				// at once, then waits for the zoom-out animation before re-enabling buttons.
				desactivaButtonZoom();
				
				optimize_cam_screen();
				camaraplayer.fieldOfView =  correctorZoomSpawnPlayer*DeadHunter.default_cam_size*DeadHunter.multiplier_cam_size_aditional;
				Debug.Log("multiplier CAM:"+DeadHunter.multiplier_cam_size_aditional);

				DeadHunter.iszoom = false;
				gui_zoom_mirilla.enabled = false;
				gui_mirilla.enabled = true;
				gui_mirilla_sprite.scale = new Vector3(25,25,25);
				optimize_cam_screen();
				btn_move_right.SetActive(true);
				btn_move_left.SetActive(true);
				if(allow_swap_weapon == true)
					btn_cambiarweapon.SetActive(true);
					
				weapon_zoomINOUT.Play("weaponZoomOUT");
				weapon_models.SetActive(true);
				scrollzoombar.gameObject.SetActive(false);

				yield return new WaitForSeconds(weapon_zoomINOUT.GetComponent<Animation>()["weaponZoomOUT"].length);
				
				if(!zoom_after_recarga)
					activaButtonZoom();

				if(WeaponsManager.automatic[WeaponsManager.id_arma_selected]!=1)
					yield return new WaitForSeconds(0.15f);

				if(!is_reloading)
					activaButtonFire();
				
				if(allow_radar == true)
					activarButtonRadar();	
			
			}
			
			// After a zoom change outside a reload, the weapon's idle clip is queued on both rifle
			// and hands.
			if(!is_reloading)
			{
				if(rifle_animation.GetComponent<Animation>()["idle"])
				{
					hand_animator.PlayQueued("idle");
					rifle_animation.PlayQueued("idle");
				}
				else if(rifle_animation.GetComponent<Animation>()["idle_pistol"])
				{
					hand_animator.PlayQueued("idle_pistol");
					rifle_animation.PlayQueued("idle_pistol");
				}
			}			
			is_scroll_zooming = false;
		}
	}
	
	/// <summary>
	/// Immediate zoom-out with no wait and no fire or zoom button handling, used when the radar
	/// takes over the screen.
	/// </summary>
	private void quitarzoomya()
	{
		camaraplayer.fieldOfView = correctorZoomSpawnPlayer*DeadHunter.default_cam_size*DeadHunter.multiplier_cam_size_aditional;

		DeadHunter.iszoom = false;
		gui_zoom_mirilla.enabled = false;
		gui_mirilla.enabled = true;
		gui_mirilla_sprite.scale = new Vector3(25,25,25);
		optimize_cam_screen();
		btn_move_right.SetActive(true);
		btn_move_left.SetActive(true);
		if(allow_swap_weapon == true)
			btn_cambiarweapon.SetActive(true);
		weapon_zoomINOUT.Play("weaponZoomOUT");
		weapon_models.SetActive(true);
		scrollzoombar.gameObject.SetActive(false);
		
	}

	/// <summary>
	/// Shrinks the player camera to the central 60% by 76% of the screen while the crosshair is
	/// hidden during play, and uses the full screen otherwise. Callers toggle gui_mirilla before
	/// calling this.
	/// </summary>
	private void optimize_cam_screen()
	{
		if(!gui_mirilla.enabled && DeadHunter.status_game==DeadHunter.STATUS_GAME_PLAYING)
		{
		camaraplayer.rect = new Rect(0.2f, 0.12f, 0.6f, 0.76f);
		multiplicador_cam_rect = 0.75f;
		}
		else
		{
		camaraplayer.rect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);
		multiplicador_cam_rect = 1.0f;
		}
	}
	
	
	
	/// <summary>
	/// Re-rolls the stability target within plus or minus the weapon's stability and the random
	/// signs that pick sine or cosine for sway.
	/// </summary>
	private void check_stability()
	{		
		
		stability_target = new Vector3(Random.Range(-1.0f*WeaponsManager.selected_actual_stability, WeaponsManager.selected_actual_stability), 
		                               Random.Range(-1.0f*WeaponsManager.selected_actual_stability, WeaponsManager.selected_actual_stability), 0.0f );
		random_stability = new Vector2(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f));
	}
	
	private void activaButtonFire()
	{
		button_fire_sprite.color = new Color(1,1,1,1);
		button_fire_sprite.GetComponent<Collider>().enabled=true;
	}
	
	private void desactivaButtonFire()
	{
		button_fire_sprite.color = new Color(1,1,1,0.1f);
		button_fire_sprite.GetComponent<Collider>().enabled=false;
		
	}
	
	private void desactivaButtonRadar()
	{
		button_radar_sprite.color = new Color(1,1,1,0.25f);
		button_radar_sprite.GetComponent<Collider>().enabled=false;		
	}
	
	/// <summary>
	/// The radar button stays disabled during a reload, while a spanky is active, or when the radar
	/// is not allowed.
	/// </summary>
	private void activarButtonRadar()
	{
		if(is_reloading || bool_spankys || allow_radar == false)
			return;
		button_radar_sprite.color = new Color(1,1,1,1);
		button_radar_sprite.GetComponent<Collider>().enabled=true;		
	}

	private void activarButtonSpanky()
	{
		if(allow_spankys == false)
			return;
		button_spanky_sprite.color = new Color(1,1,1,1);
		button_spanky_sprite.GetComponent<Collider>().enabled=true;		
	}
	
	private void desactivaButtonSpanky()
	{
		if(allow_spankys == false)
			return;
		button_spanky_sprite.color = new Color(1,1,1,0.25f);
		button_spanky_sprite.GetComponent<Collider>().enabled=false;		
	}		
	
	private void activarButtonHollowBullets()
	{
		if(allow_hollows == false)
			return;
		
		button_hollowbullets_sprite.color = new Color(1,1,1,1);
		button_hollowbullets_sprite.GetComponent<Collider>().enabled=true;		
	}
	
	private void desactivaButtonHollowBullets()
	{
		if(allow_hollows == false)
			return;
		
		button_hollowbullets_sprite.color = new Color(1,1,1,0.25f);
		button_hollowbullets_sprite.GetComponent<Collider>().enabled=false;		
	}			

	private void activarButtonDogs()
	{
		if(allow_dogs == false)
			return;
		button_dogs_sprite.color = new Color(1,1,1,1);
		button_dogs_sprite.GetComponent<Collider>().enabled=true;		
	}
	
	private void desactivaButtonDogs()
	{
		if(allow_dogs == false)
			return;
		button_dogs_sprite.color = new Color(1,1,1,0.25f);
		button_dogs_sprite.GetComponent<Collider>().enabled=false;		
	}			

	
	private void activaButtonZoom()
	{
		button_zoom_sprite.color = new Color(1,1,1,1);
		button_zoom_sprite.GetComponent<Collider>().enabled=true;
	}
	
	
	private void desactivaButtonZoom()
	{
		
		button_zoom_sprite.color = new Color(1,1,1,0.25f);
		button_zoom_sprite.GetComponent<Collider>().enabled=false;		
	}

	/// <summary>
	/// Locks firing for the tutorial by setting isfiring, which dispara treats as a shot in
	/// progress; ReactivaButtonsTutorial clears it.
	/// </summary>
	public void desactivaButtonsTutorial()
	{
		desactivaButtonZoom();
		desactivaButtonFire();
		btn_recargarmanual.SetActive(false);
		Collider mycollider = btn_cambiarweapon.GetComponentInChildren<Collider>();
		if(mycollider)
			mycollider.enabled = false;
		isfiring = true;
	}
	
	public void ReactivaButtonsTutorial()
	{
		activaButtonFire();
		activaButtonZoom();
		btn_recargarmanual.SetActive(true);
		isfiring = false;
	}
	
	private void recarga_manual()
	{
		if(DeadHunter.status_game==DeadHunter.STATUS_GAME_PLAYING)		
		{
			stop_dispara();
			desactivaButtonFire();
			action_recarga();
		}
	}
	
	/// <summary>
	/// Starts a reload: disables buttons, zooms out first when zoomed, and schedules the reload
	/// animations and the end of the reload. Limited-ammo weapons with nothing left skip the reload
	/// and get their buttons back instead.
	/// </summary>
	public void action_recarga()
	{
		if(DeadHunter.status_game==DeadHunter.STATUS_GAME_PLAYING)	
		{	
			desactivaButtonFire();
			desactivaButtonZoom();
			if(allow_radar == true)
				desactivaButtonRadar();
			
			btn_recargarmanual.SetActive(false);
			// Zooming out runs as its own coroutine, and zoom_after_recarga tells
			// next_action_recarga to zoom back in afterwards.
			if(DeadHunter.iszoom)
			{
				zoom_after_recarga = true;
				StartCoroutine("cambiazoom");
			}
			btn_cambiarweapon.SetActive(false);
			
			// For limited-ammo weapons the remaining count is saved as "missiles" unless the
			// mission supplied the weapon.
			if(bullets_limited)
			{
				if(LoadMission.armamento_especifico == false)
				{
					SaveLoadData.saveInt("missiles", bullets_remain, true);
				}
				if(bullets_remain <=0 )
				{
				  if(allow_swap_weapon == true)
					btn_cambiarweapon.SetActive(true);
				  
				  Time.timeScale = DeadHunter.TimeScaleGame;
				  is_reloading = false;   
				  activaButtonFire();
				  activaButtonZoom();
				  return;
				}					
			}
			

			recarga_animation_out();
			
			
			// Weapons with tipo_recarga 1 load round by round: 0.25 s plus one time_next_recarga
			// per missing round, so capacity 5, 2 left and 0.6 s give 0.25 + 3 × 0.6 = 2.05 s.
			float timewaittorecarga = WeaponsManager.time_next_recarga[WeaponsManager.id_arma_selected];
			if(WeaponsManager.tipo_recarga[WeaponsManager.id_arma_selected] == 1)				
			{
				timewaittorecarga = 0.25f+((WeaponsManager.selected_actual_capacity-bullets_remain)*WeaponsManager.time_next_recarga[WeaponsManager.id_arma_selected]);
			}
			
			// Fire is locked for the reload plus 0.3 s, and another 0.4 s when a re-zoom follows.
			time_last_fire +=  timewaittorecarga+0.3f;
			
			if(zoom_after_recarga)
	            time_last_fire +=  0.4f;				

			Invoke("next_action_recarga",timewaittorecarga);
			
			// The closing animation starts time_wait before the reload ends, 1.0 s normally or 1.5
			// s for weapons with a "recarga_recamara" clip; for 2.05 s that is at 1.05 s.
			float time_wait = 1.0f;
			if(rifle_animation.GetComponent<Animation>()["recarga_recamara"])
				time_wait = 1.5f;
			
			is_reloading = true;
			Invoke("recarga_animation_in", timewaittorecarga-time_wait);
		}
	}
	
	/// <summary>
	/// Ends a reload: restores time scale, clears is_reloading, and either zooms back in or
	/// re-enables the buttons directly. Only unlimited weapons refill to capacity.
	/// </summary>
	private void next_action_recarga()
	{
		Time.timeScale = DeadHunter.TimeScaleGame;
		is_reloading = false;   

		// When re-zooming, cambiazoom re-enables fire and zoom itself once its animation ends.
		if(zoom_after_recarga)
		{
			StartCoroutine("cambiazoom");
			zoom_after_recarga = false;
		}
		  else
		  {
			activaButtonFire();
			activaButtonZoom();

	        if(allow_radar == true)
	        	activarButtonRadar();

			if(allow_swap_weapon == true)
				btn_cambiarweapon.SetActive(true);
	  	  }

		if(!bullets_limited)
			bullets_remain = WeaponsManager.selected_actual_capacity;
		
		update_gui_text();
	}
	
	
	
	
	/// <summary>
	/// Picks the opening reload animation from the clips the weapon's Animation holds. For
	/// round-by-round loading it queues one "recarga_bala" per missing round and a click sound for
	/// each.
	/// </summary>
	private void recarga_animation_out()
	{
		if(rifle_animation.GetComponent<Animation>()["recarga_out"])
		{			
			hand_animator.Play("recarga_dragunov_out");
			rifle_animation.Play("recarga_out");
			StartCoroutine("sound_saca_cartucho");		
		}
		else if(rifle_animation.GetComponent<Animation>()["recarga_bala_out"])
		{
			rifle_animation.Play("recarga_bala_out");
			hand_animator.Play("recarga_bala_out");
			
			// Passes the missing-round count so the sound coroutine clicks the same number of
			// times as the queued loading clips.
			StartCoroutine("sound_recarga_bala", (WeaponsManager.selected_actual_capacity-bullets_remain));

			for(int i =0;i<(WeaponsManager.selected_actual_capacity-bullets_remain);i++)
			{
				rifle_animation.PlayQueued("recarga_bala");
				hand_animator.PlayQueued("recarga_bala_one");
			}
		}
		
		else if(rifle_animation.GetComponent<Animation>()["pistol_reload_out"])
		{
			hand_animator.Play("recarga_pistol_out");
			rifle_animation.Play("pistol_reload_out");
		}


	}
	
	/// <summary>
	/// The cartridge-out sound plays 40% into "recarga_out"; the insert sound below uses the same
	/// offset, and the missile sound uses 60% of "recarga_rpg".
	/// </summary>
	private IEnumerator sound_saca_cartucho()
	{
		yield return new WaitForSeconds(rifle_animation["recarga_out"].length*0.4f);   
		if(DeadHunter.effects_volumen>0.0f)
		disparo_sound.PlayOneShot(cartridge_clip_out, DeadHunter.effects_volumen);
	}
	
	private IEnumerator sound_coloca_cartucho()
	{
		yield return new WaitForSeconds(rifle_animation["recarga_out"].length*0.4f);  
		if(DeadHunter.effects_volumen>0.0f)
		disparo_sound.PlayOneShot(cartridge_clip, DeadHunter.effects_volumen);
	}

	private IEnumerator sound_coloca_misil()
	{
		yield return new WaitForSeconds(rifle_animation["recarga_rpg"].length*0.6f);  
		if(DeadHunter.effects_volumen>0.0f)
		disparo_sound.PlayOneShot(cartridge_clip, DeadHunter.effects_volumen);
	}
	
	/// <summary>
	/// One click after each "recarga_bala" clip length, veces times.
	/// </summary>
	private IEnumerator sound_recarga_bala(int veces)
	{	
		for(int i =0;i<veces;i++)
		{
			yield return new WaitForSeconds(rifle_animation.GetComponent<Animation>()["recarga_bala"].length);  
		 	if(DeadHunter.effects_volumen>0.0f)
		 	disparo_sound.PlayOneShot(pestillo_clip, DeadHunter.effects_volumen);
		}
	}
	
	
	/// <summary>
	/// Plays the closing reload animation for the first clip type found on the weapon, checked in
	/// the order written.
	/// </summary>
	private void recarga_animation_in()
	{
		if(rifle_animation.GetComponent<Animation>()["recarga_in"])
		{

			hand_animator.Play("recarga_dragunov_in");
			rifle_animation.Play("recarga_in");
			
			StartCoroutine("sound_coloca_cartucho");
		}
		else if(rifle_animation.GetComponent<Animation>()["recarga_recamara"])
		{

			rifle_animation.PlayQueued("recarga_recamara");
			hand_animator.PlayQueued("recarga_recamara");
		}
		else if(rifle_animation.GetComponent<Animation>()["recarga_bala_in"])
		{
			rifle_animation.PlayQueued("recarga_bala_in");
			hand_animator.PlayQueued("recarga_bala_in");
		}
			
		else if(rifle_animation.GetComponent<Animation>()["pistol_reload_in"])
		{
			hand_animator.Play("recarga_pistol_in");
			rifle_animation.Play("pistol_reload_in");

		}
		else if(rifle_animation.GetComponent<Animation>()["recarga_rpg"])
		{
			rifle_animation.Play("recarga_rpg");
			hand_animator.Play("recarga_rpg");
			StartCoroutine("sound_coloca_misil");
			// Missile weapons attach a fresh missile one second into their reload clip.
			Invoke("create_misil", 1.0f);
		}
		else if(rifle_animation.GetComponent<Animation>()["recarga_arc"])
		{
			rifle_animation.Play("recarga_arc");
			hand_animator.Play("recarga_rpg");
		}
	}
	
	/// <summary>
	/// Swaps between primary and secondary when no zoom, reload or shot is in progress, the game is
	/// playing and the swap button is visible. The outgoing weapon's round count is stored for its
	/// return.
	/// </summary>
	private void swap_weapon()
	{
		if(is_scroll_zooming == false && is_reloading == false && isfiring == false && DeadHunter.status_game==DeadHunter.STATUS_GAME_PLAYING && DeadHunter.iszoom == false 
				&& btn_cambiarweapon.activeSelf )
		{
			btn_cambiarweapon.SetActive(false);

			// A stored count of 0 means an empty weapon comes back full, because getweaponmodel
			// refills zero counts to capacity.
			if(WeaponsManager.id_arma_selected == WeaponsManager.id_arma_primaria)
			{
				WeaponsManager.id_arma_selected = WeaponsManager.id_arma_secundaria;
				bullets_remain_primaria =	bullets_remain;
			}
			else
			{
				WeaponsManager.id_arma_selected = WeaponsManager.id_arma_primaria;
				bullets_remain_secundaria = bullets_remain;
			}
			
			desactivaButtonZoom();
			desactivaButtonFire();
			// The model swaps 0.2 s into the change animation; the swap button returns after 0.5 +
			// 0.1 s.
			Invoke("show_btn_cambiarweapon", 0.5f);
			weapon_zoomINOUT.Play("weaponChange");
			Invoke("getweaponmodel", 0.2f);
		}
		
		
		// Advances tutorial step 7 to 8 on any press, whether or not the swap happened.
		if(DeadHunter.tutorial_status == 7)
		{
			DeadHunter.tutorial_status=8;
		}
		
	}
	
	/// <summary>
	/// Re-enables zoom (when not zoomed), fire and the manual reload button after a swap, then
	/// shows the swap button 0.1 s later.
	/// </summary>
	private void show_btn_cambiarweapon()
	{
		Invoke("show_btn_cambiarweapon_2", 0.1f);
		
		if(!DeadHunter.iszoom)
			activaButtonZoom();
		activaButtonFire();
		
		if(bullets_remain<=WeaponsManager.selected_actual_capacity)
		{
			btn_recargarmanual.SetActive(true);
		}

	}
	
	private void show_btn_cambiarweapon_2()
	{
		if(allow_swap_weapon == true)
		{
			if(btn_cambiarweapon)
				btn_cambiarweapon.SetActive(true);
		}


	}
	
	
	/// <summary>
	/// Automatic weapons fire at once and repeat every time_next_fire until stop_dispara; other
	/// weapons fire once per press.
	/// </summary>
	public void start_dispara()
	{
		if(!isholdfirebutton)
		{
			isholdfirebutton = true;
			if(WeaponsManager.automatic[WeaponsManager.id_arma_selected]==1)
			{
				InvokeRepeating("disparar", 0.0f, WeaponsManager.time_next_fire[WeaponsManager.id_arma_selected]);
			}
			else
			{
				disparar();
			}
		}
	}
	
	/// <summary>
	/// Ends a burst: clears the hold and recoil flags and cancels repeated fire and recoil
	/// randomising.
	/// </summary>
	public void stop_dispara()
	{
		isholdfirebutton = false;
		isdispersion = false;
		CancelInvoke("disparar");
		CancelInvoke("change_dispersion_disparo");
	}
	
	/// <summary>
	/// Picks a new random recoil offset within the configured dispersion range on each axis.
	/// </summary>
	void change_dispersion_disparo()
	{
		player_dispersion_disparo = new Vector3(Random.Range(DeadHunter.dispersion_disparo_min, DeadHunter.dispersion_disparo_max), 
		                                Random.Range(DeadHunter.dispersion_disparo_min, DeadHunter.dispersion_disparo_max), 
		                                Random.Range(DeadHunter.dispersion_disparo_min, DeadHunter.dispersion_disparo_max));
	}
	
	void change_dispersion_disparo_low()
	{
	}
	
	/// <summary>
	/// Shots are ignored while the action camera object is shown.
	/// </summary>
	private void disparar()
	{
		if(camara_action_obj.activeSelf)
			return;

		StartCoroutine("dispara");
	}
	
	
	
	/// <summary>
	/// One shot: checks it is allowed, plays animation and sound, raycasts with spread, applies
	/// damage and kill bookkeeping, leaves impact effects, then spends a round and locks fire or
	/// starts a reload. A limited-ammo weapon with no rounds opens the purchase dialog instead.
	/// </summary>
	private IEnumerator dispara()
	{
		// Every condition must hold: no shot in progress, rounds left, no zoom change or reload,
		// cooldown over and the game playing.
		if(!isfiring && bullets_remain>0 && !is_scroll_zooming && !is_reloading && Time.time >= time_last_fire + WeaponsManager.time_next_fire[WeaponsManager.id_arma_selected] 
			&& DeadHunter.status_game==DeadHunter.STATUS_GAME_PLAYING)
		{
			isfiring = true;
			DeadHunter.disparos++;
			if(WeaponsManager.id_arma_selected == WeaponsManager.id_arma_primaria)
			{
				Metricas.played_balas_primarias_gastadas++;
			}
			else
			{
				Metricas.played_balas_secundarias_gastadas++;
			}

			// The manual reload button appears after the first shot, except for weapons with
			// tipo_recarga 3.
			if(btn_recargarmanual.activeSelf==false)
			{
				if(WeaponsManager.tipo_recarga[WeaponsManager.id_arma_selected] != 3)
				btn_recargarmanual.SetActive(true);
			}
			bool flecha = false;
			bool precisionmaxima = false;
			bool isrpg = false;
			
			// Automatic and semi-automatic weapons use different hand clips and sounds for the
			// shared "shoot" clip.
			if(WeaponsManager.automatic[WeaponsManager.id_arma_selected]==1)
			{
				if(rifle_animation.GetComponent<Animation>()["shoot"])
				{
					hand_animator.Play("shoot_short");
					rifle_animation.Play("shoot");
				 	if(DeadHunter.effects_volumen>0.0f)
					disparo_sound.PlayOneShot(disparo_ametralladora_clip, DeadHunter.effects_volumen);						
				}
			}
			else
			{
				if(rifle_animation.GetComponent<Animation>()["shoot"])
				{
					hand_animator.Play("shoot_dragunov");
					rifle_animation.Play("shoot");
				 	if(DeadHunter.effects_volumen>0.0f)
					disparo_sound.PlayOneShot(disparo_clip, DeadHunter.effects_volumen);						
				}
			}             
			
			// The pistol, arc and rpg checks are separate ifs, not alternatives, so a weapon
			// holding several of these clips plays each. Pistol and arc weapons also mark the shot
			// as exact.
			if(rifle_animation.GetComponent<Animation>()["shoot_pistol"])
			{
				hand_animator.Play("shoot_pistol");
				rifle_animation.Play("shoot_pistol");						
				precisionmaxima = true;
			 	if(DeadHunter.effects_volumen>0.0f)
				disparo_sound.PlayOneShot(disparo_clip, DeadHunter.effects_volumen);
			}
			
			
			if(rifle_animation.GetComponent<Animation>()["shoot_arc"])
			{				
				hand_animator.Play("shoot_rpg");
				rifle_animation.Play("shoot_arc");
				precisionmaxima = true;
				flecha = true;
				if(DeadHunter.effects_volumen>0.0f)
				disparo_sound.PlayOneShot(crossbow_clip, DeadHunter.effects_volumen);
			}
			
			
			if(rifle_animation.GetComponent<Animation>()["shoot_rpg"])
			{
				hand_animator.Play("shoot_rpg");
				rifle_animation.Play("shoot_rpg");
				isrpg = true;
				if(DeadHunter.effects_volumen>0.0f)
				disparo_sound.PlayOneShot(disparo_rpg_clip, DeadHunter.effects_volumen);
			}
			
			
			// Gives the zoom overlay a short spring pulse as a recoil cue.
			if(gui_zoom_mirilla.enabled)
			{
				iTween.ScaleFrom(gui_zoom_mirilla.gameObject, iTween.Hash("x",1.1f,"y",1.1f, "time", 0.25f, "delay",0.05f, "easetype","spring"));
			}
			
			
			//Pintamos el impacto en el raycast para obtener la posicion del impacto y crear el agujero de la bala
			int layerobj = 0;
			
			// Spread moves the ray's origin, not its direction: the full random range without
			// zoom, half of it when zoomed without the overlay, and none with the overlay or an
			// exact weapon.
			Vector3 finalpos = mytransform.position;
			if(!DeadHunter.iszoom)
			{
				finalpos = finalpos + new Vector3(Random.Range(DeadHunter.dispersion_arma_min, DeadHunter.dispersion_arma_max), 
				                                    Random.Range(DeadHunter.dispersion_arma_min, DeadHunter.dispersion_arma_max), 
													Random.Range(DeadHunter.dispersion_arma_min, DeadHunter.dispersion_arma_max));
			}
			else if(DeadHunter.iszoom && !gui_zoom_mirilla.enabled && !precisionmaxima)
			{
				finalpos = finalpos + 0.5f*new Vector3(Random.Range(DeadHunter.dispersion_arma_min, DeadHunter.dispersion_arma_max), 
				                                    Random.Range(DeadHunter.dispersion_arma_min, DeadHunter.dispersion_arma_max), 
													Random.Range(DeadHunter.dispersion_arma_min, DeadHunter.dispersion_arma_max));
			}
			
			
			// Arrows show no muzzle flash; end_dispara hides the flash and clears isfiring 0.1 s
			// after the shot.
			if(flecha == false)
			{
				muzzleFlashFront.active = true;
			}
			
			Invoke("end_dispara", 0.1f);
			
			RaycastHit rayHitInfo;
			if(Physics.Raycast(finalpos, mytransform.forward, out rayHitInfo, 100000.0f, HitLayers.value))
			{
				
				// The first hit of a burst starts recoil randomising every 0.1 s for automatic
				// weapons.
				if(!isdispersion)
				{
					isdispersion = true;
					if(WeaponsManager.automatic[WeaponsManager.id_arma_selected]==1)
					{
						InvokeRepeating("change_dispersion_disparo", 0.1f, 0.1f);
					}
					else
					{
						change_dispersion_disparo_low();
					}
				}
				
				//Crear feedback con golpe a zombie
				PersonControl2 zombie =  rayHitInfo.transform.root.GetComponent<PersonControl2>();

				
				//Creamos el agujero de la bala dependiendo de la capa a cual está asociado en del objeto a disparar
				layerobj = rayHitInfo.transform.gameObject.layer;
				
				// Impact effects face away from the surface along its normal, with down as the up
				// hint.
				Quaternion rotat =  Quaternion.LookRotation(rayHitInfo.normal, Vector3.down);
				

				// Missile weapons release the prepared missile toward the hit instead of applying
				// damage here. This relies on create_misil having attached one.
				if(WeaponsManager.tipo_recarga[WeaponsManager.id_arma_selected] == 3)
				{
					desactivaButtonFire();
					misil_created.transform.parent = null;
					BulletwithCam mymisilCam = misil_created.GetComponent<BulletwithCam>();
					// Flight time is distance over speed, so a 60 m shot at speed 30 flies for 2
					// s; the coroutine waits that long, then starts the reload.
					mymisilCam.lifeTime = rayHitInfo.distance/mymisilCam.speed;
					mymisilCam.distance = rayHitInfo.distance;
					mymisilCam.targetpoint = rayHitInfo.point;
					mymisilCam.activateCam();
					bullets_remain--;
					update_gui_text();
					yield return new WaitForSeconds(mymisilCam.lifeTime);
					stop_dispara();
					action_recarga();
					// The rocket reload clip attaches the next missile itself.
					if(!rifle_animation.GetComponent<Animation>()["recarga_rpg"])
						create_misil();
					yield break;
				}
				
				// The bullet trail is drawn only without the zoom overlay and only for ordinary
				// bullets.
				if(!gui_zoom_mirilla.enabled && !flecha && !isrpg)
				{
					GameObject line = GameObject.Instantiate(Resources.Load("Prefabs/bulletline"), spawnPoint.position, mytransform.rotation) as GameObject;	
					line.transform.LookAt(rayHitInfo.point);
				}

				Vector3 newhitpoint = rayHitInfo.point;
				
				if(zombie)
				{
					// Damage is the body part's multiplier times the weapon's power times the
					// hollow-bullet multiplier; a hit without ZombieBodyParameter deals 0. Power
					// 50 on a part with multiplier 2 gives 100, or 810 with hollow bullets at 8.1.
					ZombieBodyParameter zombiePart =  rayHitInfo.transform.GetComponent<ZombieBodyParameter>();
					float damagemultiplier = 0.0f;
					if(zombiePart)
					{
						damagemultiplier = zombiePart.damage_multiplier;
					}
					float damageshoot = DeadHunter.multiplier_bullet_hollow*damagemultiplier* WeaponsManager.selected_actual_power;
					
					float postshoot = zombie.damage+damageshoot;
					
					// The cutter sets the projected damage to ten times what the target needs.
					if(isCutter == true)
					{
						postshoot = zombie.damage_objetive*10;
					}

					if(allow_golpe_critico == true || isCutter == true)
					{
						is_golpe_critico = true;
						DeadHunter.CriticalHit = true;
					}

					// A random critical is considered only when the shot would remove more than
					// half of the remaining health.
					if(damageshoot > 0.5f*(zombie.damage_objetive - zombie.damage))
					{
						// The roll must reach 100 minus the rounded-up critical rate, so a rate of
						// 0.15 needs 85 or more (15%); automatic weapons add 3 to that threshold
						// (12%).
						int valor_check_critical = 100 - Mathf.CeilToInt(WeaponsManager.criticalhit_rate[WeaponsManager.id_arma_selected]*100.0f);
						if(WeaponsManager.automatic[WeaponsManager.id_arma_selected]==1)
							valor_check_critical += 3;
						else
							DeadHunter.lastCriticalHit--;

						int random_chance = Random.Range(0, 100);
						
						// A critical needs the counter at least 4 below its maximum and a good
						// roll, or the counter at 0 or below, which forces one. Only non-automatic
						// shots lower the counter, and each critical resets it.
						if((DeadHunter.lastCriticalHit<=(DeadHunter.MaxlastCriticalHit-4) && random_chance>=valor_check_critical)  || DeadHunter.lastCriticalHit<=0)
						{
							// The opening mission never gets random criticals unless extreme mode
							// is on.
							if(LoadMission.mission_map!=1 || LoadMission.last_type_mission_selected!=1 || LoadMission.number_mission!=1 || DeadHunter.MODE_EXTREMEv2 == true)
							{
								is_golpe_critico = true;
								DeadHunter.CriticalHit = true;
								DeadHunter.lastCriticalHit = DeadHunter.MaxlastCriticalHit;
							}
						}
					}
					
					// A critical multiplies the target's limit by 10000, so it kills outright.
					if(is_golpe_critico)
					{
						postshoot = zombie.damage_objetive*10000;
					}

					
					// Dead targets take no further damage or kill counting, though other hit
					// effects below still run.
					if(!zombie.isdead)	
					{
						float time_wait = 0;
						if(WeaponsManager.id_arma_selected == WeaponsManager.id_arma_primaria)
						{
							Metricas.played_disparos_alcanzados_primaria++;
						}
						else
						{
							Metricas.played_disparos_alcanzados_secundaria++;
						}
						// A kill is a critical or projected damage reaching damage_objetive.
						// Humans are not counted as kills but still receive the hit below.
						if(is_golpe_critico || postshoot>=zombie.damage_objetive)
						{
							if(!zombie.ishuman)
							{
								
								if(WeaponsManager.id_arma_selected == WeaponsManager.id_arma_primaria)
								{
									Metricas.played_zombies_matados_primaria++;
								}
								else
								{
									Metricas.played_zombies_matados_secundaria++;
								}
								
								
								if(zombie.isobjetive == 1)
									DeadHunter.zombies_objetivo++;
								DeadHunter.zombies_died++;
								Metricas.estadisticas_saveIntIncremental("zombies_killed", 1);
								SaveLoadData.saveIntIncremental("zombies_killed", 1);
								// The objective count is capped at the target, including zombies
								// converted from humans.
								DeadHunter.zombies_objetivo = Mathf.Min(DeadHunter.zombies_objetivo, LoadMission.mission_zombies_objetive+humans_convert_to_zombie);

								// The zombie counter panel updates 0.35 s after the kill.
								Invoke("alerta_panel_zombies", 0.35f);
								
								// Body zone 1 counts as a headshot. Its effect shows here unless
								// this kill completes the objective; the final kill shows it after
								// the bullet camera instead.
								if(zombiePart && zombiePart.zone_body == 1)
								{
									DeadHunter.headshots++;
									Metricas.estadisticas_saveIntIncremental("zombies_headshots", 1);
									
									if(DeadHunter.zombies_objetivo < LoadMission.mission_zombies_objetive+humans_convert_to_zombie)
									{
										fx_headshot.animar(zombie.transform.position+new Vector3(0,2.5f,0), player.position, 1.0f);
									}
									
									if(WeaponsManager.id_arma_selected == WeaponsManager.id_arma_primaria)
									{
										Metricas.played_headshots_primaria++;
									}
									else
									{
										Metricas.played_headshots_secundaria++;
									}

								}


								// The kill that completes the objective ends the mission: fire
								// stops, the zombie dies in slow motion, the scene freezes, and a
								// bullet follows the shot before final(true).
								if(zombie.isobjetive == 1 &&  DeadHunter.zombies_objetivo >= LoadMission.mission_zombies_objetive+humans_convert_to_zombie && !endgame)
								{
									endgame = true;
									CancelInvoke("disparar");
									zombie.changeSpeedAndAnimation(0.0f, 0.5f);
									zombie.slowmotion_die();
									
									mycreatemutantes.freezeSceneAnimations();
									mycreatemutantes.freeze_rain();
									
									// Semi-automatic weapons launch a bullet camera (an arrow
									// variant for arrow weapons) and automatic weapons a secondary
									// one; both share the timing below.
									if(WeaponsManager.selected_actual_automatic==0)
									{
										GameObject tempbullet = new GameObject();
										if(flecha == true)
										{
											tempbullet = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/bulletwithCamFlecha"), spawnPoint.position, spawnPoint.rotation);									
										}
										else
										{
											tempbullet = (GameObject)GameObject.Instantiate(bulletwithCamprefab, spawnPoint.position, spawnPoint.rotation);									
										}
										BulletwithCam thiscam = tempbullet.GetComponent<BulletwithCam>();
										// The bullet camera flies for distance over speed, at most
										// 1.5 s.
										thiscam.lifeTime = Mathf.Min( rayHitInfo.distance/thiscam.speed, 1.5f);
										thiscam.zombieobj = zombie.tr;
										time_wait = thiscam.lifeTime;
										thiscam.distance = rayHitInfo.distance;										
										// The target point leads the zombie by its forward
										// direction times flight time times speed; speed 2 over
										// 1.5 s aims 3 m ahead.
										newhitpoint = rayHitInfo.point + (zombie.tr.forward*thiscam.lifeTime* zombie.actualspeed );										
										thiscam.targetpoint = newhitpoint;

										// Marking a bullet camera active here also keeps the kill
										// replay below from starting on this same final shot.
										if(triggersBulletsCams)
										{											
											isbulletcam_active = true;
											thiscam.nexttarget = triggersBulletsCams.CameraFromSpawn(zombie.actual_spawnID);
										}
									}
									else
									{
										GameObject tempbullet = (GameObject)GameObject.Instantiate(bulletSecundariawithCamprefab, spawnPoint.position, spawnPoint.rotation);
										BulletSecundariawithCam thiscam = tempbullet.GetComponent<BulletSecundariawithCam>();
										thiscam.lifeTime = Mathf.Min( rayHitInfo.distance/thiscam.speed, 1.5f);
										time_wait = thiscam.lifeTime;
										thiscam.distance = rayHitInfo.distance;
										thiscam.zombieobj = zombie.tr;
										newhitpoint = rayHitInfo.point + (zombie.tr.forward*thiscam.lifeTime* zombie.actualspeed );										
										thiscam.targetpoint = newhitpoint;
										if(triggersBulletsCams)
										{
											isbulletcam_active = true;
											thiscam.nexttarget = triggersBulletsCams.CameraFromSpawn(zombie.actual_spawnID);
										}
									}
									
									// Player and UI cameras are turned off so the bullet camera is
									// what the player sees.
									camaraplayer.enabled = false;
									camaraUI.enabled = false;
									weapon_models.SetActive(true);// activamos arma
									GameObject newexplosion = (GameObject)GameObject.Instantiate(explosionFX, spawnPoint.position, spawnPoint.rotation);
									newexplosion.transform.parent = null;
									
									if(helicopter_controller)
									{
										helicopter_controller.audio_slowly_off();
									}
									if(car_controller)
									{
										car_controller.audio_slowly_off();
										car_controller.stop_car();
									}
									// final(true) waits until the bullet has finished its flight.
									yield return new WaitForSeconds(time_wait);
									
									if(zombiePart && zombiePart.zone_body == 1)
									{
										fx_headshot.animar(zombie.transform.position+new Vector3(0,2.5f,0), player.position, 0.5f);
									}
									
									final(true);
								}

								// Other kills may show a replay from the camera of the zombie's
								// spawn: half speed and frozen animations until desactiveBulletCam
								// runs.
								if(triggersBulletsCams)
								{

									activeBulletCamera = triggersBulletsCams.CameraFromSpawn(zombie.actual_spawnID);
									// Needs a camera for that spawn, no replay already showing,
									// and the zombie allowing a death camera.
									if(activeBulletCamera && isbulletcam_active == false && zombie.activar_cam_muerte == true)
									{
										isbulletcam_active = true;
										activeBulletCamera.enabled = true;
										camaraplayer.enabled = false;
										camaraUI.enabled = false;

										camara_action_obj.SetActive(true);
										camaraUI_actioncam.enabled=true;
										Time.timeScale = 0.5f;
										mycreatemutantes.freezeAllanimations();
										mycreatemutantes.freeze_rain();											
										Invoke("desactiveBulletCam", DeadHunter.time_desactive_secundary_cams);
									}
								}
								
								
							}
						}
						// Push force is the hollow multiplier times 0.75, at least 1: 1 normally
						// and 6.075 with hollow bullets at 8.1.
						float potencia = Mathf.Max(1, DeadHunter.multiplier_bullet_hollow*0.75f);
						if(isCutter==true)
						{
							potencia = 0.1f;
						}
						// Cutter and critical hits deal 10000 with their own upward push, cut the
						// body at the hit point when it has HackOnStart, show the critical hit UI
						// and clear both critical flags.
						if(isCutter==true || is_golpe_critico ==true)
						{
							is_golpe_critico = false;
							DeadHunter.CriticalHit = false;
							zombie.activaBody(10000, 1.0f, new Vector3(Random.Range(-0.5f,0.5f), Random.Range(1.0f, 1.5f), 0)+(mytransform.forward*1.0f), rayHitInfo.transform, rayHitInfo.point, zombiePart ? zombiePart.zone_body : 0);

							potencia = 0.1f;
							HackOnStart thishacker = rayHitInfo.transform.root.GetComponent<HackOnStart>();
							if(thishacker)
							{
								thishacker.manual_cutter(newhitpoint, rayHitInfo.normal, 0.0f);
							}
							
							criticalhitUI.show();
							
						}
						else
						{
							zombie.activaBody(WeaponsManager.selected_actual_power,DeadHunter.multiplier_bullet_hollow*damagemultiplier,potencia*WeaponsManager.forceShoot[WeaponsManager.id_arma_selected]*mytransform.forward, rayHitInfo.transform, rayHitInfo.point, zombiePart ? zombiePart.zone_body : 0);
						}
						
						
					}
					
					// Hitting any human, alive or dead, fails the mission unless it is already
					// over.
					if(zombie.ishuman && !endgame )
					{
						DeadHunter.has_disparado_humano = true;
						DeadHunter.ultimo_humanodisparado = zombie.transform.name;
					   	final(false);
					   	endgame = true;
					}
						
				}
				
				
				// Arrows stay in the target, attached through an empty intermediate object
				// parented to the hit transform so they move with it.
				if(flecha)
				{
					GameObject newflecha = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/DH_flecha"), newhitpoint+(rayHitInfo.normal*0.01f), rotat);
					newflecha.transform.LookAt(mytransform.position+new Vector3(Random.Range(-10,10), Random.Range(10,20), Random.Range(-10,10)));
					
					// This intermediate object is created for each arrow.
					GameObject dummy = new GameObject();
					dummy.transform.parent = rayHitInfo.transform;
					newflecha.transform.parent = dummy.transform;
				}
				
				// Impact effects depend on the hit object's layer and use the adjusted hit point,
				// 1 cm off the surface.
				bullethole(rayHitInfo.transform, newhitpoint+(rayHitInfo.normal*0.01f), rotat, layerobj);
			}				
			// A round is spent on every allowed shot, hit or miss.
			bullets_remain--;
			update_gui_text();
			// With rounds left the fire button is locked for one time_next_fire interval.
			if(bullets_remain>0)
			{
				time_last_fire = Time.time;
				desactivaButtonFire();						
				Invoke("activaButtonFire", WeaponsManager.time_next_fire[WeaponsManager.id_arma_selected]);
			}
			else
			{
				// With the last round spent, time_last_fire is backdated one interval so no extra
				// cooldown adds to the reload; the reload starts half a second later.
				time_last_fire = Time.time - WeaponsManager.time_next_fire[WeaponsManager.id_arma_selected];
				stop_dispara();
				if(allow_radar == true)
					desactivaButtonRadar();
				yield return new WaitForSeconds(0.5f);
				action_recarga();
			}
		}
		else if(bullets_limited && bullets_remain<=0)
		{

			// Limited-ammo weapons with nothing left go straight to buying more missiles.
			Debug.Log("no tienes missiles");
			activate_more_missiles();
		}
	}
	
	/// <summary>
	/// Ends a kill replay and restores normal speed, animations and cameras. If the rope camera is
	/// still up, it ends the intro at once instead, cancelling the scheduled intro steps.
	/// </summary>
	private void desactiveBulletCam()
	{
		Debug.Log("desactiveBulletCam");
		if(!CamCuerda_activada)
		{
			CancelInvoke("desactiveBulletCam");
			isbulletcam_active = false;
			if (mycreatemutantes)
			{
				mycreatemutantes.UnfreezeAllanimations();
				mycreatemutantes.UNfreeze_rain();
			}
			Time.timeScale = DeadHunter.TimeScaleGame;
			if(camaraplayer)
				camaraplayer.enabled = true;
			if(camaraUI)
				camaraUI.enabled = true;
			
			if(camara_action_obj)
				camara_action_obj.SetActive(false);
			if(camaraUI_actioncam)
				camaraUI_actioncam.enabled=false;	
			
			if(	activeBulletCamera)
			{
				activeBulletCamera.enabled = false;
			}
		}
		else
		{
			CancelInvoke("startgame3");
			CancelInvoke("startgame4");
			startgame3();
		}
	}
	
	
	/// <summary>
	/// Called when a human is attacked; ignored once the mission is over or in cutscenes.
	/// </summary>
	public void humano_atacado()
	{
		if(endgame)
			return;
		
		if(DeadHunter.MODE_CUTSCENE)
			return;
		
		//Ponemos mensaje en la pantalla 
		Debug.Log("HAN ATACADO A UN HUMANO!!");
		
		mensaje(LoadLanguage.gettext("HUMAN ATTACKED!!"));
		DeadHunter.humanos_alcanzados++;
		// The hit count is capped at the permitted number, so reaching it fails the mission and
		// starts the death camera.
		DeadHunter.humanos_alcanzados = Mathf.Min(DeadHunter.humanos_alcanzados, LoadMission.human_died_permitted);
		alerta_panel_humans();
		if(DeadHunter.humanos_alcanzados>=LoadMission.human_died_permitted)
		{
			Debug.Log("TODOS MUERTOS");	
			activa_cam_muerte(lastzombiemordiendo_pos);	
			final(false);
			endgame = true;
		}
	}
	
	/// <summary>
	/// Shows remaining zombies as target plus converted minus killed, for example 10 + 1 - 9 = 2.
	/// At exactly 1 the panel pulses continuously; otherwise it pulses once for 1.5 s.
	/// </summary>
	public void alerta_panel_zombies()
	{
		int n = (LoadMission.mission_zombies_objetive+humans_convert_to_zombie)-DeadHunter.zombies_objetivo;
		zombies_uipanel_counter.text = n+"";
		zombies_uipanel_counter.Commit();
		if(n==1)
		{	
			iTween.ScaleFrom(zombies_uipanel_obj.gameObject, iTween.Hash("name","panelzombie","x",1.2f,"y",1.2f, "time", 0.5f, "easetype",iTween.EaseType.linear, "looptype",iTween.LoopType.pingPong));
		}
		else
		{
			iTween.ScaleFrom(zombies_uipanel_obj.gameObject, iTween.Hash("name","panelzombie","x",1.2f,"y",1.2f, "time", 1.5f, "easetype","linear"));
		}
	}
	
	/// <summary>
	/// Swaps the music to the tension clip and fades it to full volume over 2 s, skipped when music
	/// is muted.
	/// </summary>
	private void play_audio_tension()
	{
		if(DeadHunter.music_volumen>0)
		{
			music.clip = clip_tension;
			iTween.AudioTo(music.gameObject, iTween.Hash("volume",1,"time",2, "easetype",iTween.EaseType.linear));			
			music.Play();
		}
	}
	
	/// <summary>
	/// Shows permitted human losses minus the hits counted so far and pulses the panel once.
	/// </summary>
	private void alerta_panel_humans()
	{
		humans_uipanel_counter.text = (LoadMission.human_died_permitted - DeadHunter.humanos_alcanzados)+"";
		humans_uipanel_counter.Commit();
		iTween.ScaleFrom(humans_uipanel_obj.gameObject, iTween.Hash("name","panelzombie","x",1.2f,"y",1.2f, "time", 0.5f, "easetype","linear"));
	}
	
	private void cancel_alerta_panel_humans()
	{
		iTween.Stop(humans_uipanel_obj);
	}
	private void updateSpriteColor_panel_humans( Color32 newcolor )
	{
		Debug.Log("que pasa:"+newcolor);
	}
	
	
	/// <summary>
	/// Death camera for the last permitted human: once only, and only when TriggerBulletCam is
	/// present. The reference camera starts 2 m in front of the player, moves to the human plus (2,
	/// 5, -5) over 4 s and turns to look at the human.
	/// </summary>
	public void activa_cam_muerte(Vector3 human_position)
	{
		if(DeadHunter.humanos_alcanzados>=LoadMission.human_died_permitted &&  !camaramuertefinal_activada)
		{
			
		   if(triggersBulletsCams)
					{
						camaramuertefinal_activada = true;
						Debug.Log("ACTIVA CAMARA MUERTE!"+human_position);
						triggersBulletsCams.camref_whenzombiemuerde.transform.position = mytransform.position+(mytransform.forward*2.0f);
						triggersBulletsCams.camref_whenzombiemuerde.transform.rotation = mytransform.rotation;
						Vector3 finalPosIphoneEmergency = human_position+new Vector3(2,5,-5);
						iTween.MoveTo(triggersBulletsCams.camref_whenzombiemuerde.gameObject, iTween.Hash("position",finalPosIphoneEmergency, "time", 4, "delay", 1.5f, "easetype",iTween.EaseType.easeOutCubic));
						iTween.RotateTo(triggersBulletsCams.camref_whenzombiemuerde.gameObject, iTween.Hash("rotation",new Vector3(45,0,0), "time", 2, "delay", 2.5f, "easetype",iTween.EaseType.easeOutBack));
						iTween.LookTo(triggersBulletsCams.camref_whenzombiemuerde.gameObject, iTween.Hash("looktarget",human_position, "time", 1,"delay", 0.5f,"easetype",iTween.EaseType.linear));
						if(camblack)
						{
							camblack.SendMessage("activar", SendMessageOptions.DontRequireReceiver);
						}
						// The camera takes over half a second after the fade starts.
						Invoke("activa_cam_muerte_step2", 0.5f);
					}
					else
					{
						Debug.Log(" NO SE HA ACTIVA CAMARA MUERTE!");
					}
		}
	}
	
	private void activa_cam_muerte_step2()
	{
		weapon_models.SetActive(false);
		camaraplayer.enabled = false;
		triggersBulletsCams.camref_whenzombiemuerde.enabled = true;
	}
	
	private void activa_cam_muerte_step3()
	{
		mycreatemutantes.freezeAllanimations();
		mycreatemutantes.freeze_rain();		
	}

	private void hide_cammuerde()
	{
		final(false);
		if(triggersBulletsCams)
		triggersBulletsCams.camref_whenzombiemuerde.enabled = false;
	}
	
	
	
	/// <summary>
	/// Ends the mission once: the status check and the switch to final status keep later calls from
	/// repeating it. It stops vehicles and music, resets zoom and, except in bonus mode, hides the
	/// UI and opens the end menu.
	/// </summary>
	public void final(bool iscompleted)
	{
		if(DeadHunter.status_game!=DeadHunter.STATUS_GAME_FINAL)
		{
			if(OnEndGame != null) 
			{
			  OnEndGame();
			}
			DeadHunter.status_game=DeadHunter.STATUS_GAME_FINAL;	
			sounds_emergency emergency = FindObjectOfType<sounds_emergency>();
			if(emergency)
				emergency.muting();
			
			if(LoadMission.helicopter>0 && helicopter_controller)
				helicopter_controller.stop_helicopter();
			
			if(car_controller)
			{
				car_controller.stop_car();
			}
			if(DeadHunter.music_volumen>0 && music)
			{
			    iTween.AudioTo(music.gameObject, iTween.Hash("volume",0,"time",2, "easetype",iTween.EaseType.linear));
			}
			
			// Win and failure jingles start 0.5 s after the music fade begins; the failure jingle
			// needs a music source.
			if(iscompleted)
			{
				Invoke("sonido_final_win", 0.5f);
				
			}
			else if(music!=null)
			{
				Invoke("sonido_final_failed", 0.5f);
			}
			
		
			if(fx_freeze.activeSelf)
			{
				fx_freeze.SetActive(false);
			}			
			
			camaraplayer.fieldOfView =  correctorZoomSpawnPlayer*DeadHunter.default_cam_size*DeadHunter.multiplier_cam_size_aditional;
			
			DeadHunter.iszoom = false;
			gui_zoom_mirilla.enabled = false;
			gui_mirilla.enabled = false;
			// Both crosshairs are off and the status is no longer playing, so the viewport returns
			// to full screen.
			optimize_cam_screen();
			
			weapon_models.SetActive(false);
			scrollzoombar.gameObject.SetActive(false);
			SaveLoadData.saveFloat("last_scrollzoom", scrollzoombar.Value);
			
			// Bonus mode stops here, leaving the UI camera and the end menu to its own flow.
			if(DeadHunter.MODE_BONUS)
			{
				return;
			}
			
			
			if(cameragui)
			cameragui.SetActive(false);
			
			if(mycreatemutantes)
			{
				mycreatemutantes.findejuego();
				// Safe humans are recorded only when createmutantes exists.
				DeadHunter.safehumans = LoadMission.human_died_permitted - DeadHunter.humanos_alcanzados;
			}
			
			DeadHunter.iscompleted = iscompleted;
			// Both outcomes open the same end menu after 1.1 s; DeadHunter.iscompleted tells it
			// which result to show.
			if(iscompleted)
			{
				Invoke("creamenufinal", 1.1f);
			}
			else
			{
				Invoke("creamenufinal", 1.1f);
			}
		}
	}
	
	/// <summary>
	/// Plays the failure clip once, fading to 1.5 times the music volume over 1 s.
	/// </summary>
	private void sonido_final_failed()
	{
		if(music && DeadHunter.music_volumen>0)
		{
			music.loop=false;
			music.clip = clip_final_failed;
			iTween.AudioTo(music.gameObject, iTween.Hash("volume",DeadHunter.music_volumen*1.5f,"time",1, "easetype",iTween.EaseType.linear));
			music.Play();
		}
	}
	
	private void sonido_final_win()
	{
		if(music && DeadHunter.music_volumen>0)
		{
			music.clip = clip_final_ok;
			music.loop=false;
			iTween.AudioTo(music.gameObject, iTween.Hash("volume",DeadHunter.music_volumen*1.5f,"time",1, "easetype",iTween.EaseType.linear));
			music.Play();
		}
	}

	
	/// <summary>
	/// Creates the end-of-mission UI and unlocks the next mission on a win outside level-test mode.
	/// </summary>
	private void creamenufinal()
	{
		GameObject tempbullet_bg = GameObject.Instantiate(Resources.Load("Prefabs/UIFinalGame")) as GameObject;	
		if(tempbullet_bg)
		{
			tempbullet_bg.name = "UIFinalGame"; 
		}
		
		if(DeadHunter.iscompleted && ! DeadHunter.MODE_LEVEL_TEST)
		{
			LoadMission.unlock_next_mission();
		}
	}
	
	/// <summary>
	/// Picks the impact effect by the hit object's layer; layers not listed leave no effect.
	/// </summary>
	private void bullethole(Transform obj, Vector3 point, Quaternion rot,int tipo)
	{
		switch(tipo)
		{
			//Personaje
			case 8:				
				// Layer 8 blood faces along the shot, not the surface, and appears only when blood
				// effects are enabled.
				Quaternion hitdirection =  mytransform.rotation;

				if(DeadHunter.show_bloodfx)
				{
					GameObject newblood = GameObject.Instantiate(bloodsplatter, point, hitdirection);
				}
			break;
			case 0:
				GameObject newtarget = (GameObject) GameObject.Instantiate(concretesplatter[Random.Range(0, concretesplatter.Length)], point, rot);
			break;
			// Glass impacts and layer 14 impacts also send "activa_alarma" to the hit object's
			// root.
			case 11: //cristal		
				GameObject newtarget3 = (GameObject) GameObject.Instantiate(glassplatter[Random.Range(0, glassplatter.Length)], point, rot);
				obj.root.SendMessage("activa_alarma", SendMessageOptions.DontRequireReceiver);
			break;
			case 12:
				GameObject newtarget4 = (GameObject) GameObject.Instantiate(concretesplatter[Random.Range(0, concretesplatter.Length)], point, rot);
			break;
			case 14:
				GameObject newtarget2 = (GameObject) GameObject.Instantiate(concretesplatter[Random.Range(0, concretesplatter.Length)], point, rot);
				obj.root.SendMessage("activa_alarma", SendMessageOptions.DontRequireReceiver);
			break;
			
			
			// Layer 20 hits a box. The shot counter is decremented so box shots are not counted as
			// shots.
			case 20: //BOX HELP
				DeadHunter.disparos--;
				if(DeadHunter.MODE_BONUS)
				{
					bonusbox thisbox = obj.GetComponent<bonusbox>();
					if(thisbox)
					{
						thisbox.activarCaja(mytransform.forward, point);
					}
				}
				else
				{
					boxhelp boxhit = obj.GetComponent<boxhelp>();
					if(boxhit)
					{
						if(boxhit.isActive)
						{
							// Hitting an active box switches the status to allow box touches and
							// stores the previous status on the box.
							int mystatusgame = DeadHunter.status_game;
							DeadHunter.status_game=DeadHunter.STATUS_GAME_ALLOW_TOUCH_BOXHELP;
							boxhit.oldstatus=mystatusgame;
						}						
						// The last-round flag is true with one round or fewer left, because the
						// round for this shot has not been subtracted yet.
						if(bullets_remain <= 1)
							boxhit.desactivarCaja(mytransform.forward, point, true);
						else
							boxhit.desactivarCaja(mytransform.forward, point, false);
					}	
				}
			break;
		}
	}
	
	
	private void activabody()
	{
	}
	
	/// <summary>
	/// Scheduled 0.1 s after each shot to end the firing window and hide the muzzle flash.
	/// </summary>
	private void end_dispara()
	{
		isfiring = false;
		muzzleFlashFront.active = false;
	}
	
	
	/// <summary>
	/// Raises the kill objective by one for a human turned into a zombie and refreshes the counter;
	/// ignored in cutscenes.
	/// </summary>
	public void add_zombie_panels_zombies()
	{
		if(DeadHunter.MODE_CUTSCENE)
		{
			return;	
		}				
		Debug.Log("adding a new zombie in panel");
		humans_convert_to_zombie++;
		alerta_panel_zombies();
	}
	
	/// <summary>
	/// The humans panel is hidden when one or no loss is permitted; the zombie counter starts at
	/// the mission objective.
	/// </summary>
	private void create_panels_zombies_humans()
	{
		
		if(LoadMission.human_died_permitted <=1)
		{
			humans_uipanel_obj.SetActive(false);
		}
		else
		{
			humans_uipanel_counter.text = (LoadMission.human_died_permitted - DeadHunter.humanos_alcanzados)+"";
			humans_uipanel_counter.Commit();
		}
		
		
		
		
		
		zombies_uipanel_counter.text = LoadMission.mission_zombies_objetive+"";
		zombies_uipanel_counter.Commit();
	}
	
	/// <summary>
	/// Builds the weapon models under weapon_models: a mission-supplied weapon alone when the
	/// mission specifies one, otherwise both primary and secondary, plus the hidden radar model.
	/// </summary>
	private void createweaponmodels()
	{
		if(weapon_object!=null)
			GameObject.Destroy(weapon_object);

		//***choose cebarrada o no
		if(LoadMission.armamento_especifico)
		{
			// A mission-supplied weapon marks DeadHunter's borrowed-weapon state, which Update
			// uses to pick the turning speed, and no secondary weapon is created.
			DeadHunter.es_arma_cedida = true;
			DeadHunter.id_arma_cedida = LoadMission.temporal_arma_cedida_id;
			weapon_object = WeaponsManager.InstantiateWeapon(LoadMission.temporal_arma_cedida_id);
			weapon_object.transform.parent = weapon_models.transform;
			spawnweapon_principal = weapon_object.transform.Find("spawnweapon");
		}
		else
		{
			// Each weapon's "spawnweapon" child, when present, becomes the muzzle point in
			// getweaponmodel.
			weapon_object = WeaponsManager.InstantiateWeapon(WeaponsManager.id_arma_primaria);
			weapon_object.transform.parent = weapon_models.transform;
			spawnweapon_principal = weapon_object.transform.Find("spawnweapon");
	
	
			weapon_object_secundaria = WeaponsManager.InstantiateWeapon(WeaponsManager.id_arma_secundaria);		
			weapon_object_secundaria.transform.parent = weapon_models.transform;
			spawnweapon_secundaria = weapon_object_secundaria.transform.Find("spawnweapon");
		}

		string prefab_radar = "Prefabs/radarcells_game";
		// The radar model is loaded from Resources and kept hidden until a radar cell is used.
		weapon_object_radar = (GameObject)GameObject.Instantiate(Resources.Load(prefab_radar));
		
		weapon_object_radar.transform.parent = weapon_models.transform;
		weapon_object_radar.SetActive(false);
		
		myradarcontrol = weapon_object_radar.GetComponent<RadarControl>();
		
	}
	
	/// <summary>
	/// Shows the selected weapon and takes its parameters, round count, animation and muzzle point,
	/// then applies limited ammo, shooting speed, idle clip, missile and cutter settings.
	/// </summary>
	private void getweaponmodel()
	{
		if(LoadMission.armamento_especifico == false)
		{
			WeaponsManager.update_parameters_selected();
			if(WeaponsManager.id_arma_selected == WeaponsManager.id_arma_primaria)
			{
				// A stored count of 0 is refilled to capacity, so a new weapon or an emptied one
				// starts full.
				if(bullets_remain_primaria == 0)
				{
					bullets_remain_primaria = WeaponsManager.selected_actual_capacity;
				}
				bullets_remain = bullets_remain_primaria;
				
				weapon_object.SetActive(true);
				weapon_object_secundaria.SetActive(false);
				
				rifle_animation = weapon_object.GetComponent<Animation>();
				if(spawnweapon_principal)
				{
				  spawnPoint.position = spawnweapon_principal.position;
				  muzzleFlashFront.transform.position = spawnweapon_principal.position;
				}
			}
			else
			{
				if(bullets_remain_secundaria == 0)
				{
					bullets_remain_secundaria = WeaponsManager.selected_actual_capacity;
				}
				bullets_remain = bullets_remain_secundaria;
				weapon_object.SetActive(false);
				weapon_object_secundaria.SetActive(true);
				rifle_animation = weapon_object_secundaria.GetComponent<Animation>();
				if(spawnweapon_secundaria)
				{
				  spawnPoint.position = spawnweapon_secundaria.position;
				  muzzleFlashFront.transform.position =spawnweapon_secundaria.position;
				}
			}
		}
		else
		{
			
			WeaponsManager.update_parameters_arma_cedida();
			bullets_remain_primaria = WeaponsManager.selected_actual_capacity;
			bullets_remain = bullets_remain_primaria;
			weapon_object.SetActive(true);
			rifle_animation = weapon_object.GetComponent<Animation>();
				if(spawnweapon_principal)
				{
				  spawnPoint.position = spawnweapon_principal.position;
				  muzzleFlashFront.transform.position = spawnweapon_principal.position;
				}
				// A mission-supplied weapon disables swapping.
				allow_swap_weapon = false;
				btn_cambiarweapon.SetActive(false);
		}
		
		//Special Weapons
		if(WeaponsManager.tipo_recarga[WeaponsManager.id_arma_selected] == 3)
		{
			// Limited-ammo weapons take their rounds from the saved missile count, or in
			// mission-supplied mode from the mission's zombie objective.
			bullets_limited = true;

			if(LoadMission.armamento_especifico == false)
			{
				bullets_remain = SaveLoadData.loadInt("missiles", 0);
			}
			else
			{
				bullets_remain = LoadMission.mission_zombies_objetive;
			}
			
		}
		else
		{
			bullets_limited = false;
		}
		
		// Automatic weapons play the shooting clips at four times normal speed to keep up with the
		// fire rate.
		if(WeaponsManager.automatic[WeaponsManager.id_arma_selected]==1)
		{
			hand_animator["shoot_dragunov"].speed = 4.0f;
			rifle_animation["shoot"].speed = 4.0f;
		}
		else if(rifle_animation.GetComponent<Animation>()["shoot"])
		{
			hand_animator["shoot_dragunov"].speed = 1.0f;
			rifle_animation["shoot"].speed = 1.0f;
		}
		
		// Idle clips are tried in this order; the first one the weapon has is played.
		if(rifle_animation.GetComponent<Animation>()["idle"])
		{
			hand_animator.PlayQueued("idle");
			rifle_animation.PlayQueued("idle");
		}
		else if(rifle_animation.GetComponent<Animation>()["idle_pistol"])
		{
			hand_animator.Play("idle_pistol");
			rifle_animation.Play("idle_pistol");
		}
		else if(rifle_animation.GetComponent<Animation>()["idle_rpg"])
		{
			hand_animator.Play("idle_rpg");
			rifle_animation.Play("idle_rpg");
		}
		else if(rifle_animation.GetComponent<Animation>()["idle_arc"])
		{
			hand_animator.Play("idle_rpg");
			rifle_animation.Play("idle_arc");
		}
		
		// Limited-ammo weapons get a missile attached right away.
		if(WeaponsManager.tipo_recarga[WeaponsManager.id_arma_selected] == 3)
			create_misil();
		
		// Weapon id 26 turns on cutter mode for dispara.
		if(WeaponsManager.id_arma_selected == 26)
		{
			isCutter = true;
		}
		else
		{
			isCutter = false;
		}
		update_gui_text();
	}
	
	/// <summary>
	/// Puts the hands and weapon in the rocket idle pose and attaches a new missile when rounds
	/// remain on a limited-ammo weapon.
	/// </summary>
	private void create_misil()
	{
		hand_animator.Play("idle_rpg");
		rifle_animation.Play("idle_rpg");
		
		if(bullets_remain>0 && bullets_limited)
		{
			misil_created = (GameObject) GameObject.Instantiate(MisilwithCamprefab, spawnMisilPoint.position, spawnMisilPoint.rotation);
			misil_created.transform.SetParent(weapon_models.transform);
		}
	}
	
	/// <summary>
	/// Reloads all four power-up counts from saved data and refreshes their buttons.
	/// </summary>
	public void update_powers_from_secretbox()
	{
		balas_especiales = SaveLoadData.loadInt("bullets_hollow", 0);
		spankys =  SaveLoadData.loadInt("spankys", 0);
		dogs =  SaveLoadData.loadInt("dogs_received", 0);
		radarcells =  SaveLoadData.loadInt("radarcells", 0);	
		update_extrapowers();
	}
	
	/// <summary>
	/// Refreshes power-up buttons: hides the disallowed ones, writes the counts, and highlights
	/// active power-ups with their timers. The dog button is hidden on every call.
	/// </summary>
	private void update_extrapowers()
	{
			
		if(allow_spankys == false)
		{
		spanky_btn.SetActive(false);			
		}		
		
		if(allow_hollows == false)
		{
		bullets_btn.SetActive(false);
		}
		
		dog_btn.SetActive(false);
		
		if(allow_radar == false)
		{
		radar_btn.SetActive(false);
		}

		spankys_text.text = spankys+"";
		spankys_text.Commit();
		
		bullets_hollow.text = balas_especiales+"";
		bullets_hollow.Commit();
		
		dogs_text.text = dogs+"";
		dogs_text.Commit();
		
		radar_text.text = radarcells+"";
		radar_text.Commit();
		
		
		
		if(bool_spankys)
		{
			spanky_btn_sprite.color = color_iluminado;
			spankys_timer_text.gameObject.SetActive(true);
		}
		else
		{
			spanky_btn_sprite.color = Color.grey;
			spankys_timer_text.gameObject.SetActive(false);
		}
		
		
		if(bool_balasespeciales)
		{
			bullets_btn_sprite.color = color_iluminado;
		    bullets_timer_hollow.gameObject.SetActive(true);
		}
		else
		{
			bullets_btn_sprite.color = Color.grey;
		    bullets_timer_hollow.gameObject.SetActive(false);
		}		
		
		
		
		if(bool_dogs)
		{
			dog_btn_sprite.color = color_iluminado;
		    dogs_timer_text.gameObject.SetActive(true);
		}
		else
		{
			dog_btn_sprite.color = Color.grey;
		    dogs_timer_text.gameObject.SetActive(false);
		}		
		
		
		if(bool_radar)
		{
			radar_btn_sprite.color = color_iluminado;
		   	radar_timer_text.gameObject.SetActive(true);
		}
		else
		{
			radar_btn_sprite.color = Color.grey;
		   	radar_timer_text.gameObject.SetActive(false);
		}		
	}
	
	/// <summary>
	/// Runs the confirmed power-up, then closes the dialog and resumes play through
	/// no_activate_powerup.
	/// </summary>
	private void activate_powerup()
	{
		ui_aceptar_powerup.SetActive(false);
		switch(pre_select_powerup)
		{
		case 1:
			post_activate_spanky();
			print("---------pre_select_powerup11111111------------");
			break;
		case 2:
			post_activate_bullet_hollow();
			break;
		case 3:
			post_activate_dog_helper();
			break;
		case 4:
			post_activate_more_missiles();
			break;
		case 5:
			// The radar runs as a coroutine, so its 0.1 s wait completes after no_activate_powerup
			// restores the time scale.
			StartCoroutine("post_activate_radar");
			break;
		}
		
		// Also reached when the player declines; resets the pending purchase, releases the input
		// lock and sets the time scale to 1.
		no_activate_powerup();
	}
	
	private void no_activate_powerup()
	{
		mycreatemutantes.activar_warnings();
		isfiring = false;
		
		DeadHunter.is_ui_window_opened=false; 
		ui_aceptar_powerup.SetActive(false);
		ui_comprar_mas.SetActive(false);
		pre_select_powerup=0;
		pre_tipo_moneda = 0;
		pre_valor_moneda = 0;
		Time.timeScale = 1.0f;	
		purchasing_opened = false;
		
	}
	
	/// <summary>
	/// Pauses and opens the purchase panel for the pending power-up, with price and currency from
	/// WeaponsManager entries 12, 13, 14 and 16. A dog has no entry here, so it shows 0 in money.
	/// </summary>
	private void open_comprar_mas()
	{
		ui_aceptar_powerup.SetActive(false);
		ui_comprar_mas_money_icon.SetActive(false);
		ui_comprar_mas_gold_icon.SetActive(false);
		
		Time.timeScale = 0.0f;
		DeadHunter.is_ui_window_opened=true;
		ui_comprar_mas.SetActive(true);	
		pre_tipo_moneda = 0;
		pre_valor_moneda = 0;
		switch(pre_select_powerup)
		{
		case 1:
			print("---------pre_select_powerup222222222------------");
			Debug.Log("SPANKY:"+WeaponsManager.price[12]+" TIPO "+WeaponsManager.ismoneyorgold[12]);
			pre_tipo_moneda = WeaponsManager.ismoneyorgold[12];
			pre_valor_moneda = WeaponsManager.price[12];
			ui_comprar_mas_title.text = LoadLanguage.gettext("YOU DONT HAVE ANY SPANKY BAR AVAILABLE");
			break;
		case 2:
			pre_tipo_moneda = WeaponsManager.ismoneyorgold[13];
			pre_valor_moneda = WeaponsManager.price[13];
			ui_comprar_mas_title.text = LoadLanguage.gettext("YOU DONT HAVE ANY HOLLOW BULLETS AVAILABLE");
			break;
		case 4:
			pre_tipo_moneda = WeaponsManager.ismoneyorgold[14];
			pre_valor_moneda = WeaponsManager.price[14];
			ui_comprar_mas_title.text = LoadLanguage.gettext("YOU DONT HAVE ANY MISSILES AVAILABLE");
			break;
		case 5:
			pre_tipo_moneda = WeaponsManager.ismoneyorgold[16];
			pre_valor_moneda = WeaponsManager.price[16];
			ui_comprar_mas_title.text = LoadLanguage.gettext("YOU DONT HAVE ANY RADAR CELLS AVAILABLE");
			break;
		}
		ui_comprar_mas_title.Commit();
		
		
		// Currency 0 shows the money icon and price; any other value shows gold.
		if(pre_tipo_moneda == 0)
		{
			ui_comprar_mas_money_icon.SetActive(true);
			ui_comprar_mas_money_value.text = pre_valor_moneda+"";
			ui_comprar_mas_money_value.Commit();
		}
		else
		{
			ui_comprar_mas_gold_icon.SetActive(true);
			ui_comprar_mas_gold_value.text = pre_valor_moneda+"";
			ui_comprar_mas_gold_value.Commit();
		}
	}
	
	/// <summary>
	/// Buys one pack of the pending power-up. A short balance opens the store instead; otherwise
	/// the price is deducted and the pack added before the power-up is activated.
	/// </summary>
	private void comprar_una_mas()
	{
		int money = SaveLoadData.loadInt("money",0);
		int gold = SaveLoadData.loadInt("gold",0);
		string tipo_moneda_text = string.Empty;
		
		int money_player = 0;
		
		if(pre_tipo_moneda == 0)
		{
			tipo_moneda_text = "money";
			money_player = money;
			
		}
		else if(pre_tipo_moneda == 1)
		{
			tipo_moneda_text = "gold";
			money_player = gold;
		}
		
		// With 500 money and a price of 200, 300 is saved back and the pack is added.
		if(money_player < pre_valor_moneda)
		{
			open_IAP_purchases();
		}
		else
		{
			SaveLoadData.saveInt(tipo_moneda_text, money_player-pre_valor_moneda);
			switch(pre_select_powerup)
			{
			case 1:
				print("---------pre_select_powerup33333333------------");
				spankys+=DeadHunter.shop_pack_consumibles_count;
				Debug.Log("te has gastado"+pre_valor_moneda);
				activate_powerup();
				break;
			case 2:
				balas_especiales+=DeadHunter.shop_pack_consumibles_count;
				activate_powerup();
				break;				
			case 4:
				// Bought missiles go straight into the current rounds and the saved count.
				bullets_remain+=DeadHunter.shop_pack_consumibles_count;
				SaveLoadData.saveInt("missiles", bullets_remain);
				activate_powerup();
				break;
			case 5:
				radarcells+=DeadHunter.shop_pack_consumibles_count;
				SaveLoadData.saveInt("radarcells", radarcells);			
				activate_powerup();
				break;
			}
		}
	}
	
	/// <summary>
	/// Pauses and opens the store on the page for the missing currency: 1 for money, 2 for gold.
	/// </summary>
	private void open_IAP_purchases()
	{
		Time.timeScale = 0.0f;
		purchasing_opened = true;
		DeadHunter.is_ui_window_opened = true;
		GameObject tempbullet_bg = GameObject.Instantiate(Resources.Load("Prefabs/uiIAPurchases")) as GameObject;	
        DHStorekit op = tempbullet_bg.GetComponent<DHStorekit>();
		if(op)
		{
			if(pre_tipo_moneda == 0)
			{
				op.pre_load_store(1, ui_comprar_mas);	
			}
			else
			{
		 		op.pre_load_store(2, ui_comprar_mas);	
			}
			
		}
	}	
	
	/// <summary>
	/// Missiles have no confirm step, so running out opens the purchase panel directly.
	/// </summary>
	private void activate_more_missiles()
	{
		pre_select_powerup = 4;
		
		Time.timeScale = 0.0f;
		isfiring = true;
		DeadHunter.is_ui_window_opened=true; 
		
		open_comprar_mas();
	}
	
	
	private void post_activate_more_missiles()
	{
		Debug.Log("post_activate_more_missiles activate");
		create_misil();
		activaButtonFire();
		update_gui_text();
	}
	
	
	/// <summary>
	/// Asks for confirmation of hollow bullets, or offers a purchase when none are left; the game
	/// is paused and input locked meanwhile.
	/// </summary>
	private void activate_bullet_hollow()
	{
		if(bool_balasespeciales)
			return;
		
		mycreatemutantes.desactivar_warnings();
		pre_select_powerup = 2;
		
		Time.timeScale = 0.0f;
		isfiring = true;
		DeadHunter.is_ui_window_opened=true; 
		if(balas_especiales>0 && !bool_balasespeciales)
		{
			if(open_question_powerups == true)
			{
				ui_aceptar_powerup.SetActive(true);
			}
			else
			{
				activate_powerup();
			}
			aceptar_powerup_text.text = LoadLanguage.gettext("ARE YOU SURE YOU WANT TO USE HOLLOW BULLETS?");
			aceptar_powerup_text.Commit();
		}
		else
		{
			Debug.Log("debes mostrar comprar powerup");
			open_comprar_mas();
		}
		
	}
	
	/// <summary>
	/// Spends one hollow bullet: damage multiplier 8.1 and guaranteed criticals until the countdown
	/// ends, with the radar button disabled meanwhile.
	/// </summary>
	private void post_activate_bullet_hollow()
	{
		if(balas_especiales>0 && !bool_balasespeciales)
		{

			allow_golpe_critico = true;
			
			DeadHunter.hollowbullets_usados++;
			balas_especiales--;
			actual_timer_bullets = Time.time;
			InvokeRepeating("counterdown_bullet", 0.0f, 1.0f);
			desactivaButtonRadar();
			bool_balasespeciales = true;
			DeadHunter.multiplier_bullet_hollow = 8.1f;
			SaveLoadData.saveInt("bullets_hollow", balas_especiales, true);
			fx_freeze.SetActive(true);
			fx_freeze.SendMessage("activared", SendMessageOptions.DontRequireReceiver);
			Metricas.estadisticas_saveIntIncremental("hollow_bullets_usados", 1);
			update_extrapowers();
			iTween.ScaleTo(bullets_btn_sprite.transform.gameObject,iTween.Hash("x", 1.1f, "y", 1.1f,"time", 0.5f,"easetype","linear","looptype",iTween.LoopType.pingPong));
			bullets_btn_sprite_bg.spriteId = 2;
			if(DeadHunter.tutorial_status <=5)
			{
				DeadHunter.tutorial_status=6;
			}
			
			if(DeadHunter.ALLOW_LOGGER)
			{
				ScreenCapture.logger_add_line("CONSUMES UN HOLLOW BULLET");
			}
			
		}

		Metricas.played_bulletshollows_consumidos++;
	}
	
	/// <summary>
	/// Once per second shows the whole seconds left; with a duration of 30 and 12.4 s gone,
	/// floor(17.6) shows "17s". At the end it restores multiplier 1, drops the critical guarantee
	/// and re-enables the radar button.
	/// </summary>
	private void counterdown_bullet()
	{
		float timeactual = Time.time;
		if(timeactual<actual_timer_bullets+DeadHunter.tiempo_para_consumibles)
		{
			bullets_timer_hollow.text = (Mathf.FloorToInt(actual_timer_bullets+DeadHunter.tiempo_para_consumibles-timeactual))+"s";
			bullets_timer_hollow.Commit();
		}
		else
		{
			CancelInvoke("counterdown_bullet");
			iTween.Stop(bullets_btn_sprite.transform.gameObject);
			bullets_btn_sprite_bg.spriteId = 9;
			DeadHunter.multiplier_bullet_hollow = 1;
			bool_balasespeciales = false;
			allow_golpe_critico = false;
			activarButtonRadar();
			update_extrapowers();
		}
	}
	
	
	
	
	/// <summary>
	/// Same confirm-or-buy flow as hollow bullets, for a spanky.
	/// </summary>
	private void activate_spanky()
	{
		if(bool_spankys)
			return;
		
		pre_select_powerup = 1;
		
		mycreatemutantes.desactivar_warnings();
		
		Time.timeScale = 0.0f;
		isfiring = true;
		DeadHunter.is_ui_window_opened=true; 
		
		if(spankys>0 )
		{
			if(open_question_powerups == true)
			{
				ui_aceptar_powerup.SetActive(true);
			}
			else
			{
				activate_powerup();
			}
			
			aceptar_powerup_text.text = LoadLanguage.gettext("ARE YOU SURE YOU WANT TO USE SPANKY BAR?");
			aceptar_powerup_text.Commit();
		}
		else
		{
			Debug.Log("debes mostrar comprar powerup spankys");
			open_comprar_mas();
		}
	
	}

	
	/// <summary>
	/// Spends one spanky: slows all animations and any helicopter or car, freezes the rain, halves
	/// sway in moveCam and blocks the radar until the countdown ends.
	/// </summary>
	private void post_activate_spanky()
	{
		if(spankys>0  && !bool_spankys)
		{
			DeadHunter.spankys_usados++;
			spankys--;
			bool_spankys = true;
		
		  fx_freeze.SetActive(true);
		  fx_freeze.SendMessage("activafreeze", SendMessageOptions.DontRequireReceiver);
		  desactivaButtonRadar();
		  actual_timer_spanky = Time.time;
		  InvokeRepeating("counterdown_spanky", 0.0f, 1.0f);
		  SaveLoadData.saveInt("spankys", spankys, true);
			Metricas.estadisticas_saveIntIncremental("spankys_usados", 1);
		  
		  mycreatemutantes.UpdateSpeedAllanimations(true);
			mycreatemutantes.activarSpankyMatZombies();
			mycreatemutantes.freeze_rain();

			if(helicopter_controller)
			{
				helicopter_controller.slowmotion_ON();
			}
		  
			if(car_controller)
				car_controller.slowmotion_ON();
		  
		  update_extrapowers();
		  iTween.ScaleTo(spanky_btn_sprite.transform.gameObject,iTween.Hash("x", 1.1f, "y", 1.1f,"time", 0.5f,"easetype","linear","looptype",iTween.LoopType.pingPong));
		  Debug.Log("activado spanky"); 
		  spanky_btn_sprite_bg.spriteId = 2;
		  if(DeadHunter.tutorial_status <=5)
		  {
				DeadHunter.tutorial_status=6;
		  }
		
		Metricas.played_spankys_consumidos++;
		
		if(DeadHunter.ALLOW_LOGGER)
		{
			ScreenCapture.logger_add_line("CONSUMES UN SPANKY");
		}
	  }
  }
	
	/// <summary>
	/// Counts the spanky down like the hollow-bullet timer and undoes every slowdown when it
	/// expires.
	/// </summary>
	private void counterdown_spanky()
	{
		float timeactual = Time.time;
		if(timeactual<actual_timer_spanky+DeadHunter.tiempo_para_consumibles)
		{
				spankys_timer_text.text = (Mathf.FloorToInt(actual_timer_spanky+DeadHunter.tiempo_para_consumibles-timeactual))+"s";
				spankys_timer_text.Commit();
		}
		else
		{
			CancelInvoke("counterdown_spanky");
			spanky_btn_sprite_bg.spriteId = 9;
			iTween.Stop(spanky_btn_sprite.transform.gameObject);
		  	mycreatemutantes.UpdateSpeedAllanimations(false);
			mycreatemutantes.desactivarSpankyMatZombies();
			mycreatemutantes.UNfreeze_rain();
			
			bool_spankys = false;
						
			if(helicopter_controller)
			{
				helicopter_controller.slowmotion_OFF();
			}
		  
			if(car_controller)
				car_controller.slowmotion_OFF();
			
			activarButtonRadar();
			update_extrapowers();
		}
		
	}
	
	/// <summary>
	/// Pressing the radar while it is active turns it off; it cannot start during a reload or an
	/// active spanky.
	/// </summary>
	private void activate_radar()
	{
		
		if(is_reloading || bool_spankys)
			return;
			
		if(bool_radar)
		{
			StartCoroutine("desactivar_radar");
			return;
		}
		
		pre_select_powerup = 5;
		
		isfiring = true;
		Time.timeScale = 0.0f;
		DeadHunter.is_ui_window_opened=true; 
		if(radarcells>0 )
		{
			if(open_question_powerups == true)
			{
				ui_aceptar_powerup.SetActive(true);
			}
			else
			{
				activate_powerup();
			}
			
			aceptar_powerup_text.text = LoadLanguage.gettext("ARE YOU SURE YOU WANT TO USE A RADAR CELL?");
			aceptar_powerup_text.Commit();
		}		
		else
		{
			Debug.Log("debes mostrar comprar powerup spankys");
			open_comprar_mas();
		}
	}
	
	/// <summary>
	/// Spends one radar cell: zooms out at once, freezes the scene, hides the combat buttons and
	/// replaces the current weapon with the radar model after 0.1 s.
	/// </summary>
	private IEnumerator post_activate_radar()
	{
		if(radarcells>0 && !bool_radar )
		{
			DeadHunter.radarcells_usados++;
			radarcells--;
			bool_radar = true;
			if(DeadHunter.iszoom)
				quitarzoomya();
			
			mycreatemutantes.freezeAllanimations();
			mycreatemutantes.activarRadarMatPersons();
			mycreatemutantes.freezeSceneAnimations();
			mycreatemutantes.freeze_rain();
			
			desactivaButtonSpanky();
			desactivaButtonHollowBullets();
			desactivaButtonDogs();
			btn_fire.SetActive(false);
			btn_zoom.SetActive(false);
			btn_recargarmanual.SetActive(false);
			btn_cambiarweapon.SetActive(false);
			btn_panelbalas.SetActive(false);
			weapon_zoomINOUT.Play("weaponChange");

			if(myradarcontrol)
			{
				myradarcontrol.activarRadar();
			}
			yield return new WaitForSeconds(0.1f);
			weapon_object_radar.SetActive(true);
			// Hides the secondary model when it is the selected weapon in a normal mission,
			// otherwise the primary model.
			if(WeaponsManager.id_arma_secundaria == WeaponsManager.id_arma_selected && LoadMission.armamento_especifico == false)
			{
				weapon_object_secundaria.SetActive(false);	
			}
			else
			{
				weapon_object.SetActive(false);
			}
			// Remembers the hand clip so desactivar_radar can restore it.
			old_handanimation = hand_animator.GetComponent<Animation>().clip.name;
			hand_animator.Play("idle_rpg");
			actual_timer_radar = Time.time;
			InvokeRepeating("counterdown_radar", 0.0f, 1.0f);
			SaveLoadData.saveInt("radarcells", radarcells, true);
			Metricas.estadisticas_saveIntIncremental("radarcells_usados", 1);
			update_extrapowers();
			iTween.ScaleTo(radar_btn_sprite.transform.gameObject,iTween.Hash("x", 1.1f, "y", 1.1f,"time", 0.5f,"easetype","linear","looptype",iTween.LoopType.pingPong));
			radar_btn_sprite_bg.spriteId = 2;
			
			Metricas.played_radar_consumidos++;
			
			if(DeadHunter.ALLOW_LOGGER)
			{
				ScreenCapture.logger_add_line("CONSUMES UN RADAR CELL");
			}
			
		}
	}
	
	/// <summary>
	/// Ticks the radar timer once per second while playing. Time keeps running during other states,
	/// so an expired radar closes on the next tick after play resumes.
	/// </summary>
	private void counterdown_radar()
	{
		if(DeadHunter.status_game!=DeadHunter.STATUS_GAME_PLAYING)
			return;
		
		float timeactual = Time.time;
		if(timeactual<actual_timer_radar+DeadHunter.tiempo_para_radar)
		{
			radar_timer_text.text = (Mathf.FloorToInt(actual_timer_radar+DeadHunter.tiempo_para_radar-timeactual))+"s";
			radar_timer_text.Commit();
			
			// A radar beep plays half a second after each tick when effects are audible.
			if(DeadHunter.effects_volumen>0.0f)
				Invoke("sound_radar", 0.5f);
		}
		else
		{
			StartCoroutine("desactivar_radar");
		}
	}
	
	private void sound_radar()
	{
		disparo_sound.PlayOneShot(radar_soundclip, DeadHunter.effects_volumen);
	}
	
	/// <summary>
	/// Lets the radar turn itself off, but only while it is active.
	/// </summary>
	public void desactivar_radar_from_radar()
	{
		if(bool_radar )
		{
			StartCoroutine("desactivar_radar");
		}
	}
	
	
	/// <summary>
	/// Undoes the radar in reverse: cancels the timer, unfreezes the scene, then after 0.25 s hides
	/// the radar and brings back the weapon model, power-up buttons and combat buttons.
	/// </summary>
	private IEnumerator desactivar_radar()
	{
		CancelInvoke("counterdown_radar");
		
		weapon_zoomINOUT.Play("weaponChange");
		
		mycreatemutantes.UnfreezeAllanimations();
		mycreatemutantes.desactivarRadarMatPersons();
		mycreatemutantes.unfreezeSceneAnimations();
		mycreatemutantes.UNfreeze_rain();
		yield return new WaitForSeconds(0.25f);
		if(myradarcontrol)
		{
			myradarcontrol.desactivarRadar();
		}
		iTween.ScaleTo(radar_btn_sprite.transform.gameObject,iTween.Hash("x", 1.0f, "y", 1.0f,"time", 0.1f,"easetype","linear"));
		bool_radar = false;
		radar_btn_sprite_bg.spriteId = 9;
		activarButtonHollowBullets();
		activarButtonSpanky();
		activarButtonDogs();
		weapon_object_radar.SetActive(false);
		if(WeaponsManager.id_arma_secundaria == WeaponsManager.id_arma_selected && LoadMission.armamento_especifico == false)
		{
			weapon_object_secundaria.SetActive(true);	
		}
		else
		{
			weapon_object.SetActive(true);
		}
		btn_fire.SetActive(true);
		btn_zoom.SetActive(true);
		btn_recargarmanual.SetActive(true);
		btn_panelbalas.SetActive(true);
		if(allow_swap_weapon == true)
			btn_cambiarweapon.SetActive(true);
		// The saved hand clip is replayed only when a name was recorded.
		if(old_handanimation != string.Empty) 
			hand_animator.Play(old_handanimation);
		
		update_extrapowers();
	}
	
	/// <summary>
	/// Sets the dog count to the login reward, replacing rather than adding, then offers a dog.
	/// </summary>
	public void add_dogs_from_fb()
	{
	  	dogs = DeadHunter.dogs_for_login_facebook;
		activate_dog_helper();
	}	
	
	/// <summary>
	/// Dogs always use the confirm panel. Without dogs a login prompt is created instead and
	/// login_to_fb_opened is set, which keeps pause from opening.
	/// </summary>
	private void activate_dog_helper()
	{
		if(bool_dogs)
			return;		
	
		if(dogs>0)
		{
			isfiring = true;
			DeadHunter.is_ui_window_opened=true; 
			Time.timeScale = 0.0f;
			ui_aceptar_powerup.SetActive(true);
			pre_select_powerup = 3;
			
			aceptar_powerup_text.text = LoadLanguage.gettext("ARE YOU SURE YOU WANT TO USE A HELPER DOG?");
			aceptar_powerup_text.Commit();
		}
		else		
		{
			pre_select_powerup = 3;
			Debug.Log("debes loguearte a facebook");
			
			GameObject tempbullet_bg = GameObject.Instantiate(Resources.Load("Prefabs/ui_question_login_fb")) as GameObject;
            login_to_fb_opened = true;
		}
	}
	
	/// <summary>
	/// Spends one dog, saves the new count and spawns the dog toward the most dangerous zombie.
	/// </summary>
	private void post_activate_dog_helper()
	{
		if(dogs>0 && ! bool_dogs)
			{
				DeadHunter.dogs_usados++;
				dogs--;
				bool_dogs = true;
			
			  Metricas.played_dogs_consumidos++;
			  desactivaButtonRadar();
			  actual_timer_dog = Time.time;
			  InvokeRepeating("counterdown_dog_helper", 0.0f, 1.0f);
			  SaveLoadData.saveInt("dogs_received", dogs, false);
			  Metricas.estadisticas_saveIntIncremental("dogs_usados", 1);

				createDog();

				update_extrapowers();

				iTween.ScaleTo(dog_btn_sprite.transform.gameObject,iTween.Hash("x", 1.1f, "y", 1.1f,"time", 0.5f,"easetype","linear","looptype",iTween.LoopType.pingPong));
	    		Debug.Log("activado dog"); 	
	    		dog_btn_sprite_bg.spriteId = 2;	 
				
				
				if(DeadHunter.ALLOW_LOGGER)
				{
					ScreenCapture.logger_add_line("CONSUMES UN DOG");
				}
			}
	}
	
	/// <summary>
	/// Counts the dog button's active time down like the other timers, using the dog's own
	/// duration.
	/// </summary>
	private void counterdown_dog_helper()
	{
		float timeactual = Time.time;
		if(timeactual<actual_timer_dog+DeadHunter.action_dog_time_buttonactive)
		{
			dogs_timer_text.text = (Mathf.FloorToInt(actual_timer_dog+DeadHunter.action_dog_time_buttonactive-timeactual))+"s";
			dogs_timer_text.Commit();
		}
		else
		{
			CancelInvoke("counterdown_dog_helper");
			dog_btn_sprite_bg.spriteId = 9;
			iTween.Stop(dog_btn_sprite.transform.gameObject);		
			activarButtonRadar();
			bool_dogs = false;
			update_extrapowers();
		}
	}
	
	/// <summary>
	/// Spawns a helper dog for the zombie createmutantes picks, skipping when none is returned or
	/// when that person is a human.
	/// </summary>
	private void createDog()
	{
		PersonControl2 pp = mycreatemutantes.zombieMasPeligrosoParaPerro();
		if(!pp)
			return;
		
		if(pp.ishuman == true)
			return;
		
		Debug.Log("creo perro");
		
		
		Transform initialpos = pp.transform;
		Vector3 final_position = pp.transform.position;
		// The dog starts at the person the zombie targets, or 1.2 m in front of the zombie when it
		// has no target.
		if(pp.targetOfthePerson != null)
		{
			initialpos = pp.targetOfthePerson;
			final_position = pp.targetOfthePerson.position;
			Debug.Log("zombie target person:"+initialpos);
		}
		else
		{
        	final_position = pp.transform.position+(pp.transform.forward*1.2f);
		}
			
		
		
		// The dog's route is the zombie's intermediate waypoints in reverse, ending at the zombie
		// itself.
		List<Transform> lista = new List<Transform>();
		if(pp.waypoints_intermedios.Count>0)
		{
			for(int i = pp.waypoints_intermedios.Count-1;i>=0;i--)
			{
				lista.Add(pp.waypoints_intermedios[i]);
			}
			
		}
		lista.Add(pp.gameObject.transform);
		
		
		// The dog's final target is the zombie's initialpos.
		Transform finalDoginitialposition = pp.initialpos;
		
		
		GameObject myidog = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/dog"), final_position, Quaternion.identity);
		mycreatemutantes.create_dog_warning();
		// The dog is registered with createmutantes through both of its lists.
		mycreatemutantes.dogstr.Add(  myidog.transform   );
		
		dogControl mioperro = myidog.GetComponent<dogControl>();
		
		mioperro.initialpos = initialpos;
		
		mycreatemutantes.dogs_controls.Add(mioperro);
		
		mioperro.waypoints_intermedios = lista;
		mioperro.targetOfthePerson = finalDoginitialposition;
		mioperro.isActive = true;
		
	}

	
	
	
	
	/// <summary>
	/// Shows a message for 3 seconds.
	/// </summary>
	private void mensaje(string texto)
	{
		
		ui_sms.GetComponent<Renderer>().enabled=true;
		ui_sms.text = texto;
		ui_sms.Commit();
		Invoke("hide_mensaje", 3);
	}
	
	private void hide_mensaje()
	{
		ui_sms.GetComponent<Renderer>().enabled=false;
		ui_sms.text = string.Empty;
		ui_sms.Commit();
	}
	
	/// <summary>
	/// Opens the pause panel when the app goes to the background during play, outside bonus mode.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) 
	{
		if(pauseStatus && DeadHunter.status_game==DeadHunter.STATUS_GAME_PLAYING && DeadHunter.MODE_BONUS == false)
		{
			pause();
		}
	}
	
	
	/// <summary>
	/// Creates the pause panel unless a replay, login prompt or purchase is open, or play has
	/// stopped; the panel gets the UI camera and the zoom slider position is saved.
	/// </summary>
	private void pause()
	{
		if(camara_action_obj.activeSelf)
			return;
		if(login_to_fb_opened == true)
			return;

		if(purchasing_opened == true)
			return;
			
		if(DeadHunter.status_game!=DeadHunter.STATUS_GAME_PLAYING)
			return;			
		
		GameObject temppanel = Instantiate(panel_pause_template) as GameObject;
		temppanel.name = "pause";
		ControlPause mypanel = temppanel.GetComponent<ControlPause>();
		if(mypanel)
			mypanel.uicamera =  camaraUI;
		
		SaveLoadData.saveFloat("last_scrollzoom", scrollzoombar.Value);
	}
}
