/*
 * Runs the main menu scene: it restores saved stats, language and settings, keeps the avatar's
 * root across scene loads, runs gift, reward, offer, tutorial and event setup, and shows the
 * player's two equipped weapons. create_weapons fetches the primary and secondary menu prefabs
 * from the AllocateObjects pool when a live instance is recorded there; otherwise it loads them
 * from Resources and registers them in the pool. It then parents both under arma_pos_ref.
 * show_firstweapon and show_secondweapon leave exactly one weapon active, swap the two buttons,
 * set WeaponsManager.id_arma_selected, play the avatar animation and refresh the stat texts.
 * Swipes page the news panel or, with no avatar, switch weapons; scene loaders save the weapon ids
 * or set static fields before loading, and OnDestroy hands the weapons back to the pool's
 * transform.
 */
using UnityEngine;
using SendMessageOptions = UnityEngine.SendMessageOptions;
using SceneManager = UnityEngine.SceneManagement.SceneManager;

/// <summary>
/// Scene references are assigned in the inspector, while the popup, gift, reward and offer helpers
/// are created fresh with each menu instance, so their flags such as RewardShown describe only the
/// current visit.
/// </summary>
public class MenuControl : MonoBehaviour {

	/// <summary>
	/// The free coins.
	/// </summary>
    public GameObject freeCoins;

	/// <summary>
	/// The free equip.
	/// </summary>
    public GameObject freeEquip;

	/// <summary>
	/// The main menu avatar.
	/// </summary>
	public MainMenuAvatar avatar;

	/// <summary>
	/// The Avatar Animator.
	/// </summary>
	private Animator avatarAnimator;

    /// <summary>
    /// The fixed weapons scale.
    /// </summary>
    public const float FIXED_WEAPONS_SCALE = 50f;

    /// <summary>
    /// The primary weapon Game Object.
    /// </summary>
    public GameObject arma_primaria;

    /// <summary>
    /// The secondary weapon Game Object.
    /// </summary>
    public GameObject arma_secundaria;

    /// <summary>
    /// The weapon position reference.
    /// </summary>
    public Transform arma_pos_ref;

    /// <summary>
    /// The weapon position reference (Left).
    /// </summary>
    public Transform arma_pos_ref_Left;

	/// <summary>
	/// The weapon position reference (Right).
	/// </summary>
	public Transform arma_pos_ref_Right;

    /// <summary>
    ///  The default ease.
    /// </summary>
    public iTween.EaseType default_ease;

    /// <summary>
    /// The text mesh weapon name.
    /// </summary>
    public tk2dTextMesh ui_weapon_name;

    /// <summary>
    /// The text mesh weapon power.
    /// </summary>
    public tk2dTextMesh ui_power_value;

    /// <summary>
    /// The text mesh weapon max zoom.
    /// </summary>
    public tk2dTextMesh ui_maxzoom_value;

    /// <summary>
    /// The text mesh weapon stability.
    /// </summary>
    public tk2dTextMesh ui_stability_value;

    /// <summary>
    /// The text mesh weapon capacity.
    /// </summary>
    public tk2dTextMesh ui_capacity_value;

    /// <summary>
    /// The text mesh weapon infrared mode value.
    /// </summary>
    public tk2dTextMesh ui_infrared_value;

	/// <summary>
	/// The first weapon button.
	/// </summary>
    public GameObject btn_firstweapon;

    /// <summary>
    /// The second weapon button.
    /// </summary>
    public GameObject btn_secondweapon;

    /// <summary>
    /// The money controller.
    /// </summary>
    public moneycontrol moneycontroller;

    /// <summary>
    /// The menu music game object.
    /// </summary>
    public GameObject musicmenu_prefab;

    /// <summary>
    /// The ui options.
    /// </summary>
    public GameObject ui_options;

    /// <summary>
    /// The text change.
    /// </summary>
    public changeTextconditional texto_change;

    /// <summary>
    /// The calabaza.
    /// </summary>
    public Transform calabaza;

    /// <summary>
    /// The news UI.
    /// </summary>
    [SerializeField]
    private NewsUI UINews;

	/// <summary>
	/// The asset pool container.
	/// </summary>
	AllocateObjects myalloc;

