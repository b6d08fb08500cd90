using System.Collections.Generic;

/// <summary>
/// Global state of the game, shared by every scene through static fields: build flags, game
/// modes, the tuning values of weapons, camera and rewards, and the counters of the mission being
/// played. resetgamevalues clears the per-mission counters when a mission scene starts.
/// </summary>
public static class DeadHunter
{
	//VERSION Y CLAVES DE LA APP
	public static string version = "1.0";
	public static string iabbillingid = "IAB_BILLING_KEY_PLACEHOLDER";	// clave publica de Google Play Billing
	public static string fyber_appId = "FYBER_APPID_PLACEHOLDER";
	public static string fyber_secret = "FYBER_SECRET_PLACEHOLDER";
	// Base of the level editor server; callers append "uploader_simple.php" or "levels/<name>.txt".
	public static string ZHunterEditorURL = "http://editor.example/";

	//FLAGS DE LA BUILD
	public static bool ALLOW_LOGGER = false;			// ScreenCapture logger; IntroControl forces it off anyway
	public static bool ALLOW_M16GIFT = true;			// M16 welcome gift, switched off after 31/08/2017
	public static bool ALLOW_NOTIFICATIONS = true;		// local notifications (option "allow_notifications")
	public static bool allow_temp_notifications = true;	// reminders are scheduled when the app goes to background
	public static bool REGISTRY_METRICAS_LOCALLY = false;	// metricas.txt rows, only for balancing builds
	public static bool SAVEDATA_ENCRYPTED = true;		// old save files are encrypted
	public static bool doBackup = true;					// backup file of the player's progress
	public static bool sendGA = true;					// analytics events
	public static bool FirstLoadFromAssetBundle = true;	// downloaded missions take priority over Resources
	public static bool show_everyplay = false;
	public static int maxFramesPerSecond = 30;

	//MODOS DE JUEGO
	public const bool MODE_DEVELOPER = false;			// a build setting: only a build changes it, no server setting
	public static bool MODE_TRAILER = false;
	public static bool MODE_SCENEPREVIEW = false;
	public static int SCENEPREVIEW = 1;					// region shown by MODE_SCENEPREVIEW
	public static bool MODE_CUTSCENE = false;
	public static bool MODE_BONUS = false;
	public static bool MODE_EXTREME = false;
	public static bool MODE_EXTREMEv2 = false;
	public static bool show_MODE_EXTREME = false;		// the unlock explanation is pending
	public static bool MODE_LEVEL_EDITOR = false;
	public static bool MODE_LEVEL_LOCAL_EDITOR = false;
	public static bool MODE_LEVEL_TEST = false;
	public static bool MODE_TEST_LOCALMISSION = false;
	public static bool MODE_LEVEL_LOADFROMRESOURCES = false;	// false: missions are copied to documents at the first run and read from there
	public static bool MODE_MULTIPLAYER = false;
	public static bool MODE_MULTIPLAYER_ISZOMBIE = false;
	public static int region_multiplayer = 1;

	//ESTADO DEL JUEGO
	// status_game is an int: the scripts compare it with these codes and with plain numbers
	// (2 = zombies released, 99 = paused behind a window).
	public const int STATUS_GAME_MENU = 0;
	public const int STATUS_GAME_WAITING = 1;
	public const int STATUS_GAME_PLAYING = 2;
	public const int STATUS_GAME_FINAL = 3;
	public const int STATUS_GAME_ALLOW_TOUCH_BOXHELP = 4;
	public static int status_game = STATUS_GAME_MENU;

	public static class GameStatus
	{
		public const int Game = STATUS_GAME_PLAYING;
	}

	public static class game_STATUS
	{
		public const int WAITING = STATUS_GAME_WAITING;	//escena creada, esperando la intro
		public const int GAMEACTIVE = STATUS_GAME_PLAYING;	//zombies activados
	}

	public static bool is_ui_window_opened = false;
	public static bool press_android_button = false;
	public static bool nopausestatus = false;			// a store purchase is in progress
	public static bool open_ui_options = false;
	public static string ultima_pantalla_visitada = string.Empty;
	public static int tutorial_status = 99;			// 99 = tutorial done
	public static bool firstrun = false;
	public static bool hasupdateeweapon = false;

