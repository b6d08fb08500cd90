/*
 * Shows the end-of-mission results screen, computes the coins earned and offers follow-ups:
 * restart, continue, ads, purchase promos and a video extra reward. Start hides the promo panels
 * and hooks the SponsorPay plugin events. It then starts a chain of delayed Invoke calls: Start01,
 * Start02, paso1, paso2, paso4, paso5 and paso6. Along the way the chain creates the upper menu if
 * it is missing, fills in the score lines a step at a time, credits the coins, shows an
 * interstitial or a promo, and finally enables the next button. Local test missions take an
 * early-return branch in Start02 with their own layout and reward, so the paso chain does not run
 * for them. The steps share state through fields such as totalmoney, offertoshow,
 * activara_btn_reiniciar and extra_coins, and through static flags on DeadHunter and LoadMission.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class ui_resultado : MonoBehaviour {
	public GameObject uiFINAL;
	public tk2dTextMesh final_text;
	public tk2dTextMesh description_mission_text;
	public tk2dTextMesh objetivo_text,zombiesdied_text,headshots_text,safehumans_text;
	public tk2dTextMesh total_text;
    public moneycontrol mymoneycontrol;
    public HeartsControl heartscontrol;

	
	private goldcontrol mygoldcontrol;
	private rankcontrol myrankcontrol;
	/// <summary>
	/// Set in Start02: true when the mission failed, false when it was completed or the weapon was
	/// lent. paso4 reads it to decide whether the restart button is re-enabled.
	/// </summary>
	private bool activara_btn_reiniciar=false;
	public tk2dSlicedSprite btn_reiniciar;
    public tk2dTextMesh txt_reiniciar;
    public tk2dSlicedSprite btn_siguiente;
    public tk2dTextMesh txt_siguiente;

    /// <summary>
    /// Guards the body of Start02 so that the results are computed and the coins are counted only
    /// once per instance.
    /// </summary>
    private bool unavez=false;
	/// <summary>
	/// Coins earned this mission. Start02 computes it, contarmoney credits it, and paso4, paso5 and
	/// paso6 display it or derive other values from it.
	/// </summary>
	private int totalmoney = 0;

    public GameObject uiuppermenu_prefab;
    public GameObject panel_newmissiontypeunlocked_template, panel_newregionunlocked_template;
    public GameObject ui_arma_cedida_prefab;
    /// <summary>
    /// Holds the lent weapon's id when DeadHunter.es_arma_cedida is set; go_to_weapon_shop passes
    /// it to the shop scene.
    /// </summary>
    private int id_weapon = 0;
    public GameObject ui_doble_coins;
    private admobScript myadmob;
    public GameObject secretbox_obj;
    public tk2dTextMesh secretbox_text;
    private bool isperfect = false;
    public GameObject ui_resultado_perfect;
    public tk2dTextMesh ui_resultado_perfect_zombies,ui_resultado_perfect_total;

    public GameObject ui_resultado_normal, ui_resultado_localmission;
    public tk2dTextMesh ui_levelname_txt, ui_zombies_txt, ui_dinerolocal_txt;
    public GameObject ui_dinerolocal_obj;
    public GameObject ui_result_icon_ok, ui_result_icon_nook;

    public GameObject btn_comparte_fb, replayvideo_obj;
    public GameObject ui_result_main_icon_ok, ui_result_main_icon_nook;

    public tk2dTextMesh doble_coins_text;
    public  GameObject promo_doblecoins_obj;

    public GameObject ui_weaponspack;

    public GameObject extra_premio_obj;
    public tk2dTextMesh extra_premio_text,extra_premio_title_text;
    /// <summary>
    /// Coins granted for watching a reward video. paso6 computes it from totalmoney and shows it on
    /// the extra-reward panel.
    /// </summary>
    public int extra_coins = 0;

    /// <summary>
    /// Stays -1 when OffersManager has no offer to show. Any other value suppresses the
    /// interstitial in paso4 and in the local-mission branch.
    /// </summary>
    private int offertoshow = -1;


    /// <summary>
    /// The two subscriptions here are undone in OnDestroy. Time.timeScale is reset to 1 because
    /// MonoBehaviour.Invoke runs on scaled time, so every delayed step of this screen would stall
    /// if the game arrived here paused.
    /// </summary>
    private void Awake()
    {
        IAPManager.OnPackPurchased += HandleOnPackPurchased;
        AdsManager.instance.doubleHandlerEvent += go_video_reward;
        Time.timeScale = 1.0f;
    }

    /// <summary>
    /// Any completed pack purchase closes the weapons-pack panel and the double-coins promo if they
    /// are open; the pack id argument is not used.
    /// </summary>
    private void HandleOnPackPurchased(string obj)
        {
            if (ui_weaponspack && ui_weaponspack.activeSelf)
            {
                ui_weaponspack.SetActive(false);
            }

            if (promo_doblecoins_obj && promo_doblecoins_obj.activeSelf) {
                promo_doblecoins_obj.SetActive(false);
            }

        }

    /// <summary>
    /// Does nothing while DeadHunter reports another UI window open. Otherwise it spawns the
    /// purchase window prefab at a fixed world position and preloads it with store entry 4.
    /// </summary>
    private void go_double_pack()
    {
        if (DeadHunter.is_ui_window_opened)
            return;
        GameObject tempo = Instantiate(Resources.Load("Prefabs/uiIAPurchases"), new Vector3(-412.6f, 14.27f, 86.14f), Quaternion.identity)
            as GameObject;
        DHStorekit mistorekit = tempo.GetComponent<DHStorekit>();
        if (mistorekit)
        {
            mistorekit.pre_load_store(4);
        }

    }

    /// <summary>
    /// Only forwards the button press to AdsManager; the coin reward arrives through the
    /// doubleHandlerEvent subscription made in Awake.
    /// </summary>
    private void doubleCoins() {
        AdsManager.instance.doubleButtonClick();
    }

    private bool pressRequestVideo = false;

    /// <summary>
    /// Runs when AdsManager raises doubleHandlerEvent. It shows the loading text and blocks the
    /// next button, then grants the reward straight away through GetVideoReward, which re-enables
    /// the button.
    /// </summary>
    private void go_video_reward()
    {
        if (extra_premio_title_text) {
            extra_premio_title_text.text= LoadLanguage.gettext("LOADING VIDEO...");
            extra_premio_title_text.Commit();
        }
        pressRequestVideo = true;
        desactivar_boton_siguiente();
        GetVideoReward();
        
    }

	/// <summary>
	/// Sets extra_premio_unavez first so that a later OnMBEResultReceived does not credit the same
	/// reward again. It then adds extra_coins, hides the panel and re-enables the next button.
	/// </summary>
	void GetVideoReward(){


        extra_premio_unavez = true;
        if (mymoneycontrol)
        {
            mymoneycontrol.sumacoins(extra_coins,false);
           

        }
        extra_premio_title_text.text = LoadLanguage.gettext("EXTRA REWARD!");
        extra_premio_title_text.Commit();
        extra_premio_obj.SetActive(false);
        activar_boton_siguiente();
        return;

	
	}


    /// <summary>
    /// True while the plugin's offer wall is running: set when StartBrandEngage is called and
    /// cleared by OnMBEResultReceived.
    /// </summary>
    private bool requestingvideo = false;
    private bool extra_premio_unavez = false;


    /// <summary>
    /// Makes startFYBERSDK start the plugin at most once per instance.
    /// </summary>
    private bool istartfyber = false;
    private string fyber_credentialsToken = string.Empty;

    private SponsorPay.SponsorPayPlugin sponsorPayPlugin;

    private void startFYBERSDK() {
        if (istartfyber)
            return;
        string credentialsToken = sponsorPayPlugin.Start(DeadHunter.fyber_appId,
                                                        SystemInfo.deviceUniqueIdentifier,
                                                        DeadHunter.fyber_secret);

        // A null or empty token from Start is stored as string.Empty, so the field never holds
        // null.
        fyber_credentialsToken = !string.IsNullOrEmpty(credentialsToken) ?
                credentialsToken : string.Empty;
        istartfyber = true;
    }

    /// <summary>
    /// A user-initiated request passes a placement label and true, and shows the loading text. Any
    /// other call sends an empty label and false. The answer comes back through
    /// OnSPBrandEngageResponseReceived or OnSPBrandEngageErrorReceived.
    /// </summary>
    private void show_video() {
        // Ask for the latest BrandEngage offers
        if (pressRequestVideo)
        {
            sponsorPayPlugin.RequestBrandEngageOffers("extra reward", true);
            extra_premio_title_text.text= LoadLanguage.gettext("LOADING VIDEO...");
            extra_premio_title_text.Commit();

        }
        else
            sponsorPayPlugin.RequestBrandEngageOffers(string.Empty, false);

        if (DeadHunter.ALLOW_LOGGER)
            ScreenCapture.logger_add_line("QUIERES VER UN VIDEO POR DINERO EXTRA");
    }

    /**
     * Public methods
     */
    public void OnNativeExceptionReceivedFromSDK(string message)
    {
        Debug.Log("ERROR EN FYBER:" + message);
        extra_premio_title_text.text = LoadLanguage.gettext("NO VIDEO AVAILABLE");
        extra_premio_title_text.Commit();
        if (extra_premio_obj.GetComponent<Collider>())
            extra_premio_obj.GetComponent<Collider>().enabled = false;
        pressRequestVideo = false;
        activar_boton_siguiente();

    }

    /// <summary>
    /// Every result except "CLOSE_ABORTED" counts as a watched video. extra_premio_unavez lets the
    /// coins be credited once even if this callback repeats or GetVideoReward already ran. The next
    /// button is re-enabled in every case.
    /// </summary>
    public void OnMBEResultReceived(string message)
    {
        requestingvideo = false;
        Debug.Log("OFERTA VISTA!:" + message);

        // Do whatever is needed after the MBE process has terminated
        if(message!= "CLOSE_ABORTED"){
            if(!extra_premio_unavez)
            {
            extra_premio_unavez = true;
                if (mymoneycontrol)
                {
                    mymoneycontrol.sumacoins(extra_coins,false);
                   
                }
                extra_premio_title_text.text= LoadLanguage.gettext("EXTRA REWARD!");
                extra_premio_title_text.Commit();
                extra_premio_obj.SetActive(false);
            }
        }
        activar_boton_siguiente();
    }

    /// <summary>
    /// When offers exist, the offer wall starts and requestingvideo marks it as running. When none
    /// exist, the "no video" message and the disabled collider appear only if the player pressed
    /// for a video. Either way the press flag is cleared and the next button is re-enabled, even
    /// while the wall is opening.
    /// </summary>
    public void OnSPBrandEngageResponseReceived(bool offersAvailable)
    {
        // Do whatever is needed after receiving an answer from the server
        if (offersAvailable){
            Debug.Log("VER VIDEO OFERTA");
            // Start the BrandEngage offer wall
            sponsorPayPlugin.StartBrandEngage();
            requestingvideo = true;
        }
        else
        {
            Debug.Log("OFERTA NO VISTA!");
            if (pressRequestVideo)
            {
                extra_premio_title_text.text = LoadLanguage.gettext("NO VIDEO AVAILABLE");
                extra_premio_title_text.Commit();
                if (extra_premio_obj.GetComponent<Collider>())
                    extra_premio_obj.GetComponent<Collider>().enabled = false;
            }
        }
        pressRequestVideo = false;
        activar_boton_siguiente();
      
    }

    /// <summary>
    /// A server error is handled like the no-offers case, and it also sets
    /// DeadHunter.allow_temp_notifications.
    /// </summary>
    public void OnSPBrandEngageErrorReceived(string message)
    {DeadHunter.allow_temp_notifications = true;
        Debug.Log("Error Al recibir el video de fyber : " + message);
        // Do whatever is needed on an error from the server
        if (pressRequestVideo)
        {
            extra_premio_title_text.text = LoadLanguage.gettext("NO VIDEO AVAILABLE");
            extra_premio_title_text.Commit();
            if (extra_premio_obj.GetComponent<Collider>())
                extra_premio_obj.GetComponent<Collider>().enabled = false;
        }
        pressRequestVideo = false;
        activar_boton_siguiente();
    }

    /// <summary>
    /// The three panels start hidden because paso5 and paso6 decide which of them to show and then
    /// test activeSelf to fill their labels. The first step of the delayed chain runs 0.1 seconds
    /// later.
    /// </summary>
    void Start () {
        ui_weaponspack.SetActive(false);
        promo_doblecoins_obj.SetActive(false);
        extra_premio_obj.SetActive(false);
        Invoke("Start01",0.1f);
		
        // The plugin handlers are attached only if the plugin instance exists; OnDisable detaches
        // the same four handlers.
        sponsorPayPlugin = SponsorPayPluginMonoBehaviour.PluginInstance;
        if (sponsorPayPlugin != null){
            sponsorPayPlugin.OnBrandEngageRequestResponseReceived += OnSPBrandEngageResponseReceived;
            sponsorPayPlugin.OnBrandEngageRequestErrorReceived += OnSPBrandEngageErrorReceived;
            sponsorPayPlugin.OnNativeExceptionReceived += OnNativeExceptionReceivedFromSDK;
            sponsorPayPlugin.OnBrandEngageResultReceived += OnMBEResultReceived;
        }
    }


    private void OnDisable()
    {
        if (sponsorPayPlugin != null)
        {
            sponsorPayPlugin.OnBrandEngageRequestResponseReceived -= OnSPBrandEngageResponseReceived;
            sponsorPayPlugin.OnBrandEngageRequestErrorReceived -= OnSPBrandEngageErrorReceived;
            sponsorPayPlugin.OnNativeExceptionReceived -= OnNativeExceptionReceivedFromSDK;
            sponsorPayPlugin.OnBrandEngageResultReceived -= OnMBEResultReceived;
        }
    }

    /// <summary>
    /// GameObject.Find matches by object name, so the upper menu prefab is instantiated only when
    /// no object called "UIUpperMenu" is active in the scene.
    /// </summary>
    void Start01()
    {
        GameObject tempo = GameObject.Find("UIUpperMenu");
        if (!tempo)
        {
            Debug.Log("create menu upper");
            Instantiate(uiuppermenu_prefab);
        }
        Invoke("Start02", 0.1f);

    }

    /// <summary>
    /// Builds the whole result on one pass, guarded by unavez. Local test missions return early;
    /// normal missions compute totalmoney and schedule paso1 and contarmoney.
    /// </summary>
    void Start02(){
        print("---------Gameend--------" + DeadHunter.iscompleted);

        // A failed mission reports 2 to GameEndEvent; go_to_main_menu reports 1.
        if (!DeadHunter.iscompleted)
        {
            AdEvent.GameEndEvent.Invoke(2);
        } 

			if(!unavez){
                unavez = true;
                uiFINAL.SetActive(true);
				myadmob = FindObjectOfType<admobScript>();
                if (DeadHunter.MODE_CUTSCENE && DeadHunter.iscompleted)
                {
                    DeadHunter.MODE_CUTSCENE = false;
                }

                // Local test branch: the money goal is reset to 0 and is raised only for a
                // qualifying first completion. The next button is enabled right away, because the
                // paso chain never runs after the return below.
                if (DeadHunter.MODE_TEST_LOCALMISSION)
                {
                    ui_resultado_normal.SetActive(false);
                    ui_resultado_localmission.SetActive(true);
                    DeadHunter.money_objetivo = 0;
                    ui_dinerolocal_obj.SetActive(false);
                    ui_levelname_txt.text = LoadMission.mission_description;
                    ui_levelname_txt.Commit();

                    ui_zombies_txt.text = DeadHunter.zombies_died + "/" + LoadMission.mission_zombies_objetive;
                    ui_zombies_txt.Commit();

                    activar_boton_siguiente();

                    final_text.text = LoadMission.mission_description;
                    if (DeadHunter.iscompleted)
                    {
                        if (!ServerMaps.local_map_selected.iscreatedbyuser)
                        {
                            btn_comparte_fb.SetActive(true);
                        }
                        else
                        {
                            btn_comparte_fb.SetActive(false);
                        }

                        //Has terminado el mapa
                        Debug.Log("isTested?"+LoadMission.localfilename);
                        // Records the local map as tested under the key "<localfilename>_tested"
                        // when a file name is known.
                        if (LoadMission.localfilename != string.Empty)
                            PlayerPrefs.SetInt(LoadMission.localfilename + "_tested", 1);
                        ui_result_icon_ok.SetActive(true);
                        ui_result_icon_nook.SetActive(false);
                        final_text.text = LoadLanguage.gettext("MISION COMPLETADA");
                        desactivar_boton_reiniciar();
                        // Coins are paid only for maps that are not yet marked tested OK and were
                        // not created by this user; all other maps hide the coin line.
                        if (!ServerMaps.local_map_selected.istestedOK && !ServerMaps.local_map_selected.iscreatedbyuser)
                        {
                            ui_dinerolocal_obj.SetActive(true);
                            if (!mymoneycontrol)
                                mymoneycontrol = FindObjectOfType<moneycontrol>();
                            //Comprobamos el desafio de bonificacion
                            int dificultad = ServerMaps.local_map_selected.difficult;
                            // Only these exact difficulties become the reward. For example,
                            // difficulty 100 pays 100 coins, while difficulty 120 leaves the goal
                            // at 0, so "0" is shown and 0 is credited.
                            if (dificultad == 50 || dificultad == 100 || dificultad == 150 || dificultad == 200)
                            {
                                DeadHunter.money_objetivo = dificultad;
                            }

                            if (mymoneycontrol)
                            {
                                ui_dinerolocal_obj.SetActive(true);
                                ui_dinerolocal_txt.text = DeadHunter.money_objetivo + "";
                                ui_dinerolocal_txt.Commit();
                                totalmoney = DeadHunter.money_objetivo;
                                // This is the only coin credit on the local branch, since the
                                // paso1/contarmoney scheduling at the end of Start02 is skipped by
                                // the return.
                                Invoke("contarmoney", 0.25f);
                            }
                        }
                        else
                        {
                            ui_dinerolocal_obj.SetActive(false);
                        }

                    }else if (DeadHunter.has_disparado_humano)
                    {
                        //Has Disparado a un humano
                        btn_comparte_fb.SetActive(false);
                        final_text.text = LoadLanguage.gettext("HAS DISPARADO A UN HUMANO");
                        activar_boton_reiniciar();
                        ui_result_icon_ok.SetActive(false);
                        ui_result_icon_nook.SetActive(true);
                    }else
                    {
                        //No has completado el mapa
                        btn_comparte_fb.SetActive(false);
                        final_text.text = LoadLanguage.gettext("MISION FALLIDA");
                        activar_boton_reiniciar();
                        ui_result_icon_ok.SetActive(false);
                        ui_result_icon_nook.SetActive(true);
                    }
                    final_text.Commit();

                    // offertoshow is always still -1 here, because OffersManager is consulted only
                    // in the normal branch further down, so the ad plugin alone decides.
                    if (myadmob && offertoshow == -1)
                    {
                        if (DeadHunter.show_admob)
                            myadmob.show_instertitial();
                        else
                            myadmob.AddInterstitialCounter();
                    }
                    return;
                }

                ui_resultado_normal.SetActive(true);

				// Controllers not wired in the Inspector are looked up in the scene; paso1 and
				// contarmoney use the rank and money controllers later.
				if(!mymoneycontrol){
					mymoneycontrol = FindObjectOfType<moneycontrol>();
				}
				
				if(!mygoldcontrol){
					mygoldcontrol = FindObjectOfType<goldcontrol>();
				}
				
				if(!myrankcontrol){
					myrankcontrol = FindObjectOfType<rankcontrol>();
				}

                if (!heartscontrol)
                {
                    heartscontrol = FindObjectOfType<HeartsControl>(); ;
                }
				
				Metricas.played_tiempo_final = Time.time;
				Metricas.played_tiempousado = Metricas.played_tiempo_final - Metricas.played_tiempo_inicial;

                // Both buttons start disabled. paso6 enables next, and paso4 enables restart only
                // if activara_btn_reiniciar is set.
                desactivar_boton_siguiente();
                desactivar_boton_reiniciar();

                // Increments the total count of games played and a separate count keyed by the
                // mission's map.
                int playeds = SaveLoadData.loadInt("partidasjugadas",0);
                SaveLoadData.saveInt("partidasjugadas", playeds + 1);

                int playeds2 = SaveLoadData.loadInt("partidasjugadas_" +LoadMission.mission_map, 0);
                SaveLoadData.saveInt("partidasjugadas_" + LoadMission.mission_map, playeds2 + 1);


                
                // If loading still leaves OffersManager unloaded, offertoshow stays -1 and the
                // interstitial path is used.
                if (!OffersManager.OffersLoaded)
                {
                    OffersManager.Load_Offers();
                }

                if (OffersManager.OffersLoaded)
                {

                    offertoshow = OffersManager.checkifShowOffers();
                }

                ui_resultado_localmission.SetActive(false);

				if(DeadHunter.iscompleted){

                    DeadHunter.money_objetivo = LoadMission.mission_reward;
                    
					Metricas.played_mission_completada = 1;
					LoadMission.last_mission_completado_played = 1;
    					// When the offer about to be shown is for the lent weapon itself, the
    					// time-limited offer prefab appears; otherwise the lent-weapon panel does.
    					// The spawned windows are not kept by this class.
    					if(DeadHunter.es_arma_cedida){
                            id_weapon = LoadMission.temporal_arma_cedida_id;

                            if (offertoshow > -1)
                            {

                                IOffer currentoffer = OffersManager.GetOfferToShow();
                                if (currentoffer.WeaponID == id_weapon)
                                {
                                    GameObject ui_weapon_offer = Instantiate(Resources.Load("Prefabs/ui_ontimeoffer")) as GameObject;
                                    

                                } else { 
                                    GameObject ui_weapon_offer = Instantiate(ui_arma_cedida_prefab);
                                    

                                }
                            }
                            else
                            {
                                GameObject ui_weapon_offer = Instantiate(ui_arma_cedida_prefab);
                                
                            }
						}
					
					final_text.text = LoadLanguage.gettext("MISION COMPLETADA");
                    if (ui_result_main_icon_ok)
                    {
                        ui_result_main_icon_ok.SetActive(true);
                        iTween.ScaleFrom(ui_result_main_icon_ok.gameObject, iTween.Hash("x", 1.2F, "y", 1.2F, "time", 0.45f, "delay", 0.05f, "easetype", "spring"));
                    }
                    // A completed mission never re-enables restart through paso4.
                    activara_btn_reiniciar = false;
				}else{
                    activara_btn_reiniciar=true;
                    DeadHunter.money_objetivo = 0;

                    if (ui_result_main_icon_nook)
                    {
                        ui_result_main_icon_nook.SetActive(true);
                        iTween.ScaleFrom(ui_result_main_icon_nook.gameObject, iTween.Hash("x", 1.2F, "y", 1.2F, "time", 0.45f, "delay", 0.05f, "easetype", "spring"));
                    }

                    // A failed mission with a lent weapon also keeps restart disabled.
                    if (DeadHunter.es_arma_cedida)
                        activara_btn_reiniciar = false;

                    if (DeadHunter.has_disparado_humano)
                    {
                        final_text.text = LoadLanguage.gettext("HAS DISPARADO A UN HUMANO");
                        // Outcome codes stored for metrics: 1 completed, 2 shot a human, 3 failed
                        // otherwise.
                        Metricas.played_mission_completada = 2;
                        LoadMission.last_mission_completado_played = 2;
                    } else
                    {
                        final_text.text = LoadLanguage.gettext("MISION FALLIDA");
                        Metricas.played_mission_completada = 3;
                        LoadMission.last_mission_completado_played = 3;
                    }
                  

                    if (DeadHunter.es_arma_cedida)
                    {
                        id_weapon = LoadMission.temporal_arma_cedida_id;
                        if (offertoshow > -1)
                        {

                            IOffer currentoffer = OffersManager.GetOfferToShow();
                            if (currentoffer.WeaponID == id_weapon)
                            {
                                GameObject ui_weapon_offer = Instantiate(Resources.Load("Prefabs/ui_ontimeoffer")) as GameObject;
                                
                            }
                            else
                            {
                                GameObject ui_weapon_offer = Instantiate(ui_arma_cedida_prefab);
                                
                            }
                        }
                        else
                        {

                            GameObject ui_weapon_offer = Instantiate(ui_arma_cedida_prefab);


                        }
                    }
				}

				final_text.Commit();
				
				description_mission_text.text=LoadLanguage.gettext(LoadMission.mission_description);
				description_mission_text.Commit();
				
				objetivo_text.text=DeadHunter.money_objetivo + "";
				objetivo_text.Commit();
				
				// Score lines are blanked here so that paso1, paso2 and paso4 can reveal them one
				// at a time.
				zombiesdied_text.text="";
				zombiesdied_text.Commit();
				
				headshots_text.text="";
				headshots_text.Commit();
				
				safehumans_text.text="";
				safehumans_text.Commit();
				
				// Example: goal 100, 10 zombies at 5, 3 headshots at 10 gives 100+50+30=180. A
				// coin multiplier of 2 makes it 360, and a perfect run gives (int)(360*1.2f)=432.
				totalmoney = DeadHunter.money_objetivo + (DeadHunter.zombies_died*DeadHunter.money_for_each_extra) + (DeadHunter.headshots*DeadHunter.money_for_headshot);
                totalmoney *= DeadHunter.multiplier_coins;
                // A perfect run means the mission was completed with no more shots than its zombie
                // objective; for example, 8 zombies taken down with 8 shots.
                if ((DeadHunter.disparos <= LoadMission.mission_zombies_objetive && DeadHunter.iscompleted))
                {
                    isperfect = true;
                    totalmoney = (int)(totalmoney * 1.2f);
                    ui_resultado_perfect.SetActive(true);
                    ui_resultado_perfect_zombies.text = LoadMission.mission_zombies_objetive + " " + LoadLanguage.gettext("zombies") + " " + DeadHunter.disparos + " " + LoadLanguage.gettext("shots") + "!";
                    ui_resultado_perfect_zombies.Commit();
                    ui_resultado_perfect_total.text = totalmoney + "";
                    ui_resultado_perfect_total.Commit();
                }
                total_text.text = "";
                total_text.Commit();

                // The secret-box coins are shown only when they are nonzero. They are added to the
                // total displayed in paso4 but are not part of totalmoney, which is what
                // contarmoney credits.
                if (DeadHunter.secretbox_dinero_conseguido != 0)
                {
                    if (secretbox_obj)
                        secretbox_obj.SetActive(true);
                    secretbox_text.text = DeadHunter.secretbox_dinero_conseguido + "";
                    secretbox_text.Commit();
                }
				// The metrics get the coin total including the multiplier and perfect bonus, but
				// without the secret-box coins.
				Metricas.played_monedas_ganadas = totalmoney;
				Metricas.sendMissionToFlurry();
				Metricas.add_datos_to_file();
                string missiontext = Metricas.formatMission(Metricas.played_region, Metricas.played_type_mission, Metricas.played_mission_number);
                if (DeadHunter.sendGA)
                {
                    int empezar_por = SaveLoadData.loadInt("money", 0);
                    int sumar = totalmoney;
                    int calcular = empezar_por + sumar;
                }

                if (DeadHunter.ALLOW_LOGGER)
                {
                    if (DeadHunter.iscompleted)
                        ScreenCapture.logger_add_line("MISION COMPLETADA " + missiontext);
                    else if(DeadHunter.has_disparado_humano)
                        ScreenCapture.logger_add_line("MISION NO COMPLETADA HUMANO DISPARADO " + missiontext);
                    else
                        ScreenCapture.logger_add_line("MISION NO COMPLETADA HUMANO MORDIDO "+ missiontext);
                }
                // heartscontrol can still be null if the scene has no HeartsControl, hence the
                // check.
                if (heartscontrol)
                {
                    heartscontrol.check_energy_flurry();
                }
            }
        // The remaining steps run after 0.2, 0.4, 0.6, 0.8 and 1.0 seconds (paso1, paso2, paso4,
        // paso5, paso6); the coin credit runs at 0.25 seconds.
        Invoke("paso1", 0.2f);
        Invoke("contarmoney", 0.25f);
    }
    void paso1()
    {
        // Rank grows only for completed non-test missions, animated over 0.5 seconds.
        if ( DeadHunter.iscompleted && !DeadHunter.MODE_TEST_LOCALMISSION)
        {
            myrankcontrol.suma(LoadMission.aumento_rank, 0.5f);
        }

        // Shows only the zombie bonus, without the multiplier; for example, 10 zombies at 5 shows
        // "50".
        zombiesdied_text.text = (DeadHunter.zombies_died * DeadHunter.money_for_each_extra) + "";
        zombiesdied_text.Commit();
        Invoke("paso2",0.2f);
    }
    /// <summary>
    /// Shows the headshot bonus and jumps straight to paso4.
    /// </summary>
    void paso2()
    {
        headshots_text.text = (DeadHunter.headshots * DeadHunter.money_for_headshot) + "";
        headshots_text.Commit();
        Invoke("paso4", 0.2f);
    }
    /// <summary>
    /// Safe-humans value uses the per-zombie rate, e.g. 4 humans at 5 shows "20".
    /// </summary>
    void paso3()
    {
        safehumans_text.text = (DeadHunter.safehumans * DeadHunter.money_for_each_extra) + "";
        safehumans_text.Commit();
        Invoke("paso4", 0.2f);
    }
    /// <summary>
    /// Fills the total line and, when the coin multiplier is above 1, the doubled-coins badge. It
    /// also shows or counts an interstitial when no offer is pending, enables restart if allowed
    /// and logs progression events.
    /// </summary>
    void paso4()
    {
        // Example: totalmoney 432 plus 50 secret-box coins shows "482".
        total_text.text = (totalmoney + DeadHunter.secretbox_dinero_conseguido) + "";
        total_text.Commit();

        if (DeadHunter.multiplier_coins >1)
        {
            ui_doble_coins.SetActive(true);
        }

        Metricas.estadisticas_save_to_file();
        if (myadmob && offertoshow == -1)
        {
            if (DeadHunter.show_admob)
                myadmob.show_instertitial();
            else
                myadmob.AddInterstitialCounter();
                
            // Records in PlayerPrefs that the first interstitial point was reached; the flag is
            // only ever set to 1.
            if (PlayerPrefs.GetInt("firstInterstitial", 0) == 0)
            {
                PlayerPrefs.SetInt("firstInterstitial", 1);
            }
              
        }

        if (activara_btn_reiniciar)
        {
            activar_boton_reiniciar();
        }
        
         // Logs a region completion whenever this mission unblocks another map, and logs the
         // "ModoExtreme" scene when the unblocked type is 99.
         if (LoadMission.unblock_next_map != 0)
        {
            Metricas.flurry_logRegionCompletada(LoadMission.mission_map + "");
        }
        if (LoadMission.unblock_next_type == 99)
        {
            Metricas.flurry_logScene("ModoExtreme");
        }
        Invoke("paso5", 0.2f);
    }

    /// <summary>
    /// Decides which purchase promo to show. The first four missions of map 1, type 1 get none.
    /// Otherwise the weapons pack appears when any pack belongs to the current region, and the
    /// double-coins promo appears when no such pack exists and no multiplier above 1 is active.
    /// </summary>
    void paso5()
    {

        bool istest = true;
        if (LoadMission.mission_map == 1 && LoadMission.mission_type == 1 && LoadMission.number_mission <= 4)
        {
            istest = false;

        }


        // Stays 1 unless a weapons pack matches the current region, in which case it drops to 0.
        int blocked_credits = 1;
        if (!IAPManager.IAPlist_PRE_loaded)
        {
            IAPManager.Load_IAPs();
        }
        List<Pack> tempopaklist = IAPManager.ObtainWeaponsPack();
        int region_current = GetCurrentRegion();

        for (int i = 0; i < tempopaklist.Count; i++)
        {
            if (tempopaklist[i].Region == region_current)
            {
                //Mostrar pack firepower
                blocked_credits = 0;
            }
        }
        if (istest)
        {
            if (blocked_credits == 0)
            {
                //Boton de compra ultimate firepower
                ui_weaponspack.SetActive(true);

            }
            else if (DeadHunter.multiplier_coins <= 1)
            {
                promo_doblecoins_obj.SetActive(true);
            }
        }

        if (promo_doblecoins_obj.activeSelf)
        {
            // The promo label shows twice the earned coins; for example, 360 shows "(720)".
            doble_coins_text.text = "(" + totalmoney * 2 + ")";
            doble_coins_text.Commit();
        }


        Invoke("paso6",0.2f);
    }

    /// <summary>
    /// Returns the highest region i in 1..5 whose "region_unlocked_i" value is 1, or 0 if none is.
    /// For example, with regions 1 to 3 unlocked it returns 3.
    /// </summary>
    public int GetCurrentRegion()
    {
        int region_total = 0;
        for (int i = 1; i <= 5; i++)
        {
            if (SaveLoadData.loadInt("region_unlocked_"+i) == 1)
                region_total = i;
        }
        return region_total;
    }

    /// <summary>
    /// The extra-reward panel appears only for completed missions of type 1 or 3 when the
    /// configured ad type is Video, Adcolony or Applovin. The next button is enabled at the end
    /// whether or not it appears.
    /// </summary>
    void paso6() {
        if ((LoadMission.mission_type == 1 || LoadMission.mission_type == 3)) {
            if (DeadHunter.iscompleted)
            {
                if ((AdsType)AdsManager.ggType == AdsType.Video || (AdsType)AdsManager.ggType == AdsType.Adcolony || (AdsType)AdsManager.ggType == AdsType.Applovin)
                {
                    extra_premio_obj.SetActive(true);
                }

            }
        }
        if (extra_premio_obj.activeSelf)
        {

           

            extra_coins = (int)(totalmoney * 2.0f);


            // The final reward equals totalmoney when "nArm" is 1, and half of it otherwise; for
            // example, 360 gives 360 or 180.
            if (PlayerPrefs.GetInt("nArm", 0) == 1)
            {
                extra_coins = totalmoney;
            }
            else
            {
                extra_coins = (int)(totalmoney * 0.5f);
            }

            extra_premio_title_text.text = LoadLanguage.gettext("SEE VIDEO AND GET");
            extra_premio_title_text.Commit();
            extra_premio_text.text = "+" + extra_coins;
            extra_premio_text.Commit();
        }

        activar_boton_siguiente();
    }

    /// <summary>
    /// Credits totalmoney through the money controller with false as its second argument; it
    /// assumes mymoneycontrol was found.
    /// </summary>
    void contarmoney(){
		mymoneycontrol.sumacoins(totalmoney,false);
	}

	/// <summary>
	/// A disabled button is drawn at alpha 60 of 255 and loses its BoxCollider so taps are ignored;
	/// the matching activar method restores alpha 255 and the collider.
	/// </summary>
	public void desactivar_boton_reiniciar(){
		btn_reiniciar.color=new Color32 (255,255,255,60);
		txt_reiniciar.color=new Color32 (255,255,255,60);;
		BoxCollider miboxcol;
		miboxcol = btn_reiniciar.GetComponent<BoxCollider>();
		if(miboxcol){
			miboxcol.enabled=false;
		}
	}
	
	public void activar_boton_reiniciar(){
        btn_reiniciar.color=new Color32 (255,255,255,255);
		txt_reiniciar.color=new Color32 (255,255,255,255);;
		BoxCollider miboxcol;
		miboxcol = btn_reiniciar.GetComponent<BoxCollider>();
		if(miboxcol){
			miboxcol.enabled=true;
		}
	}

    public void desactivar_boton_siguiente()
    {
        btn_siguiente.color = new Color32(255, 255, 255, 60);
        txt_siguiente.color = new Color32(255, 255, 255, 60); ;
        BoxCollider miboxcol;
        miboxcol = btn_siguiente.GetComponent<BoxCollider>();
        if (miboxcol)
        {
            miboxcol.enabled = false;
        }
    }

    public void activar_boton_siguiente()
    {
        btn_siguiente.color = new Color32(255, 255, 255, 255);
        txt_siguiente.color = new Color32(255, 255, 255, 255);
        BoxCollider miboxcol;
        miboxcol = btn_siguiente.GetComponent<BoxCollider>();
        if (miboxcol)
        {
            miboxcol.enabled = true;
        }
    }

    void Update()
    { 
        
	}

    private void comparte_en_facebook()
    {

    }

	/// <summary>
	/// Reports 1 to GameEndEvent, then picks a destination. A local test goes back to ServerMaps, a
	/// level test returns to the level editor scene, and anything else loads the main scene after
	/// 0.3 seconds.
	/// </summary>
	void go_to_main_menu(){

        print(DeadHunter.iscompleted + "------------go_to_main_menu--------");
        AdEvent.GameEndEvent.Invoke(1);
        if (DeadHunter.MODE_TEST_LOCALMISSION)
        {
            DeadHunter.MODE_TEST_LOCALMISSION = false;
            SceneManager.LoadScene("ServerMaps");
        }

        if (!DeadHunter.MODE_LEVEL_TEST)
        {
            Invoke("go_to_main_menu2", 0.3f);
        }
        else
        {
            // Leaving a level test switches the flags back to editor mode before reloading the
            // mission's scene.
            DeadHunter.MODE_LEVEL_TEST = false;
            DeadHunter.MODE_LEVEL_EDITOR = true;
            SceneManager.LoadScene(LoadMission.scenename);
        }
	}

    void go_to_main_menu2()
    {
        SceneManager.LoadScene("main");
    }

    /// <summary>
    /// Stores the lent weapon id so the shop scene can open on it, then loads the shop after 0.3
    /// seconds.
    /// </summary>
    void go_to_weapon_shop() {
        DeadHunter.shop_show_id_weapon = id_weapon;
        Invoke("go_to_weapon_shop2", 0.3f);
    }
	
	void go_to_weapon_shop2(){
		SceneManager.LoadScene("tienda");
	}

    void go_to_improve_weapon()
    {
        SceneManager.LoadScene("improveweapon");
    }

	/// <summary>
	/// Every third call, the counter passing 2 and resetting, may show a power-up offer instead of
	/// restarting. Otherwise it spends a heart and reloads the mission scene after 0.5 seconds.
	/// </summary>
	public void reiniciar(){

        DeadHunter.counter_show_offer_powerups++;

        if (DeadHunter.counter_show_offer_powerups > 2)
        {
            DeadHunter.counter_show_offer_powerups = 0;
            
            // Candidate offers: 1, 2 and 3 for each unused power-up, 5 added four times when any
            // power-up is unused, and 4 when the weapon was below the recommended one and the
            // mission has one.
            if (DeadHunter.spankys_usados==0 || DeadHunter.hollowbullets_usados == 0 || DeadHunter.radarcells_usados == 0 || DeadHunter.not_recomended_requeriments_weapon > 0)
            {
                List<int> powerupstoselect = new List<int>();
                if (DeadHunter.spankys_usados == 0) {
                    powerupstoselect.Add(1);
                }
                if (DeadHunter.hollowbullets_usados == 0)
                {
                    powerupstoselect.Add(2);
                }
                if (DeadHunter.radarcells_usados == 0)
                {
                    powerupstoselect.Add(3);
                }
                // Adding 5 four times weights the draw: with spankys and radar unused the list is
                // [1,3,5,5,5,5], so 5 is picked 4 times in 6.
                if (DeadHunter.spankys_usados == 0 || DeadHunter.hollowbullets_usados == 0 || DeadHunter.radarcells_usados == 0)
                {
                    powerupstoselect.Add(5);
                    powerupstoselect.Add(5);
                    powerupstoselect.Add(5);
                    powerupstoselect.Add(5);
                }
                if (DeadHunter.not_recomended_requeriments_weapon>0 && LoadMission.mission_recomended_weapon != 0)
                {
                    powerupstoselect.Add(4);
                }

                int last_map = SaveLoadData.loadInt("last_map_unblocked",1);
                int last_type = SaveLoadData.loadInt("last_type_mission_unblocked",1);
                int last_mission_number = SaveLoadData.loadInt("last_mission_number_unblocked",1);

                bool ismoretutorial = true;
                // Players whose last unlocked mission is still below 6 on map 1, type 1 get no
                // offer and restart normally.
                if (last_map == 1 && last_type == 1 && last_mission_number < 6)
                {
                    //Significa que todavia estan en el tutorial
                    ismoretutorial = false;
                }
                
                if (powerupstoselect.Count > 0 && ismoretutorial)
                {

                    // Random.Range with int arguments excludes the upper bound, so every list
                    // index can be drawn.
                    int randomindex = Random.Range(0, powerupstoselect.Count);
                    int typeofweaponselected = powerupstoselect[randomindex];

                    bool showpopup = true;

                    switch (typeofweaponselected)
                    {
                        case 1:
                            GameObject ui_offer_spankys = Instantiate(Resources.Load("Prefabs/ui_offer_powerups_spankys")) as GameObject;
                            showpopup = true;
                            break;
                        case 2:
                            GameObject ui_offer_powerups_bullets = Instantiate(Resources.Load("Prefabs/ui_offer_powerups_bullets")) as GameObject;
                            showpopup = true;
                            break;
                        case 3:
                            GameObject ui_offer_powerups = Instantiate(Resources.Load("Prefabs/ui_offer_powerups")) as GameObject;
                            break;
                        case 4:
                            GameObject ui_offer_powerups_weapon = Instantiate(Resources.Load("Prefabs/ui_offer_powerups_weapon")) as GameObject;
                            break;
                        case 5:
                            GameObject ui_offer_powerups_iappack = Instantiate(Resources.Load("Prefabs/ui_offer_powerups_iappack")) as GameObject;
                            showpopup = true;
                            break;
                    }

                    // showpopup starts true and is never set false, so after any offer both
                    // buttons are disabled and the method returns without restarting.
                    if (showpopup)
                    {
                        desactivar_boton_reiniciar();
                        desactivar_boton_siguiente();
                    }

                    return;
                }
            }
        }

        if (!heartscontrol) {
            heartscontrol = FindObjectOfType<HeartsControl>().GetComponent<HeartsControl>() as HeartsControl;
        }

        // presstoplay blocks a second restart while the first is pending. With no hearts left, the
        // energy prompt opens and both buttons are re-enabled.
        if (!heartscontrol.presstoplay)
        {
            if (heartscontrol.actual_hearts > 0)
            {
                heartscontrol.presstoplay = true;
                heartscontrol.delete_heart();
                Invoke("load_game_scene", 0.5f);
                if (myadmob)
                {
                    myadmob.check_if_show_instertitial();
                    if (DeadHunter.show_admob)
                        myadmob.request_instertitial();
                }
               
            }
            else
            {
                heartscontrol.show_more_energy();
                activar_boton_reiniciar();
                activar_boton_siguiente();
            }
        }
	}

    /// <summary>
    /// Falls back to the "room" scene when the mission names no scene.
    /// </summary>
    void load_game_scene()
    {
        string scenename = "room";
        if (!string.IsNullOrEmpty(LoadMission.scenename))
        {
            scenename = LoadMission.scenename;
        }
        SceneManager.LoadScene(scenename);
    }

    void replay_video()
    {

    }

    void share_video()
    {

    }

    /// <summary>
    /// Removes the two handlers added in Awake, so a destroyed screen no longer reacts to purchases
    /// or double-coin events.
    /// </summary>
    void OnDestroy()
    {
        IAPManager.OnPackPurchased -= HandleOnPackPurchased;
        AdsManager.instance.doubleHandlerEvent -= go_video_reward;

    }
}