	/// <summary>
	/// The popUps.
	/// </summary>
	private PopUpManager popUps = new PopUpManager();

	/// <summary>
	/// The gifts.
	/// </summary>
	private Gifts gifts = new Gifts();

	/// <summary>
	/// The rewards.
	/// </summary>
	private Rewards rewards = new Rewards();

	/// <summary>
	/// The offers.
	/// </summary>
	private OffersController offers = new OffersController();

	/// <summary>
	/// Gets the primary weapon.
	/// </summary>
	/// <value>The primary weapon.</value>
	public GameObject PrimaryWeapon {
		// Returns whatever create_weapons last assigned, either a pooled instance or a new one; it
		// is the inspector value or null before create_weapons has run.
		get {
			return arma_primaria;
		}
	}

	/// <summary>
	/// Gets the secondary weapon.
	/// </summary>
	/// <value>The secondary weapon.</value>
	public GameObject SecondaryWeapon {
		get {
			return arma_secundaria;
		}
	}

	/// <summary>
	/// Called when the script instance is being loaded.
	/// </summary>
	private void Awake() {
		// The static flag makes the stats file load only once per run, even though Awake runs on
		// every return to the menu.
		if (!Metricas.estadisticas_fileloaded) {
			Metricas.estadisticas_load_from_file ();
		}

		LoadLanguage.check_language ();

		// DontDestroyOnLoad only works on root objects, so the parent is used when there is one;
		// OnDestroy destroys that same root.
		if (avatar) {
			avatarAnimator = avatar.Anim;
			DontDestroyOnLoad (avatar.transform.parent != null ? avatar.transform.parent.gameObject : avatar.gameObject );
		}


		// The pool may be absent, so every pool access below first checks myalloc.
		myalloc = GameObject.FindObjectOfType<AllocateObjects> ();

		// Disabling and then re-enabling the EventSystem component makes Unity run its OnDisable
		// and OnEnable in turn.
		AdsManager.instance.gameObject.GetComponent<UnityEngine.EventSystems.EventSystem> ().enabled = false;
		AdsManager.instance.gameObject.GetComponent<UnityEngine.EventSystems.EventSystem> ().enabled = true;
	}