	//CALIDAD GRAFICA
	public enum calidad { lowest, Low, Hight, alta }
	public static calidad resolucion = calidad.Hight;
	public static bool show_shadows = false;
	public static bool show_GLOW_EFFECTS = false;
	public static bool show_HIGH_EFFECTS = false;
	public static bool show_SpecialEffectsFX = false;
	public static bool show_bloodfx = true;

	//SONIDO
	public static float music_volumen = 0.15f;
	public static float effects_volumen = 1f;

	//CONTROLES Y CAMARA
	public static int ejes = 1;							// 1 normal, -1 inverted axes
	public static float move_sensibilidad_default = 1.25f;
	public static float move_sensibilidad_min = 0.25f;
	public static float move_sensibilidad_scalon = 0.25f;	// ten steps from min
	public static float factor_desptouchsinzoom = 5f;
	public static float factor_desptouchconzoom = 1f;
	public static float default_cam_size = 60f;			// field of view without zoom
	public static float multiplier_cam_size_aditional = 0.7f;
	public static float min_multiplier_cam_size_aditional = 0.5f;
	public static float multiplier_cam_size_aditional_forzoom = 1f;
	public static bool iszoom = false;

	//ARMAS
	public static float zoom_max_value = 40f;			// shown zoom = (zoom_max_value - zoom) * 0.5
	public static float stability_max_value = 10f;
	public static int num_max_status = 4;				// upgrade levels of each weapon stat
	public static float dispersion_arma_min = -0.2f;
	public static float dispersion_arma_max = 0.2f;
	public static float dispersion_disparo_min = -0.02f;
	public static float dispersion_disparo_max = 0.02f;
	public static float multiplier_bullet_hollow = 1f;	// 8.1 while hollow bullets are active
	public static bool CriticalHit = false;
	public static int lastCriticalHit = 10;
	public static int MaxlastCriticalHit = 10;
	public static bool es_arma_cedida = false;			// the mission lends its own weapon
	public static int id_arma_cedida = 0;

	//TIEMPOS
	public static float TimeScaleGame = 1f;
	public static float SpeedSlowMotions = 0.2f;
	public static float tiempo_para_consumibles = 30f;	// spanky bars and hollow bullets
	public static float tiempo_para_radar = 30f;
	public static float action_dog_time = 3f;
	public static float action_dog_time_buttonactive = 30f;
	public static float time_desactive_secundary_cams = 1.5f;
	public static float time_to_destroy_zombies_fired = 10f;

	//MISIONES
	public static int numero_regiones = 5;
	public static int ultimo_id_superzombie = 38;
	public static int zombie_permitted_inRoom = 0;
	public static int nivel_id_completado = 99;		// saved as the last mission of a type whose missions are all won
	public static int not_recomended_requeriments_weapon = 0;
	public static float factor_damage_objetive = 1f;
	public static float multiplicador_potencia_misionessecundarias = 1.5f;
	public static float multiplicador_rank = 1f;
	public static int gold_unlock_map2 = 50;
	public static int gold_unlock_map3 = 100;
	public static int gold_unlock_map4 = 150;
	public static int gold_unlock_map5 = 200;
	public static int partidasjugadas = 0;
	public static int partidas_multiplo_daily_weapons = 5;
	public static int secondsNextDaily = 86400;
	public static int lastTipNumber = 18;				// random tips tip0..tip17; tip18 is the touch tip

	//CONTADORES DE LA MISION ACTUAL
	public static int zombies_objetivo = 0;
	public static int zombies_died = 0;
	public static int headshots = 0;
	public static int disparos = 0;
	public static int humanos_alcanzados = 0;
	public static int safehumans = 0;
	public static bool has_disparado_humano = false;
	public static bool iscompleted = false;
	public static int money_objetivo = 0;
	public static int secretbox_dinero_conseguido = 0;
	public static int spankys_usados = 0;
	public static int hollowbullets_usados = 0;
	public static int radarcells_usados = 0;
	public static int dogs_usados = 0;
	public static string ultimo_humanodisparado = string.Empty;
	public static string ultimo_zombie = string.Empty;

	//RECOMPENSAS
	public static int money_for_each_extra = 5;
	public static int money_for_headshot = 10;
	public static int multiplier_coins = 1;
	public static int multiplier_secretbox = 1;
	public static int max_zombies_killed = 1000000;	// higher leaderboard scores are not trusted

	//CONSUMIBLES
	public static int initial_spankys = 3;
	public static int initial_bullets_hollow = 3;
	public static int initial_radarcells = 3;
	public static int shop_pack_consumibles_count = 15;

	//RECOMPENSA DIARIA
	public static int actualday = 0;
	public static int dayslogged = 0;
	public static bool show_daily_reward = false;
	public static bool new_daily_reward_shown = false;
	public static int hour_daily = 6;					// the day changes at 6:00
	public static int minutes_daily = 0;
	// 1 coins, 2 gold, 3 spanky bars, 4 hollow bullets, 5 radar cells, 6 dogs. Days past the end
	// repeat the last entry.
	public static int[] daily_reward_type = { 1, 3, 1, 4, 2, 5, 1, 6, 1, 3, 2, 4, 1, 5, 2 };
	public static int[] daily_reward_value = { 500, 1, 750, 1, 5, 1, 1000, 1, 1250, 2, 10, 2, 1500, 2, 15 };

	//NOTAS
	public static int show_note_unlocked = 0;
	public static int[] notes_check = new int[16];
	public static int[] notes_values_check = new int[16];

	//TIENDA Y OFERTAS
	public static int shop_show_id_weapon = 0;
	public static bool shop_show_best_weapon = false;
	public static bool openIAPforOffer = false;
	public static string lastIAPPurchased = string.Empty;
	public static int counter_show_offer_powerups = 0;
	public static bool starterlastopportunidad = false;
	public static int starterpackSecondsAvailable = 3600;	// seconds of play time
	public static string missiontoshowstarterpack = "118";	// map, type and number joined (after the tutorial's six)
	public static int contadorsegundosjugados = 0;
	public static int heart_every_minutes = 10;

	//PUBLICIDAD
	public static bool show_admob = false;
	public static bool admob_session_initiated = false;
	public static bool cached_admob = false;
	public static int counter_show_admob = 0;
	public static int frecuencia_show_admob = 3;
	public static int mission_map_to_show_admob = 5;
	public static int counter_playbeZombie = 0;

	//NOTIFICACIONES Y PUSH
	public static List<string> notif_id = new List<string>();
	public static List<int> notif_upgrade_weapon = new List<int>();
	public static List<string> notif_upgrade_mejoraname = new List<string>();
	public static List<string> notif_upgrade_mejoraarmaname = new List<string>();
	public static bool PUSH_active = false;
	public static string PUSH_GIFT = string.Empty;
	public static string push_message_id = string.Empty;
	public static string push_message_description = string.Empty;
	public static bool push_message_opened = false;

	//FACEBOOK Y GOOGLE PLAY
	public static int gold_for_login_facebook = 10;
	public static int dogs_for_login_facebook = 3;
	public static int money_for_each_fb_friend = 100;
	public static int max_friends_rewards = 5;
	public static int max_dogs_received_facebook_each_time = 5;
	public static int GetOneDogEverySeconds = 3600;
	public static int OneDogEverySeconds = 86400;
	public static int RequestOneDogEverySeconds = 86400;
	public static bool googleplay_try_connection = false;

	//EDITOR DE NIVELES
	public static string TestScene = string.Empty;
	public static bool downloadFromURL = false;
	public static string URLLevel = string.Empty;

	/// <summary>
	/// Clears the counters of the mission about to be played.
	/// </summary>
	public static void resetgamevalues()
	{
		status_game = STATUS_GAME_MENU;
		zombies_objetivo = 0;
		zombies_died = 0;
		headshots = 0;
		disparos = 0;
		humanos_alcanzados = 0;
		safehumans = 0;
		has_disparado_humano = false;
		iscompleted = false;
		money_objetivo = 0;
		secretbox_dinero_conseguido = 0;
		spankys_usados = 0;
		hollowbullets_usados = 0;
		radarcells_usados = 0;
		dogs_usados = 0;
		ultimo_humanodisparado = string.Empty;
		ultimo_zombie = string.Empty;
		iszoom = false;
		CriticalHit = false;
		lastCriticalHit = MaxlastCriticalHit;
		multiplier_bullet_hollow = 1f;
		es_arma_cedida = false;
		id_arma_cedida = 0;
	}
}