	/// <summary>
	/// Creates the weapons.
	/// </summary>
	public void create_weapons() {
        // Saved ids are reloaded when the weapon tables are not loaded or the selection holds the
        // -1 sentinel; the defaults are 0 for primary and 1 for secondary.
        if (!WeaponsManager.weapons_loaded || WeaponsManager.id_arma_selected == -1) {
            WeaponsManager.Load_armas();
            WeaponsManager.id_arma_selected = SaveLoadData.loadInt("id_arma_selected", 0);
            WeaponsManager.id_arma_primaria = SaveLoadData.loadInt("id_arma_primaria", 0);
            WeaponsManager.id_arma_secundaria = SaveLoadData.loadInt("id_arma_secundaria", 1);

        }

        // Instances from an earlier call are hidden before the fields are reassigned, and they
        // stay registered in the pool.
        if (arma_primaria) {
            arma_primaria.SetActive(false);
        }
        if (arma_secundaria) {
            arma_secundaria.SetActive(false);
        }

        // The pool key and Resources path are built from the prefab name, e.g. a prefab name "X"
        // gives "Prefabs/X_menu".
        string ruta1 = "Prefabs/" + WeaponsManager.arma_prefab_name[ WeaponsManager.id_arma_primaria ] + "_menu";
		bool existe = false;

        // allocate_weapons_name and allocate_weapons are parallel lists, so the index found for
        // the name picks the matching object.
        if (myalloc && myalloc.allocate_weapons_name.Contains(ruta1)) {
			//Existe, recuperamos una instancia del objeto del pool
			int indice = myalloc.allocate_weapons_name.IndexOf(ruta1);

            arma_primaria = myalloc.allocate_weapons[ indice ];
			// A destroyed pooled object compares false under Unity's null check; its entry is then
			// removed from both lists to keep them aligned, and existe stays false so the prefab
			// is instantiated below.
			if (arma_primaria) {
                //add parent and prepare
                arma_primaria.transform.parent = arma_pos_ref;
                arma_primaria.transform.localPosition = Vector3.zero;
                arma_primaria.transform.localRotation = Quaternion.identity;
                arma_primaria.transform.localScale = Vector3.one;

                WeaponPrefabData wpdata = arma_primaria.GetComponent<WeaponPrefabData>();
				// SynchWithAvatar runs only when the prefab carries WeaponPrefabData.
				if (wpdata) {
					wpdata.SynchWithAvatar ();
				}

				arma_primaria.SetActive (true);
				existe = true;
			} else {
                myalloc.allocate_weapons_name.RemoveAt(indice);
                myalloc.allocate_weapons.RemoveAt(indice);
			}
		} 

		// If no live instance was found, the previous object is first moved under the pool's
		// transform, because it is still registered there and should not stay under arma_pos_ref.
		if (!existe) { //no existe, lo creamos al vuelo
            if (arma_primaria && myalloc) {
                arma_primaria.transform.SetParent(myalloc.transform);
            }

            arma_primaria = Instantiate( Resources.Load( ruta1 ) ) as GameObject;
            // The instance is named with its path so that its name matches the pool key it is
            // registered under.
            arma_primaria.name = ruta1;
            WeaponPrefabData wpdata = arma_primaria.GetComponent<WeaponPrefabData>();
            if (myalloc) {
                // Registering the new instance lets a later call reuse it instead of instantiating
                // again, and Pooled marks it on its WeaponPrefabData.
                myalloc.addobject(arma_primaria, ruta1);
                if (wpdata) {
                    wpdata.Pooled = true;
                }
            }

            arma_primaria.transform.parent = arma_pos_ref;
			arma_primaria.transform.localPosition = Vector3.zero;
			arma_primaria.transform.localRotation = Quaternion.identity;
			arma_primaria.transform.localScale = Vector3.one;

			if (wpdata) {
				wpdata.SynchWithAvatar ();
			}
		}

        // The secondary weapon goes through the same lookup, clean-up and instantiate path as the
        // primary, with its own key.
        string ruta2 = "Prefabs/" + WeaponsManager.arma_prefab_name[WeaponsManager.id_arma_secundaria] + "_menu";
        existe = false;

        if (myalloc && myalloc.allocate_weapons_name.Contains(ruta2)) {
            //Existe, recuperamos una instancia del objeto del pool
            int indice = myalloc.allocate_weapons_name.IndexOf(ruta2);

            arma_secundaria = myalloc.allocate_weapons[ indice ];
			if (arma_secundaria) {
                arma_secundaria.transform.parent = arma_pos_ref;
                arma_secundaria.transform.localPosition = Vector3.zero;
                arma_secundaria.transform.localRotation = Quaternion.identity;
                arma_secundaria.transform.localScale = Vector3.one;
                WeaponPrefabData wpdata = arma_secundaria.GetComponent<WeaponPrefabData>();
				if (wpdata) {
					wpdata.SynchWithAvatar ();
				}

				arma_secundaria.SetActive (true);
				existe = true;
			} else {
                myalloc.allocate_weapons_name.RemoveAt(indice);
                myalloc.allocate_weapons.RemoveAt(indice);
			}
		}

		if (!existe) { //no existe, lo creamos al vuelo

            if (arma_secundaria && myalloc) {
                arma_secundaria.transform.SetParent(myalloc.transform);
            }

            arma_secundaria = Instantiate( Resources.Load( ruta2 ) ) as GameObject;
            arma_secundaria.name = ruta2;
            WeaponPrefabData wpdata = arma_secundaria.GetComponent<WeaponPrefabData>();
            if (myalloc) {
                myalloc.addobject(arma_secundaria, ruta2);
                if (wpdata) {
                    wpdata.Pooled = true;
                }
            }

            arma_secundaria.transform.parent = arma_pos_ref;
			arma_secundaria.transform.localPosition = Vector3.zero;
			arma_secundaria.transform.localRotation = Quaternion.identity;
			arma_secundaria.transform.localScale = Vector3.one;

			if (wpdata) {
				wpdata.SynchWithAvatar ();
			}
		}

        //setting current weapon
        WeaponsManager.id_arma_selected = WeaponsManager.id_arma_primaria;

        //load the texts paramenters of the current weapon
        if (WeaponsManager.id_arma_secundaria == WeaponsManager.id_arma_selected) {
            // Because id_arma_selected was just set to the primary id, this branch runs only when
            // the secondary and primary ids are equal; otherwise the primary is shown.
            show_secondweapon();
        } else {
            show_firstweapon();
        }
		updateWeaponTexts ();

	    // The calabaza transform is attached to the primary weapon with a fixed local offset,
	    // rotation and a scale of 3, so it moves and hides with that weapon.
	    if (calabaza) {
		    calabaza.parent = arma_primaria.transform;
		    calabaza.localPosition = new Vector3 (0.643f, 0.113f, 0.022f);
		    calabaza.localScale = new Vector3 (3f, 3f, 3f);
		    calabaza.localEulerAngles = new Vector3 (270f, 108f, 0f);
	    }

		DeadHunter.press_android_button = false;
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		// These static flags are reset on every menu visit, so windows or trailer mode left over
		// from other scenes do not carry into the menu.
		DeadHunter.ultima_pantalla_visitada ="Main Screen";
        DeadHunter.MODE_TRAILER = false;
        DeadHunter.is_ui_window_opened = false;

        // The music object persists across scenes, so it is looked up by name; the name assigned
        // below must match the Find string or a second copy is spawned each visit.
        if (!GameObject.Find("MusicMenu")) {
            GameObject musicObject = Instantiate(musicmenu_prefab);
            musicObject.name = "MusicMenu";
            DontDestroyOnLoad(musicObject);
        }

		// Settings are read before open_options so that the options window shows the stored
		// values.
		loadConfigParameters ();

        // open_options also clears open_ui_options, so a request from another scene opens the
        // window only once.
        if (DeadHunter.open_ui_options) {
            open_options();
        }

        if (PlayerPrefs.HasKey("ExplorerAvailable1")) {
            // Invoke calls the method by its name string after 0.1 seconds, so renaming
            // crear_explorer would silently break this.
            Invoke("crear_explorer", 0.1f);
        }

		// Gifts are unlocked before create_weapons builds the menu weapons, and the daily reward
		// logic below receives gifts.GiftOpened.
		gifts.UnlockUPM5ForFree();
		gifts.UnlockM16WelcomeGift();
	    gifts.UnlockFireStorm();
		create_weapons ();

		setupExtremeMode ();
		setupTutorialMode ();
		setupZombieEvent ();

		ConvertTime.CalculateisNextDay ();

		rewards.DoExplorerRewardLogic ();
		rewards.DoDailyRewardLogic (gifts.GiftOpened);
		rewards.DoAppoxeeRewardLogic ();

		offers.DoOffersLogic ();

		// canShowReview is false only when both a reward and an offer were shown in this visit.
		bool canShowReview = !rewards.RewardShown || !offers.OfferShown;

        if (PlayerPrefs.HasKey("nRev") && canShowReview && !PlayerPrefs.HasKey("ispressReview") && PlayerPrefs.HasKey("nRev")) {
			// The result of the review check is only used here for logging.
			bool checkReview = ConvertTime.ShowReviewPopup (36, 24);

			if (checkReview && DeadHunter.ALLOW_LOGGER) {
				ScreenCapture.logger_add_line ("SE ABRE PREGUNTA REVISAR JUEGO");
			}
        }

        // In extreme v2 mode, when there is no nIAP key, weapon_26_unlocked is set to 1 the first
        // time.
        if (DeadHunter.MODE_EXTREMEv2 && !PlayerPrefs.HasKey("nIAP") && SaveLoadData.loadInt("weapon_26_unlocked", 0) == 0) {
            SaveLoadData.saveInt("weapon_26_unlocked", 1);
        }

        // Flushes the PlayerPrefs changes made by the setup steps above to disk.
        PlayerPrefs.Save();

        //loggers----------
        if (DeadHunter.ALLOW_LOGGER) {

			if (PlayerPrefs.HasKey( "nIAP" )) {
				ScreenCapture.logger_add_line("MENU PRINCIPAL1 ORO:" + SaveLoadData.loadInt("gold", 0) + " MONEY:" + SaveLoadData.loadInt("money", 0));
			} else {
				ScreenCapture.logger_add_line("MENU PRINCIPAL0 ORO:" + SaveLoadData.loadInt("gold", 0) + " MONEY:" + SaveLoadData.loadInt("money", 0));			
			}

            // Uploading needs activoToSend to equal 1 and the countdown to be at or below zero;
            // the countdown defaults to 30 when it is absent, so a fresh install does not upload.
            int activoToSend = PlayerPrefs.GetInt("activoToSend", 0);
			int counterdownsend = PlayerPrefs.GetInt("counterdownToSend", 30);

			if (activoToSend == 1 && counterdownsend <= 0) {
                Debug.LogWarning("LOGGER UPLOAD 1");
                StartCoroutine(ScreenCapture.UploadLogger());
            }
        }

        // The free-coins and free-equip objects are scene objects, so they are handed to the ads
        // manager again on each menu visit at index 0 of its arrays.
        AdsManager.instance.addMoneyGG1[0] = freeCoins;
        AdsManager.instance.addEquipGG2[0] = freeEquip;


    }

	/// <summary>
	/// Loads the config parameters.
	/// </summary>
	void loadConfigParameters() {
		// The current axis value is used as the default, so it is kept when no preference is
		// stored.
		DeadHunter.ejes = PlayerPrefs.GetInt ("axis", DeadHunter.ejes);
		DeadHunter.music_volumen = PlayerPrefs.GetFloat ("music", 0.15f);
		DeadHunter.effects_volumen = PlayerPrefs.GetFloat ("soundfx", 1f);

		// Notifications stay on unless a stored value of zero or less is present.
		DeadHunter.ALLOW_NOTIFICATIONS = (PlayerPrefs.GetInt("allow_notifications", 1) > 0);
	}

	/// <summary>
	/// Setups the zombie event.
	/// </summary>
	void setupZombieEvent ()
	{
		PlayerPrefs.SetInt ("eventoBeZombie", 1);
		int eventoBeZombie = PlayerPrefs.GetInt ("eventoBeZombie", 0);
		if (eventoBeZombie == 1) {
			int day = SaveLoadData.loadInt ("last_diary_day_unblocked_1", 0);
			// The event timestamp needs diary day 5 or later, and it is written only once, when
			// the key is still missing.
			if (day >= 5) {
				if (!PlayerPrefs.HasKey ("lasteventoBeZombie")) {
					// The stored time is the current time minus four minutes, converted by
					// ConvertTime.convert_seconds.
					int current = (int)ConvertTime.convert_seconds (System.DateTime.Now.AddMinutes (-4));

					PlayerPrefs.SetInt ("lasteventoBeZombie", current);
				}
			}
		}
	}

	/// <summary>
	/// Setups the tutorial mode.
	/// </summary>
	void setupTutorialMode ()
	{
		// The key joins map, mission type and mission number as text, e.g. map 1, type 1, number 2
		// give "112".
		string lastplayed = SaveLoadData.loadInt ("last_map_unblocked", 1) + "" + 
			SaveLoadData.loadInt ("last_type_mission_unblocked", 1) + "" + 
			SaveLoadData.loadInt ("last_mission_number_unblocked", 1);

		string lastplayed2 = LoadMission.last_map_played + "" + 
			LoadMission.last_type_mission_played + "" + 
			LoadMission.last_number_mission_played;

		Debug.Log ("last played:" + lastplayed);

		int cual = 0;
		// Tutorial stage: "112" gives 1; "113" to "116", "141" and "142" give 2; "118" gives 3
		// with no upgrades bought and 4 otherwise; any other key gives 0.
		switch (lastplayed) {
		case "112":
			cual = 1;
			break;
		case "113":
		case "114":
		case "115":
		case "116":
		case "141":	
		case "142":
			cual = 2;
			break;
		case "118":
			if (WeaponsManager.selected_status_upgrade_capacity == 0 &&
				WeaponsManager.selected_status_upgrade_power == 0 &&
				WeaponsManager.selected_status_upgrade_stability == 0) {
				cual = 3;
			} else {
				cual = 4;
			}
			break;
		}

		int day = SaveLoadData.loadInt ("last_diary_day_unblocked_1", 0);
		int region2unlocked = SaveLoadData.loadInt ("region_unlocked_2", 0);
		// The tutorial is turned off once diary day is above 9 or region 2 is unlocked, whatever
		// stage was chosen.
		if (day > 9 || region2unlocked == 1) {
			cual = 0;
		}

		Debug.Log ("APPOXEE SetCustomField Call lastmissionplayed POSTCODIGO");


		// A stage of 0 means no tutorial; otherwise the prefab is spawned and told which stage to
		// run.
		if (cual != 0) {
			GameObject mode_tutorial = Instantiate (Resources.Load ("Prefabs/MODE_TUTORIAL")) as GameObject;
			mode_tutorial.name = "MODE_TUTORIAL";

			ModeTutorial tutorial = mode_tutorial.GetComponent<ModeTutorial> ();
			if (tutorial) {
				tutorial.ActivarTutorialMenu (cual);
			}
		}
	}

	/// <summary>
	/// Setups the extreme mode.
	/// </summary>
	void setupExtremeMode ()
	{
		// The flag is cleared as soon as it is seen, so the unlock explanation box appears once.
		if (DeadHunter.show_MODE_EXTREME) { //mostrar explicación desbloqueo MODE_EXTREME
			DeadHunter.show_MODE_EXTREME = false;

			GameObject ui_box_unlockEXTREME = Instantiate (Resources.Load ("Prefabs/ui_box_unlockEXTREME")) as GameObject;
		}

		// The saved code maps as follows: 0 turns both modes off, 1 turns on MODE_EXTREME only,
		// and 2 or more turns on both MODE_EXTREME and MODE_EXTREMEv2.
		int code_mode_extreme = SaveLoadData.loadInt ("mode_extreme", 0);
		DeadHunter.MODE_EXTREME = code_mode_extreme > 0;
		DeadHunter.MODE_EXTREMEv2 = code_mode_extreme > 1;

		if (DeadHunter.MODE_EXTREME) {
			// In extreme mode the modeextreme prefab is spawned on each menu visit and the map 4
			// updates are activated.
			GameObject mode_extreme = Instantiate (Resources.Load ("Prefabs/modeextreme")) as GameObject;

			LoadMission.activar_mapa4_updates ();
		}
	}
    
    /// <summary>
    /// Create the Explorer GameObject.
    /// </summary>
    void crear_explorer() {
        // The instance is named ui_explorer so that it can be found by that name.
        GameObject explorer = Instantiate(Resources.Load("Prefabs/ui_explorer")) as GameObject;
        explorer.name = "ui_explorer";
    }

    void restore_press_android_button() {
        DeadHunter.press_android_button = false;
    }

	/// <summary>
	/// Raises the swipe event.
	/// </summary>
	/// <param name="gesture">Gesture.</param>
	private void OnSwipe(SwipeGesture gesture)
	{
		// Swipes are ignored while a UI window such as options is open.
		if (DeadHunter.is_ui_window_opened) {
            return;
        }

        // The swipe's start point is turned into world space and tested against the news content
        // first; right shows the previous item and left the next.
        if (UINews.IsInsideContent(Camera.main.ScreenToWorldPoint(gesture.StartPosition))) {
            if (gesture.Direction == (FingerGestures.SwipeDirection.Right)) {
                UINews.MovePrevious();
            }
            else if (gesture.Direction == (FingerGestures.SwipeDirection.Left)) {
                UINews.MoveNext();
            }
        }
        else if (!avatar) {
            // Weapon swiping works only when no avatar is assigned: right shows the primary weapon
            // and left the secondary.
            if (gesture.Direction == (FingerGestures.SwipeDirection.Right)) {
                show_firstweapon();
            }
            else if (gesture.Direction == (FingerGestures.SwipeDirection.Left)) {
                show_secondweapon();
            }
        }
            
	}

    // Update is called once per frame
    void Update () {
       
	}

    /// <summary>
    /// Show the secondary weapon.
    /// </summary>
    public void show_secondweapon() {
        // The first-weapon button is shown so that the player can switch back, and the secondary
        // becomes the selection read by updateWeaponTexts.
        btn_firstweapon.SetActive(true);
        btn_secondweapon.SetActive(false);
        WeaponsManager.id_arma_selected = WeaponsManager.id_arma_secundaria;

		WeaponPrefabData wpd = arma_secundaria.GetComponent<WeaponPrefabData> ();

		if (wpd && avatarAnimator) {

			// The animation plays only when both the weapon data and the avatar animator exist,
			// and falls back to "idle_rifle_1" when AnimName is empty.
			if (!string.IsNullOrEmpty (wpd.AnimName)) {
				avatarAnimator.Play (wpd.AnimName);		
			} else {
				avatarAnimator.Play ("idle_rifle_1");
			}
		}


		// Both weapon fields must be set, so create_weapons has to run before either show method.
		arma_primaria.SetActive( false );
		arma_secundaria.SetActive( true );

		updateWeaponTexts();
	}

    /// <summary>
    /// Show de primary weapon.
    /// </summary>
    public void show_firstweapon() {
        // This mirrors show_secondweapon: the first-weapon button is hidden and the primary
        // becomes the selection.
        btn_firstweapon.SetActive(false);
        btn_secondweapon.SetActive(true);                
        WeaponsManager.id_arma_selected = WeaponsManager.id_arma_primaria;

		WeaponPrefabData wpd = arma_primaria.GetComponent<WeaponPrefabData> ();

		if (wpd && avatarAnimator) {


			if (!string.IsNullOrEmpty (wpd.AnimName)) {
				avatarAnimator.Play (wpd.AnimName);		
			} else {
				avatarAnimator.Play ("idle_rifle_1");
			}
		}

        arma_secundaria.SetActive(false);
        arma_primaria.SetActive(true);
		updateWeaponTexts();
    }

	/// <summary>
	/// Updates the weapon texts.
	/// </summary>
	public void updateWeaponTexts() {
        // The selected weapon's stats are recomputed first, since every field below reads the
        // selected_* values.
        WeaponsManager.update_parameters_selected();
        texto_change.UpdateText();
        ui_weapon_name.text = WeaponsManager.arma_name[ WeaponsManager.id_arma_selected ] + "";
        ui_weapon_name.Commit();

        ui_power_value.text = WeaponsManager.selected_actual_power + "";
        ui_power_value.Commit();

        // The displayed zoom is half of the distance from the maximum, e.g. a max of 10 and an
        // actual zoom of 4 give (10 - 4) * 0.5 = 3, shown as "3.0" with the suffix.
        float valor =  ( DeadHunter.zoom_max_value - WeaponsManager.selected_actual_zoom) * 0.5f;
        ui_maxzoom_value.text = valor.ToString("n1") + "倍";
        ui_maxzoom_value.Commit();

        // Stability is shown inverted, e.g. 30 out of a max of 120 gives ceil(25) = 25, so "75%";
        // a lower raw value shows a higher percent.
        int percent = 100 - Mathf.CeilToInt(100f * (WeaponsManager.selected_actual_stability / DeadHunter.stability_max_value ));
        ui_stability_value.text = percent + "%";
        ui_stability_value.Commit();

        ui_capacity_value.text = WeaponsManager.selected_actual_capacity + "";
        ui_capacity_value.Commit();

        // The infrared time is read per weapon id from the table rather than from the upgraded
        // selected_* values.
        ui_infrared_value.text = WeaponsManager.time_infrared_max[ WeaponsManager.id_arma_selected ] + "s";
        ui_infrared_value.Commit();
    }

    /// <summary>
    /// Load next scene.
    /// </summary>
    void load_next_scene() {        
        DeadHunter.press_android_button = false;
        // The selection is reset to the primary before saving, so the primary is always the saved
        // selection.
        WeaponsManager.id_arma_selected = WeaponsManager.id_arma_primaria;

        SaveLoadData.saveInt("id_arma_selected", WeaponsManager.id_arma_selected);
        SaveLoadData.saveInt("id_arma_primaria", WeaponsManager.id_arma_primaria);
        SaveLoadData.saveInt("id_arma_secundaria", WeaponsManager.id_arma_secundaria);

        // The scene name must match an entry in the build settings.
        SceneManager.LoadScene("missions");
    }

    /// <summary>
    /// Load mejora weapon scene.
    /// </summary>
    void load_mejora_scene() {
        DeadHunter.press_android_button = false;
        SceneManager.LoadScene("improveweapon");
    }

    /// <summary>
    /// Load shop scene.
    /// </summary>
    void load_shop_scene() {
        DeadHunter.press_android_button = false;
        SceneManager.LoadScene("tienda");
    }

    /// <summary>
    /// Open UI options.
    /// </summary>
    public void open_options() {
        // This toggles the window; is_ui_window_opened blocks swipes while it is open, and
        // DontRequireReceiver means no error is raised when nothing handles update_ui.
        if (ui_options.activeSelf) {
            DeadHunter.is_ui_window_opened = false;
            ui_options.SetActive(false);
        }
        else {
            DeadHunter.is_ui_window_opened = true;
            DeadHunter.open_ui_options = false;

            ui_options.SetActive(true);
            ui_options.SendMessage("update_ui", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Go the shop the spankies.
    /// </summary>
    void go_shop_spankys() {
        // The id is stored in a static field, so it survives the scene load and is left for the
        // shop scene.
        DeadHunter.shop_show_id_weapon = 12;
        SceneManager.LoadScene("tienda");
    }

    /// <summary>
    /// Go the shop bullets.
    /// </summary>
    void go_shop_bullets() {
        DeadHunter.shop_show_id_weapon = 13;
        SceneManager.LoadScene("tienda");
    }

	/// <summary>
	/// Go to shop to shop radarcells
	/// </summary>
	void go_shop_radarcells() {
		DeadHunter.shop_show_id_weapon = 16;
		SceneManager.LoadScene ("tienda");
	}

    /// <summary>
    /// Go to shop to shop missiles
    /// </summary>
    void go_shop_missiles() {
        DeadHunter.shop_show_id_weapon = 14;
        SceneManager.LoadScene("tienda");
    }

    /// <summary>
    /// Opens the UI IA purchases to show de store
    /// </summary>
    void go_packs() {
        // An existing purchases UI found by name is reused; otherwise the prefab is spawned and
        // given that name so the next call finds it.
        GameObject uiIAPurchases = GameObject.Find("uiIAPurchases");
        if (!uiIAPurchases) {
            uiIAPurchases = Instantiate(Resources.Load("Prefabs/uiIAPurchases")) as GameObject;
            uiIAPurchases.name = "uiIAPurchases";
        }

        DHStorekit dhst = uiIAPurchases.GetComponent<DHStorekit>();
        if (dhst) {
            dhst.pre_load_store( 3, null );
        }
    }

    /// <summary>
    /// Press the dog icon.
    /// </summary>
    void press_dog_icon() {

    }
        
    /// <summary>
    /// Emailus this instance.
    /// </summary>
    void emailus() {
        bool existe = true;

        if (existe) {
            // The body is HTML paragraphs with the device model, game version and language.
            string body = "<p>Device:" + SystemInfo.deviceModel + "</p>";
            body += "<p>Version:" + DeadHunter.version + "</p>";
            body += "<p>Language: " + LoadLanguage.language + "</p>";

            EtceteraAndroid.showEmailComposer("helpdesk@games-support.example", "Z Hunter Support", body, true);
        }
        else
        {
            Debug.Log("no tienes email configurado");

            EtceteraAndroid.showAlert(
                LoadLanguage.gettext("no tienes email configurado"),
                LoadLanguage.gettext("Send us a email to support@games-support.example with this subject") + ":   Z Hunter Support", "OK");
        }
    }

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	private void OnDestroy() {
        // The weapons are moved under the pool's transform so that they leave arma_pos_ref's
        // hierarchy and stay with the pool, which create_weapons can reuse later.
        if (myalloc) {
            if (arma_primaria) {
                arma_primaria.transform.SetParent(myalloc.transform);
            }
            if (arma_secundaria) {
                arma_secundaria.transform.SetParent(myalloc.transform);
            }
        }

		if (avatar) {
			// This destroys the same root object that Awake marked with DontDestroyOnLoad.
			Destroy ( avatar.transform.parent != null ? avatar.transform.parent.gameObject : avatar.gameObject   );
		}

	}
}
