/*
 * Runs an idle "explorer" that the player sends out on a real-time trip, where it gathers random
 * loot and takes damage, and must be called back before its life reaches zero. One component
 * serves three explorer slots, chosen by ExplorerID, and every slot keeps its state in PlayerPrefs
 * under keys that end in the ID. Start and Starting load a slot, replay the time spent offline
 * through add_multiple_events, and then schedule update_main every second and addevent at random
 * intervals through Invoke. update_main moves the slot between its states (outbound, returning,
 * arrived with a reward, dead with a 30 s respawn) and shows the matching buttons, and
 * recoger_recompensas pays the loot into the game's stores and resets the slot. The last-login
 * time is saved on disable, on pause and on a slot switch so offline events can be replayed; a
 * saved login later than the clock sets errorTime, which freezes the slot.
 */
using UnityEngine;
using System;

public class ExploradorScript : MonoBehaviour
{
    /// <summary>
    /// When true, Start wipes the slot's saved data and Starting prepares an idle explorer instead
    /// of restoring one. Start forces it on when "boy_starttime1" has never been saved, and
    /// empezar_a_explorar clears it.
    /// </summary>
    public bool resetOnStart;

    public Animator anim_banner;
    public GameObject obj_banner;
    public GameObject mainWindow;
    public tk2dSlicedSprite banner_sprite;
    public tk2dTextMesh bannertitle_text;
    public Animator anim;
    public Material human_mat;
    public Renderer human_renderer;
    /// <summary>
    /// Indexed with ExplorerID - 1 in update_human_body, so this array and zombie_textures need an
    /// entry for each of IDs 1 to 3.
    /// </summary>
    public Texture[] human_textures;
    public Texture human_texture;
    public Texture[] zombie_textures;
    public Texture zombie_texture;
    public Transform zombieTr;
    public Transform zombieTrBanner;
    public tk2dTextMesh maintitle_text;
    public tk2dTextMesh subtitle_text;
    public tk2dTextMesh descriptionexploration_text;
    public tk2dUIScrollableArea myscrollarea;
    public tk2dTextMesh valuetxt_coins;
    public tk2dTextMesh valuetxt_gold;
    public tk2dTextMesh valuetxt_spankys;
    public tk2dTextMesh valuetxt_hollow;
    public tk2dTextMesh valuetxt_radar;
    public tk2dTextMesh valuetxt_dogs;
    public tk2dTextMesh valuetxt_missiles;
    public tk2dTextMesh valuetxt_energy;
    public tk2dBaseSprite icon_money;
    public tk2dBaseSprite icon_gold;
    public tk2dBaseSprite icon_spankys;
    public tk2dBaseSprite icon_hollow;
    public tk2dBaseSprite icon_radar;
    public tk2dBaseSprite icon_dogs;
    public tk2dBaseSprite icon_missiles;
    public tk2dBaseSprite icon_energy;
    public tk2dSlicedSprite energia_explorador_sprite;
    public tk2dTextMesh barralife_text;

    /// <summary>
    /// Slot number, held between 1 and 3 by NextExplorer and PreviousExplorer, and the suffix of
    /// every PlayerPrefs key this class reads or writes.
    /// </summary>
    public int ExplorerID = 1;

    /// <summary>
    /// This flag and esta_volviendo together encode the trip state: (false,false) is idle or
    /// arrived, (true,false) is heading out, and (true,true) is returning.
    /// </summary>
    private bool esta_explorando = true;
    private bool esta_volviendo = false;
    /// <summary>
    /// Set when the explorer has arrived and loot is waiting to be collected. While it is set,
    /// every addevent overload returns without logging.
    /// </summary>
    private bool is_recogerpremio = false;
    private bool is_dead = false;
    /// <summary>
    /// Explorer life, starting at 100. It drives the bar width, the life text and the zombie
    /// overlay alpha, and damage can push it below zero.
    /// </summary>
    private int energia_explorador = 100;
    /// <summary>
    /// The timestamps are seconds values from ConvertTime.convert_seconds, and 0 means "not set".
    /// </summary>
    private int datetime_empezo_explorar = 0;
    private int datetime_decidio_regresar = 0;
    private int datetime_ultimo_login = 0;
    /// <summary>
    /// Loot gathered on the current trip. EventoGenerado writes each counter to its PlayerPrefs key
    /// as soon as it changes.
    /// </summary>
    private int boy_coins = 0;
    private int boy_gold = 0;
    private int boy_spankys = 0;
    private int boy_hollow = 0;
    private int boy_radar = 0;
    private int boy_dogs = 0;
    private int boy_missiles = 0;
    private int boy_energy = 0;
    public GameObject btn_close;
    public GameObject btn_recoger;
    public GameObject btn_explorar;
    public GameObject btn_regresar;

    private int datetime_ultimo_evento = 0;

    /// <summary>
    /// Once hack_Clock sets this, OnDisable no longer saves the last-login time.
    /// </summary>
    private bool temp_disable = false;

   public GameObject btn_right;
    public GameObject btn_left;
    public GameObject Blocked_Obj;
    public tk2dTextMesh diaslogueados_txt;
    public tk2dTextMesh diaslogueadosObjetivo_txt;
    /// <summary>
    /// Unlock thresholds on DeadHunter.dayslogged: Start unlocks explorer 2 when dayslogged &gt; 3
    /// and explorer 3 when dayslogged &gt; 6.
    /// </summary>
    private int diaslogueadosobjetive1 = 3;
    private int diaslogueadosobjetive2 = 6;

    /// <summary>
    /// Set by check_scroll. While true, new log text scrolls the log area to the bottom.
    /// </summary>
    private bool update_scroll = true;

    /// <summary>
    /// Set by recuperar_datos_explorador when the saved last login lies in the future, and never
    /// cleared in this class. It blocks the saves in OnDisable and OnApplicationPause and the slot
    /// switches, and it makes Starting hide all action buttons.
    /// </summary>
    private bool errorTime;

    private int idLast_Action;
    private int idLast_SubAction;
    private int idLast_SubActionTwo;


    /// <summary>
    /// Saves the current time as the slot's last login so that the next Starting can replay the
    /// time in between as offline events.
    /// </summary>
    private void OnDisable()
    {
        if (temp_disable)
        {
            return;
        }
        if (errorTime)
        {
            return;
        }
        Debug.Log("disable Explorador");
        datetime_ultimo_login = (int)ConvertTime.convert_seconds(DateTime.Now);
        PlayerPrefs.SetInt("boy_lastlogintime" + ExplorerID, datetime_ultimo_login);
    }

    void hack_Clock()
    {
        temp_disable = true;
    }

    /// <summary>
    /// On resume, both scheduled jobs are cancelled before Starting runs, so its InvokeRepeating
    /// does not stack a second update_main tick. On pause, only the last-login time is saved.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (errorTime)
        {
            return;
        }
        if (!pauseStatus)
        {
            Debug.LogWarning("EXPLORADOR VIENE DE UNA PAUSA");
            CancelInvoke("update_main");
            CancelInvoke("addevent");
            Starting();
        }
        else
        {
            Debug.LogWarning("EXPLORADOR SE VA A PAUSA");
            datetime_ultimo_login = (int)ConvertTime.convert_seconds(DateTime.Now);
            PlayerPrefs.SetInt("boy_lastlogintime" + ExplorerID, datetime_ultimo_login);
        }
    }

    private void OnEnable()
    {
    }

    void Start()
    {
        // update_lockedOrNot reads these flags. They are only set here, so a slot unlocks the next
        // time Start runs after the day count passes its threshold.
        if (DeadHunter.dayslogged > diaslogueadosobjetive1 && PlayerPrefs.GetInt("ExplorerAvailable2", 0) == 0)
        {
            PlayerPrefs.SetInt("ExplorerAvailable2", 1);
        }
        if (DeadHunter.dayslogged > diaslogueadosobjetive2 && PlayerPrefs.GetInt("ExplorerAvailable3", 0) == 0)
        {
            PlayerPrefs.SetInt("ExplorerAvailable3", 1);
        }


        if (anim_banner.isActiveAndEnabled)
        {
            anim_banner.SetBool("isRunning", true);
        }
        // Only slot 1's key is checked. If no start time was ever saved, the component starts with
        // wiped data.
        if (!PlayerPrefs.HasKey("boy_starttime1"))
        {
            resetOnStart = true;
        }
        if (resetOnStart)
        {
            reset_datos_explorador();
            update_human_body();
       }
        // Starting runs 0.1 s later through Invoke, after the reset and body update above.
        Invoke("Starting", 0.1f);
    }

    /// <summary>
    /// Swaps the banner for the full window, marks DeadHunter.is_ui_window_opened, and scrolls the
    /// log to its end. close undoes the window and flag changes.
    /// </summary>
    void OpenMainWindow()
    {
        mainWindow.SetActive(true);
        obj_banner.SetActive(false);
        update_human_body();
        update_scrollArea();
        DeadHunter.is_ui_window_opened = true;
        update_btn_leftRight();
    }

    /// <summary>
    /// Slot 1 is always unlocked; slots 2 and 3 need their "ExplorerAvailable" flag. When unlocked,
    /// update_main runs so the buttons hidden by a locked view come back. When locked, the overlay
    /// shows, every action button hides, and the day count appears as dayslogged + 1 next to the
    /// target: with dayslogged 2, slot 2 shows 3 against a target of 3.
    /// </summary>
    void update_lockedOrNot()
    {
        if (PlayerPrefs.GetInt("ExplorerAvailable" + ExplorerID, 0) ==1 || ExplorerID == 1)
        {
            Blocked_Obj.SetActive(false);
            update_main();
        }else
            {
            
            Blocked_Obj.SetActive(true);
            if (btn_explorar.activeSelf)
            {
                btn_explorar.SetActive(false);
            }
            if (btn_regresar.activeSelf)
            {
                btn_regresar.SetActive(false);
            }
            if (btn_recoger.activeSelf)
            {
                btn_recoger.SetActive(false);
            }
            diaslogueados_txt.text = LoadLanguage.gettext("Dias consecutivos jugados")+":"+(DeadHunter.dayslogged+1);
            diaslogueados_txt.Commit();

            if (ExplorerID == 2)
            {
                diaslogueadosObjetivo_txt.text = LoadLanguage.gettext("Dias consecutivos jugados necesarios para desbloquear este explorador") + ":" + diaslogueadosobjetive1;
            }
            if (ExplorerID == 3)
            {
                diaslogueadosObjetivo_txt.text = LoadLanguage.gettext("Dias consecutivos jugados necesarios para desbloquear este explorador") + ":" + diaslogueadosobjetive2;
            }
            diaslogueadosObjetivo_txt.Commit();
        }
    }

  /// <summary>
  /// Arrow buttons follow the 1 to 3 clamp: slot 1 shows only right, slot 2 shows both, slot 3
  /// shows only left.
  /// </summary>
  void update_btn_leftRight()
    {
        switch (ExplorerID)
        {
            case 1:
                if (!btn_right.activeSelf)
                {
                    btn_right.SetActive(true);
                }
                if (btn_left.activeSelf)
                {
                    btn_left.SetActive(false);
                }
                break;
            case 2:
                if (!btn_right.activeSelf)
                {
                    btn_right.SetActive(true);
                }
                if (!btn_left.activeSelf)
                {
                    btn_left.SetActive(true);
                }
                break;
            case 3:
                if (btn_right.activeSelf)
                {
                    btn_right.SetActive(false);
                }
                if (!btn_left.activeSelf)
                {
                    btn_left.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// The leaving slot's last login is saved before the ID changes, so its offline replay later
    /// starts from now. Both jobs are cancelled so the old slot's timers stop before Starting loads
    /// the new slot and schedules its own.
    /// </summary>
    void NextExplorer()
    {

        if (errorTime)
        {
            return;
        }
        datetime_ultimo_login = (int)ConvertTime.convert_seconds(DateTime.Now);
        PlayerPrefs.SetInt("boy_lastlogintime" + ExplorerID, datetime_ultimo_login);
        ExplorerID++;
        if (ExplorerID > 3)
        {
            ExplorerID = 3;
        }
        CancelInvoke("addevent");
        CancelInvoke("update_main");
        Starting();
    }

    /// <summary>
    /// Mirror of NextExplorer, moving down and stopping at slot 1.
    /// </summary>
    void PreviousExplorer()
    {

        if (errorTime)
        {
            return;
        }
        datetime_ultimo_login = (int)ConvertTime.convert_seconds(DateTime.Now);
        PlayerPrefs.SetInt("boy_lastlogintime" + ExplorerID, datetime_ultimo_login);
        ExplorerID--;
        if (ExplorerID < 1)
        {
            ExplorerID = 1;
        }
        CancelInvoke("addevent");
        CancelInvoke("update_main");
        Starting();
    }

    /// <summary>
    /// Central (re)entry point for the current slot. It is called from Start, after resume, after
    /// slot switches, after a respawn and after collecting rewards, so it must not leave a
    /// duplicate update_main tick running. Each caller cancels pending jobs first, or the reset it
    /// calls does.
    /// </summary>
    void Starting()
    {
        obj_banner.SetActive(true);

        if (resetOnStart)
        {
            listo_para_explorar();
           
        }
        else
        {
            recuperar_datos_explorador();
            // With a clock error the slot stays frozen: buttons hide, and the early return skips
            // both the timers and the UI refresh below.
            if (errorTime)
            {
                if (btn_explorar.activeSelf)
                {
                    btn_explorar.SetActive(false);
                }
                if (btn_regresar.activeSelf)
                {
                    btn_regresar.SetActive(false);
                }
                if (btn_recoger.activeSelf)
                {
                    btn_recoger.SetActive(false);
                }
                return;
            }
            // Alive and on a trip. Only an outbound explorer replays offline events and starts the
            // random live events 5 s later; a returning one only gets the per-second tick, which
            // counts down to arrival.
            if (!is_dead && esta_explorando)
            {
                if (!esta_volviendo)
                {
                    add_multiple_events();
                    Invoke("addevent", 5f);
                }
                InvokeRepeating("update_main", 0f, 1f);
            }
            else if (!esta_explorando && !esta_volviendo)
            {
                listo_para_explorar();
            }
            else
            {
                InvokeRepeating("update_main", 0f, 1f);
            }
        }
        update_human_body();
        update_main();
        update_values_text();
        update_description_text();
        update_scrollArea();
        update_btn_leftRight();
        // Runs last so that a locked slot's overlay and hidden buttons override whatever
        // update_main set just before.
        update_lockedOrNot();
    }

    /// <summary>
    /// The -1 moment makes addevent(string,int) log the text without a timestamp. The ^5 and ^2
    /// markers wrap the first line the same way the GradientColor overload of addevent wraps its
    /// text.
    /// </summary>
    void listo_para_explorar()
    {
        reset_datos_explorador();
        addevent("^5" + LoadLanguage.gettext("The further out he go, the better the rewards he will find") + "^2",-1);
        addevent(LoadLanguage.gettext("Make sure you bring him home before he die!"),-1);
    }

    /// <summary>
    /// Clears resetOnStart so that later calls to Starting restore this trip instead of wiping it.
    /// The start time is saved before scheduling, and addevent with invokerandom true reschedules
    /// itself every 4 to 8 s.
    /// </summary>
    void empezar_a_explorar()
    {
        Debug.Log("empezar a explorar");
        resetOnStart = false;
        reset_datos_explorador();
        datetime_empezo_explorar = (int)ConvertTime.convert_seconds(DateTime.Now);

        PlayerPrefs.SetInt("boy_starttime" + ExplorerID, datetime_empezo_explorar);

        esta_explorando = true;
        InvokeRepeating("update_main", 0f, 1f);
        addevent(LoadLanguage.gettext("Comienza la aventura") + "!", true);
        update_human_body();
    }

    /// <summary>
    /// Pending jobs are cancelled first so no queued callback writes loot or damage after the wipe.
    /// Only the current slot's keys are reset, the respawn time is deleted, and ExploradorLogger is
    /// called with true for this slot's log.
    /// </summary>
    void reset_datos_explorador()
    {
        CancelInvoke("addevent");
        CancelInvoke("update_main");

        datetime_empezo_explorar = 0;
        datetime_decidio_regresar = 0;
        datetime_ultimo_login = 0;
        datetime_ultimo_evento = 0;
        PlayerPrefs.SetInt("boy_starttime" + ExplorerID, datetime_empezo_explorar);
        PlayerPrefs.SetInt("boy_returntime" + ExplorerID, 0);
        PlayerPrefs.SetInt("boy_lastlogintime" + ExplorerID, 0);

        PlayerPrefs.SetInt("boy_life" + ExplorerID, 100);
        PlayerPrefs.SetInt("boy_coins" + ExplorerID, 0);
        PlayerPrefs.SetInt("boy_gold" + ExplorerID, 0);
        PlayerPrefs.SetInt("boy_spankys" + ExplorerID, 0);
        PlayerPrefs.SetInt("boy_hollow" + ExplorerID, 0);
        PlayerPrefs.SetInt("boy_radar" + ExplorerID, 0);
        PlayerPrefs.SetInt("boy_dogs" + ExplorerID, 0);
        PlayerPrefs.SetInt("boy_missiles" + ExplorerID, 0);
        PlayerPrefs.SetInt("boy_energy" + ExplorerID, 0);
        energia_explorador = 100;
        boy_coins = 0;
        boy_gold = 0;
        boy_spankys = 0;
        boy_hollow = 0;
        boy_radar = 0;
        boy_dogs = 0;
        boy_missiles = 0;
        boy_energy = 0;
        esta_explorando = false;
        esta_volviendo = false;
        is_dead = false;
        PlayerPrefs.SetInt("boy_isdead" + ExplorerID, 0);
        is_recogerpremio = false;
        PlayerPrefs.SetInt("boy_recogerpremio" + ExplorerID, 0);
        energia_explorador_sprite.color = new Color(0, 1, 0, 1);
        barralife_text.text = "100/100";
        barralife_text.Commit();
        PlayerPrefs.DeleteKey("boy_resucita" + ExplorerID);

        ExploradorLogger.explorator_add_line(string.Empty, true, ExplorerID);
    }

    /// <summary>
    /// Material 0 gets the human texture and material 1 a zombie overlay whose alpha is 0.01 × (100
    /// − life): life 100 gives 0 (hidden), life 40 gives 0.6. A dead explorer gets a fully opaque
    /// overlay and the zombie animation, and each live state sets its own zombie rotation and
    /// running flag.
    /// </summary>
    void update_human_body()
    {
        human_renderer.materials[0].mainTexture = human_textures[(ExplorerID - 1)];
        human_renderer.materials[1].mainTexture = zombie_textures[(ExplorerID - 1)];
        if (!is_dead)
        {
            human_renderer.materials[1].SetColor("_Color", new Color(1f, 1f, 1f, 0.01f * (100 - energia_explorador)));
            if (esta_explorando && !esta_volviendo)
            {
                if (anim && anim.isActiveAndEnabled) { anim.SetBool("isRunning", true); }
                zombieTr.eulerAngles = new Vector3(1, -92, 382);
            }
            else if (esta_explorando && esta_volviendo)
            {
                if (anim && anim.isActiveAndEnabled) { anim.SetBool("isRunning", true); }
                zombieTr.eulerAngles = new Vector3(6, 113, 340);
            }
            else if (!esta_explorando && !esta_volviendo)
            {
                zombieTr.eulerAngles = new Vector3(6, 113, 340);
                if (anim && anim.isActiveAndEnabled) { anim.SetBool("isRunning", false); }
            }
        }
        else
        {
            human_renderer.materials[1].SetColor("_Color", new Color(1f, 1f, 1f, 1f));
            if (anim && anim.isActiveAndEnabled)
            {
                anim.SetBool("isZombie", true);
                anim.SetBool("isRunning", false);
            }
            
        }
    }

    void recuperar_datos_explorador()
    {
        // Missing keys read as 0, which the state checks below treat as "no trip".
        datetime_empezo_explorar = PlayerPrefs.GetInt("boy_starttime" + ExplorerID, 0);
        datetime_decidio_regresar = PlayerPrefs.GetInt("boy_returntime" + ExplorerID, 0);
        datetime_ultimo_login = PlayerPrefs.GetInt("boy_lastlogintime" + ExplorerID, 0);

        int now = (int)ConvertTime.convert_seconds(DateTime.Now);

        // Flags a clock error only when a trip exists and the saved last login is later than the
        // current time.
        if (datetime_ultimo_login > 0 && datetime_empezo_explorar > 0 && datetime_ultimo_login > now)
        {
            addevent("^5" + LoadLanguage.gettext("Time Error!") + "^2",-1);
            errorTime = true;
        }
        // The trip state comes from the timestamps alone: a start time with no return time is
        // outbound, both times mean returning, and anything else is idle.
        if (datetime_empezo_explorar > 0 && datetime_decidio_regresar == 0)
        {
            esta_explorando = true;
            esta_volviendo = false;
        }
        else if (datetime_empezo_explorar > 0 && datetime_decidio_regresar > 0)
        {
            esta_explorando = true;
            esta_volviendo = true;
        }
        else
        {
            esta_explorando = false;
            esta_volviendo = false;
        }
        
        if (PlayerPrefs.GetInt("boy_isdead" + ExplorerID, 0) == 0)
        {
            is_dead = false;
        }
        else
        {
            is_dead = true;
        }
        is_recogerpremio = (PlayerPrefs.GetInt("boy_recogerpremio" + ExplorerID, 0) == 0) ? false : true;
        // update_human_body runs here, before the saved life is read below, so the overlay alpha
        // uses the life value already in memory.
        update_human_body();

        energia_explorador = PlayerPrefs.GetInt("boy_life" + ExplorerID, 0);
        boy_coins = PlayerPrefs.GetInt("boy_coins" + ExplorerID, 0);
        boy_gold = PlayerPrefs.GetInt("boy_gold" + ExplorerID, 0);
        boy_spankys = PlayerPrefs.GetInt("boy_spankys" + ExplorerID, 0);
        boy_hollow = PlayerPrefs.GetInt("boy_hollow" + ExplorerID, 0);
        boy_radar = PlayerPrefs.GetInt("boy_radar" + ExplorerID, 0);
        boy_dogs = PlayerPrefs.GetInt("boy_dogs" + ExplorerID, 0);
        boy_missiles = PlayerPrefs.GetInt("boy_missiles" + ExplorerID, 0);
        boy_energy = PlayerPrefs.GetInt("boy_energy" + ExplorerID, 0);
    }

    /// <summary>
    /// Parameterless form used as the Invoke target. It rolls a random event and schedules the next
    /// one.
    /// </summary>
    void addevent()
    {
        addevent(string.Empty, true);
    }

    void addevent(bool invokerandom)
    {
        addevent(string.Empty, invokerandom);
    }

    /// <summary>
    /// Returns early while a reward waits, while dead or while returning, which ends the
    /// self-scheduling chain. A given text is stamped with the time elapsed since the trip start (0
    /// if there is none). An empty text lets EventoGenerado roll an action and apply its loot and
    /// damage. The next call comes after a random 4 to 8 s.
    /// </summary>
    void addevent(string eventotxt, bool invokerandom)
    {
        if (is_recogerpremio || is_dead || esta_volviendo)
        {
            return;
        }
        int now = (int)ConvertTime.convert_seconds(DateTime.Now);
        int time_eventsecond = now - datetime_empezo_explorar;
        if (datetime_empezo_explorar == 0)
        {
            time_eventsecond = 0;
        }
        
        string eventlogger = string.Empty;
        if (eventotxt != string.Empty)
        {
            eventlogger = secondsToFormatEvents(time_eventsecond) + " " + eventotxt;
        }
        else
        {
            eventlogger = EventoGenerado(time_eventsecond);
        }
        ExploradorLogger.explorator_add_line(eventlogger,ExplorerID);

        update_description_text();
        update_values_text();
        if (invokerandom)
        {
            Invoke("addevent", UnityEngine.Random.Range(4f, 8f));
        }
    }

    /// <summary>
    /// Writes a line that is coloured as a whole, for example GradientColor 3 at moment 65 gives
    /// "^30:01:05' text^2". Unlike the bool overload, it still logs while returning.
    /// </summary>
    void addevent(string eventotxt, int momento_determinado,int GradientColor)
    {
        if (is_recogerpremio || is_dead)
        {
            return;
        }
        string eventlogger = "^"+GradientColor + secondsToFormatEvents(momento_determinado) +" "+ eventotxt+"^2";
        ExploradorLogger.explorator_add_line(eventlogger,ExplorerID);
        update_description_text();

    }

    /// <summary>
    /// A negative moment logs the text with no timestamp. Like the overload above, it does not
    /// refresh the loot counters.
    /// </summary>
    void addevent(string eventotxt, int momento_determinado)
    {
        if (is_recogerpremio || is_dead)
        {
            return;
        }
        string eventlogger = secondsToFormatEvents(momento_determinado) + " " + eventotxt;
        if (momento_determinado < 0)
        {
            eventlogger=eventotxt;
        }
        ExploradorLogger.explorator_add_line(eventlogger,ExplorerID);
        update_description_text();
    }

    /// <summary>
    /// Replays the time since the last login as one event every 10 s, up to 3200 events. For
    /// example, 600 s away gives 60 events. Every event applies its loot and damage, but only the
    /// last 80 are written to the log, or every one once life falls to 3 or less. The loop stops
    /// after an event that drops life to 0 or below.
    /// </summary>
    void add_multiple_events()
    {
        if (is_recogerpremio || is_dead || esta_volviendo)
        {
            return;
        }
        int now = (int)ConvertTime.convert_seconds(DateTime.Now);
        int segundos_por_evento = 10;
        int minimo_eventos_verlog = 80;
        int maximo_eventos = 3200;//3200 eventos * 10 segundos = 32000 segundos = 8 horas y 53 minutos.
        int eventnum = Mathf.FloorToInt((now - datetime_ultimo_login) / segundos_por_evento);
        if (esta_volviendo)
        {
            int delta = datetime_decidio_regresar+Mathf.FloorToInt((datetime_decidio_regresar- datetime_empezo_explorar)/4)-(now);
            eventnum = Mathf.FloorToInt(delta / segundos_por_evento);
        }
        if (eventnum > maximo_eventos)
        {
            eventnum = maximo_eventos;
        }

        for (int i = 0; i < eventnum; i++)
        {
            // Event timestamps continue from the last login's offset into the trip, in steps of 10
            // s.
            int segundo_explorado = datetime_ultimo_login - datetime_empezo_explorar + (i * segundos_por_evento);
            string eventlogger = EventoGenerado(segundo_explorado);
            if (eventnum - i < minimo_eventos_verlog || energia_explorador <= 3)
            {
                ExploradorLogger.explorator_add_line(eventlogger,ExplorerID);

            }
            if (energia_explorador <= 0)
            {
                break;
            }
        }
        // This update_main call spots a death caused by the replayed damage and starts the respawn
        // countdown.
        update_main();
        update_description_text();
        update_values_text();
    }

    /// <summary>
    /// ExplorerActions.random_action receives the trip seconds and the current counters and leaves
    /// its result in the static myLastAction, which the rest of this method reads. Each reward or
    /// damage is added to the line, applied to the matching counter and saved at once. Gold,
    /// spankys, hollow bullets and radar are only collected while outbound.
    /// </summary>
    string EventoGenerado(int segundo_explorado)
    {
        int segundo_actual = boy_spankys + boy_hollow + boy_radar;
        ExplorerActions.random_action(segundo_explorado, boy_coins, boy_gold, boy_energy, segundo_actual, boy_dogs, boy_missiles);

        string eventlogger = secondsToFormatEvents(segundo_explorado)+" "+ExplorerActions.myLastAction.title;
        if(ExplorerActions.myLastAction.coins>0 || ExplorerActions.myLastAction.spankys > 0) {
            Debug.Log("evento:" + eventlogger + " coins:" + ExplorerActions.myLastAction.coins + " Spankys:" + ExplorerActions.myLastAction.spankys);
        }

        if (ExplorerActions.myLastAction.coins > 0)
        {
            // Random.Range with ints excludes the upper bound, so a coin value of 10 gives 1 to 9,
            // while a value of 1 gives exactly 1. The same applies to damage, gold, dogs and
            // missiles below.
            int minmoney = UnityEngine.Random.Range(1, ExplorerActions.myLastAction.coins);
            boy_coins += minmoney;
            eventlogger = eventlogger + ".^5" + LoadLanguage.gettext("Que suerte! he encontrado Dinero") + ":" + minmoney + "^2";
            PlayerPrefs.SetInt("boy_coins" + ExplorerID, boy_coins);
        }
        if (ExplorerActions.myLastAction.damageMax > 0)
        {
            int damage = UnityEngine.Random.Range(1, ExplorerActions.myLastAction.damageMax);
            // Damage is halved while returning, rounding down: 7 becomes 3, and 1 becomes 0.
            if (esta_volviendo)
            {
                damage = Mathf.FloorToInt(damage * 0.5f);
            }
            eventlogger = eventlogger + ".^5" + LoadLanguage.gettext("Sufro") + " " + damage +" "+ LoadLanguage.gettext("damage")+ "^2";

            energia_explorador -= damage;
            PlayerPrefs.SetInt("boy_life" + ExplorerID, energia_explorador);
        }
        if (ExplorerActions.myLastAction.gold > 0 && !esta_volviendo)
        {
            int mingold = UnityEngine.Random.Range(1, ExplorerActions.myLastAction.gold);
            eventlogger = eventlogger + ".^5" + LoadLanguage.gettext("He encontrado Oro") + " " + mingold +"^2";
            boy_gold += mingold;
            PlayerPrefs.SetInt("boy_gold" + ExplorerID, boy_gold);
        }
        if (ExplorerActions.myLastAction.spankys > 0 && !esta_volviendo)
        {
            int minspankys = ExplorerActions.myLastAction.spankys;
            eventlogger = eventlogger + ".^5" + LoadLanguage.gettext("He encontrado Spankys") +" "+ minspankys+"^2";
            boy_spankys += minspankys;
            PlayerPrefs.SetInt("boy_spankys" + ExplorerID, boy_spankys);
        }
        if (ExplorerActions.myLastAction.bullets > 0 && !esta_volviendo)
        {
            int minhollows = ExplorerActions.myLastAction.bullets;
            eventlogger = eventlogger + ".^5" + LoadLanguage.gettext("He encontrado Hollow Bullets") +" "+ minhollows + "^2";
            boy_hollow += minhollows;
            PlayerPrefs.SetInt("boy_hollow" + ExplorerID, boy_hollow);
        }
        if (ExplorerActions.myLastAction.radar > 0 && !esta_volviendo)
        {
            int radar = ExplorerActions.myLastAction.radar;
            eventlogger = eventlogger + ".^5" + LoadLanguage.gettext("He encontrado Celulas de Radar") + " " + radar + "^2";
            boy_radar += radar;
            PlayerPrefs.SetInt("boy_radar" + ExplorerID, boy_radar);
        }
        if (ExplorerActions.myLastAction.dogs > 0)
        {
            int mindogs = UnityEngine.Random.Range(1, ExplorerActions.myLastAction.dogs);
            eventlogger = eventlogger + ".^5" + LoadLanguage.gettext("He encontrado Perros de ayuda") + " " + mindogs +"^2";
            boy_dogs += mindogs;
            PlayerPrefs.SetInt("boy_dogs" + ExplorerID, boy_dogs);
        }
        if (ExplorerActions.myLastAction.missil > 0)
        {
            int minmissiles = UnityEngine.Random.Range(1, ExplorerActions.myLastAction.missil);
            eventlogger = eventlogger + ".^5" + LoadLanguage.gettext("He encontrado Misiles de Bazooka") + " " + minmissiles +"^2";
            boy_missiles += minmissiles;
            PlayerPrefs.SetInt("boy_missiles" + ExplorerID, boy_missiles);
        }
        // Energy always adds exactly 1, whatever value the action holds.
        if (ExplorerActions.myLastAction.energy > 0)
        {
            int mincorazones = 1;
            eventlogger = eventlogger + ".^5" + LoadLanguage.gettext("He encontrado Energia") + " " + mincorazones + "^2";
            boy_energy += mincorazones;
            PlayerPrefs.SetInt("boy_energy" + ExplorerID, boy_energy);
        }
        return eventlogger;
    }

    /// <summary>
    /// Rebuilds the log text for the current slot and sizes the scroll content to the measured text
    /// height, at least 20. It jumps to the bottom only when the reader was near the end
    /// (update_scroll) or the content is shorter than 80, so a reader scrolled back through the log
    /// stays where they are.
    /// </summary>
    void update_description_text()
    {
            string text = ExploradorLogger.loggertxt(ExplorerID);
            descriptionexploration_text.text = text;
            descriptionexploration_text.Commit();

            if (myscrollarea.isActiveAndEnabled)
            {
              float height = descriptionexploration_text.GetEstimatedMeshBoundsForString(text).size.y;
             myscrollarea.ContentLength = Mathf.Max(20, height);
               if(update_scroll || myscrollarea.ContentLength < 80)  myscrollarea.SetScrollPercentWithoutEvent(1);
            }
    }

    /// <summary>
    /// Like update_description_text, but always jumps to the bottom without touching the text. It
    /// is used on window open and slot load.
    /// </summary>
    void update_scrollArea()
    {
        if (myscrollarea.isActiveAndEnabled)
        {
            string text = ExploradorLogger.loggertxt(ExplorerID);

            float height = descriptionexploration_text.GetEstimatedMeshBoundsForString(text).size.y;
            myscrollarea.ContentLength = Mathf.Max(20,height);
            myscrollarea.SetScrollPercentWithoutEvent(1);
        }
    }

    /// <summary>
    /// A scroll position above 0.8 counts as "at the end" and re-enables auto-scroll for new lines.
    /// </summary>
    void check_scroll()
    {
        if (myscrollarea.isActiveAndEnabled)
        {
            if (myscrollarea.Value > 0.8f)
            {
                update_scroll = true;
            }
            else
            {
                update_scroll = false;
            }
        }
    }

    /// <summary>
    /// Per-second tick. It updates the title, the buttons and the life bar for the current state,
    /// finishes the return when the countdown ends, and handles death and respawn.
    /// </summary>
    void update_main()
    {
        

        int now = (int)ConvertTime.convert_seconds(System.DateTime.Now);
        int delta = now - datetime_empezo_explorar;
        if (esta_explorando && esta_volviendo == false)
        {
            maintitle_text.text = LoadLanguage.gettext("Explorando durante") + " " + secondsToFormatTitle(delta);

            if (btn_explorar.activeSelf)
            {
                btn_explorar.SetActive(false);
            }
            if (!btn_regresar.activeSelf)
            {
                btn_regresar.SetActive(true);
            }
            if (btn_recoger.activeSelf)
            {
                btn_recoger.SetActive(false);
            }
        }
        else if (esta_explorando && esta_volviendo)
        {
            // Arrival time is the return time plus an eighth of the outbound time. With start 1000
            // and return 1800, 800 / 8 = 100, so arrival is at 1900, and at now 1850 the title
            // shows 0:00:50'.
            int delta2 = datetime_decidio_regresar + Mathf.FloorToInt((datetime_decidio_regresar - datetime_empezo_explorar) / 8) - (now);
            maintitle_text.text = LoadLanguage.gettext("Regresando en") + " " + secondsToFormatTitle(delta2);
            if (delta2 <= 0)
            {
                CancelInvoke("update_main");
                maintitle_text.text = LoadLanguage.gettext("Has llegado a salvo!");
                maintitle_text.Commit();

                
                // This is logged before is_recogerpremio is set because addevent returns early
                // once that flag is on. The moment now − start + delta2 equals arrival time −
                // start.
                addevent(LoadLanguage.gettext("Por fin he llegado, creia que no llegaria nunca"),((now - datetime_empezo_explorar) +delta2));
                is_recogerpremio = true;
                PlayerPrefs.SetInt("boy_recogerpremio" + ExplorerID, 1);
                esta_explorando = false;
                esta_volviendo = false;
                update_human_body();
                if (btn_explorar.activeSelf)
                {
                    btn_explorar.SetActive(false);
                }
                if (btn_regresar.activeSelf)
                {
                    btn_regresar.SetActive(false);
                }
                if (!btn_recoger.activeSelf)
                {
                    btn_recoger.SetActive(true);
                }
            } else
            {
                if (btn_explorar.activeSelf)
                {
                    btn_explorar.SetActive(false);
                }
                if (btn_regresar.activeSelf)
                {
                    btn_regresar.SetActive(false);
                }
                if (btn_recoger.activeSelf)
                {
                    btn_recoger.SetActive(false);
                }
            }
        } else if (!esta_explorando && !esta_volviendo)
        {
            // Arrived and waiting: both jobs stop and only the collect button shows, until
            // recoger_recompensas resets the slot.
            if (is_recogerpremio && !is_dead)
            {
                CancelInvoke("update_main");
                CancelInvoke("addevent");
                maintitle_text.text = LoadLanguage.gettext("Has llegado a salvo!");
                if (btn_explorar.activeSelf)
                {
                    btn_explorar.SetActive(false);
                }
                if (btn_regresar.activeSelf)
                {
                    btn_regresar.SetActive(false);
                }
                if (!btn_recoger.activeSelf)
                {
                    btn_recoger.SetActive(true);
                }
            } else if (!is_recogerpremio && !is_dead)
            {
                maintitle_text.text = LoadLanguage.gettext("Esperando a salir");
                if (!btn_explorar.activeSelf)
                {
                    btn_explorar.SetActive(true);
                }
                if (btn_regresar.activeSelf)
                {
                    btn_regresar.SetActive(false);
                }
                if (btn_recoger.activeSelf)
                {
                    btn_recoger.SetActive(false);
                }
            }
        }
        // Bar width is 255 × life / 100 in integer maths, at least 1: life 40 gives 102, life 33
        // gives 84, and zero or negative life gives 1.
        energia_explorador_sprite.dimensions = new Vector2(Mathf.Max(1, (int)(255 * energia_explorador / 100)), 32);
        barralife_text.text = energia_explorador + "/100";
        barralife_text.Commit();

        if (energia_explorador <= 0)
        {
            energia_explorador_sprite.color = new Color(1, 0, 0, 1);
            maintitle_text.text = LoadLanguage.gettext("Has muerto por el camino!");
            if (!btn_close.activeSelf)
            {
                btn_close.SetActive(true);
            }
            if (btn_explorar.activeSelf)
            {
                btn_explorar.SetActive(false);
            }
            if (btn_regresar.activeSelf)
            {
                btn_regresar.SetActive(false);
            }
            if (btn_recoger.activeSelf)
            {
                btn_recoger.SetActive(false);
            }
            // Runs once per death. It persists the dead flag, drops any pending reward, stops
            // random events, and saves a respawn time 30 s from now.
            if (!is_dead)
            {
                is_dead = true;
                anim.SetBool("isZombie", true);
                anim.SetBool("isRunning", false);
                CancelInvoke("addevent");
                PlayerPrefs.SetInt("boy_isdead" + ExplorerID, 1);
                is_recogerpremio = false;
                PlayerPrefs.SetInt("boy_recogerpremio" + ExplorerID, 0);

                int timespawntimer = (int)ConvertTime.convert_seconds(DateTime.Now.AddSeconds(30f));
                PlayerPrefs.SetInt("boy_resucita" + ExplorerID, timespawntimer);

                if (DeadHunter.sendGA)
                {
                }
            }
        }
        else
        {
            energia_explorador_sprite.color = new Color(0, 1, 0, 1);
            if (anim.isActiveAndEnabled) { anim.SetBool("isZombie", false); }
        }

        // Respawn countdown. With the respawn time at T+30 and now at T+12, the title shows 18
        // seconds. At 0 or less, the slot is wiped and Starting brings back a fresh idle explorer
        // in the same slot.
        if (is_dead)
        {
            int time_to_respawn = PlayerPrefs.GetInt("boy_resucita" + ExplorerID, 0) - now;
            if (time_to_respawn > 0)
            {
                maintitle_text.text = LoadLanguage.gettext("Proximo explorador en") + " " + time_to_respawn + " " + LoadLanguage.gettext("segundos");
                maintitle_text.Commit();
            }else
            {
                reset_datos_explorador();
                Starting();
            }
        }

        maintitle_text.Commit();
    }

    /// <summary>
    /// For each counter, a positive value shows the number with a fully opaque icon, and zero shows
    /// empty text with the icon at 25% alpha.
    /// </summary>
    void update_values_text()
    {
        if (boy_coins > 0)
        {
            valuetxt_coins.text = "" + boy_coins;
            icon_money.color = new Color(1, 1, 1, 1f);
        }
        else
        {
            valuetxt_coins.text = string.Empty;
            icon_money.color = new Color(1, 1, 1, 0.25f);
        }

        valuetxt_coins.Commit();

        if (boy_gold > 0)
        {
            valuetxt_gold.text = "" + boy_gold;
            icon_gold.color = new Color(1, 1, 1, 1f);
        }
        else
        {
            valuetxt_gold.text = string.Empty;
            icon_gold.color = new Color(1, 1, 1, 0.25f);
        }

        valuetxt_gold.Commit();

        if (boy_spankys > 0)
        {
            valuetxt_spankys.text = "" + boy_spankys;
            icon_spankys.color = new Color(1, 1, 1, 1f);
        }
        else
        {
            valuetxt_spankys.text = string.Empty;
            icon_spankys.color = new Color(1, 1, 1, 0.25f);
        }

        valuetxt_spankys.Commit();
        if (boy_hollow > 0)
        {
            valuetxt_hollow.text = "" + boy_hollow;
            icon_hollow.color = new Color(1, 1, 1, 1f);
        }
        else
        {
            valuetxt_hollow.text = string.Empty;
            icon_hollow.color = new Color(1, 1, 1, 0.25f);
        }

        valuetxt_hollow.Commit();
        if (boy_radar > 0)
        {
            valuetxt_radar.text = "" + boy_radar;
            icon_radar.color = new Color(1, 1, 1, 1f);
        }
        else
        {
            valuetxt_radar.text = string.Empty;
            icon_radar.color = new Color(1, 1, 1, 0.25f);
        }

        valuetxt_radar.Commit();
        if (boy_dogs > 0)
        {
            valuetxt_dogs.text = "" + boy_dogs;
            icon_dogs.color = new Color(1, 1, 1, 1f);
        }
        else
        {
            valuetxt_dogs.text = string.Empty;
            icon_dogs.color = new Color(1, 1, 1, 0.25f);
        }

        valuetxt_dogs.Commit();
        if (boy_missiles > 0)
        {
            valuetxt_missiles.text = "" + boy_missiles;
            icon_missiles.color = new Color(1, 1, 1, 1f);
        }
        else
        {
            valuetxt_missiles.text = string.Empty;
            icon_missiles.color = new Color(1, 1, 1, 0.25f);
        }

        valuetxt_missiles.Commit();
        if (boy_energy > 0)
        {
            valuetxt_energy.text = "" + boy_energy;
            icon_energy.color = new Color(1, 1, 1, 1f);
        }
        else
        {
            valuetxt_energy.text = string.Empty;
            icon_energy.color = new Color(1, 1, 1, 0.25f);
        }

        valuetxt_energy.Commit();
    }

   
    private void Update()
    {
    }
  
    /// <summary>
    /// Refreshes every ui_consumibles instance in the scene after a consumable count has been
    /// saved.
    /// </summary>
    void update_consumibles_ui()
    {
        ui_consumibles[] UIConsumibles = FindObjectsOfType<ui_consumibles>() as ui_consumibles[];
        foreach (ui_consumibles eachuic in UIConsumibles)
        {
            if (eachuic)
            {
                eachuic.update_values();
            }
        }
    }

    /// <summary>
    /// Pays the trip's loot into the game's stores and then resets the slot, reloads it and closes
    /// the window. Coins and gold go through the scene's moneycontrol and goldcontrol, and are only
    /// added if that object is found. Consumables are read, increased and saved through
    /// SaveLoadData.
    /// </summary>
    public void recoger_recompensas()
    {
        if (boy_coins > 0)
        {
            moneycontrol mycoinscont = FindObjectOfType<moneycontrol>() as moneycontrol;
            if (mycoinscont)
            {
                mycoinscont.sumacoins(boy_coins, true);
            }
            if (DeadHunter.sendGA)
            {
            }
        }
        if (boy_gold > 0)
        {
            goldcontrol mygoldcont = FindObjectOfType<goldcontrol>() as goldcontrol;
            if (mygoldcont)
            {
                mygoldcont.sumacoins(boy_gold, true);
            }
            if (DeadHunter.sendGA)
            {
            }
        }
        if (boy_hollow > 0)
        {
            int myhollows = SaveLoadData.loadInt("bullets_hollow", 0);
            myhollows += boy_hollow;
            SaveLoadData.saveInt("bullets_hollow", myhollows, false);
            update_consumibles_ui();
            if (DeadHunter.sendGA)
            {
            }
        }
        if (boy_dogs > 0)
        {
            int mydogs = SaveLoadData.loadInt("dogs_received", 0);
            mydogs += boy_dogs;
            SaveLoadData.saveInt("dogs_received", mydogs, false);
            update_consumibles_ui();
            if (DeadHunter.sendGA)
            {
            }
        }
        if (boy_missiles > 0)
        {
            int mymissiles = SaveLoadData.loadInt("missiles", 0);
            mymissiles += boy_missiles;
            SaveLoadData.saveInt("missiles", mymissiles, true);
            update_consumibles_ui();
            if (DeadHunter.sendGA)
            {
            }
        }
        if (boy_radar > 0)
        {
            int myradar = SaveLoadData.loadInt("radarcells", 0);
            myradar += boy_radar;
            SaveLoadData.saveInt("radarcells", myradar, false);
            update_consumibles_ui();

            if (DeadHunter.sendGA)
            {
            }
        }
        if (boy_spankys > 0)
        {
            int myspankys = SaveLoadData.loadInt("spankys", 0);
            myspankys += boy_spankys;
            SaveLoadData.saveInt("spankys", myspankys, false);
            update_consumibles_ui();
            if (DeadHunter.sendGA)
            {
            }
        }
        if (boy_energy > 0)
        {
            HeartsControl myheartscontrol = FindObjectOfType<HeartsControl>() as HeartsControl;
            if (myheartscontrol)
            {
                // Hearts beyond maxHearts are also added to the "heartGift" count. With 3 of 5
                // hearts and 4 gained, rest = 4 − (5 − 3) = 2 and heartGift rises by 2, while
                // update_hearts still gets the full 4.
                if (myheartscontrol.actual_hearts + boy_energy <= myheartscontrol.maxHearts)
                {
                    myheartscontrol.update_hearts(boy_energy);
                }
                else
                {
                    int rest = boy_energy - (myheartscontrol.maxHearts - myheartscontrol.actual_hearts);
                    int heart_taken = Mathf.Max(0, PlayerPrefs.GetInt("heartGift", 0));
                    heart_taken = heart_taken + rest;
                    myheartscontrol.update_hearts(boy_energy);
                    PlayerPrefs.SetInt("heartGift", heart_taken);
                }
            }
            if (DeadHunter.sendGA)
            {
            }
        }
        if (DeadHunter.sendGA)
        {
            int time_traveled = Mathf.FloorToInt((((int)ConvertTime.convert_seconds(DateTime.Now) - datetime_empezo_explorar) / 60));
        }
        reset_datos_explorador();
        Starting();
        close();
    }

    /// <summary>
    /// Only an outbound explorer can be called back. Setting esta_volviendo makes the next
    /// scheduled addevent return early, which ends the random events. The saved return time starts
    /// the arrival countdown in update_main straight away.
    /// </summary>
    public void regresar()
    {
        if (esta_explorando && !esta_volviendo)
        {
            addevent("^5"+LoadLanguage.gettext("Vuelvo a casa!")+"^2",-1);
            esta_volviendo = true;
            datetime_decidio_regresar = (int)ConvertTime.convert_seconds(DateTime.Now);
            PlayerPrefs.SetInt("boy_returntime" + ExplorerID, datetime_decidio_regresar);

            update_human_body();
            update_main();
        }
    }

    /// <summary>
    /// Reverses OpenMainWindow: hides the window, shows the banner, clears the UI-open flag and
    /// restarts the banner's run animation.
    /// </summary>
    public void close()
    {
        mainWindow.SetActive(false);
        obj_banner.SetActive(true);
        DeadHunter.is_ui_window_opened = false;
        if (anim_banner.isActiveAndEnabled)
        {
            anim_banner.SetBool("isRunning", true);
        }
    }

    /// <summary>
    /// A 30-second countdown kept in "chkNE" plus the ID, so it resumes from the saved value. Each
    /// call takes one second off, shows the rest and schedules itself again a second later. At 0 it
    /// wipes the slot and calls Starting.
    /// </summary>
    void check_enviar_nuevo_explorador()
    {
        int myespera = PlayerPrefs.GetInt("chkNE" + ExplorerID, 30);
        if (myespera > 0)
        {
            myespera--;
            PlayerPrefs.SetInt("chkNE" + ExplorerID, myespera);
            Invoke("check_enviar_nuevo_explorador", 1f);
            maintitle_text.text = LoadLanguage.gettext("Proximo explorador en") + " " + myespera + " " + LoadLanguage.gettext("segundos");
            maintitle_text.Commit();
        }
        else
        {
            reset_datos_explorador();
            Starting();
        }
    }

    /// <summary>
    /// Formats seconds as H:MM:SS followed by an apostrophe: 3725 gives hours 1, minutes 2, seconds
    /// 5, so "1:02:05'".
    /// </summary>
    string secondsToFormatTitle(int segundos)
    {
        int hours = Mathf.FloorToInt(segundos / 3600);
        int minutes = Mathf.FloorToInt((segundos - (hours * 3600)) / 60);
        int seconds = Mathf.FloorToInt((segundos - ((hours * 3600) + (minutes * 60))));

        return hours.ToString("D1") + ":" + minutes.ToString("D2") + ":" + seconds.ToString("D2") + "'";
    }

    /// <summary>
    /// Same format as secondsToFormatTitle, used for the timestamps at the start of log lines.
    /// </summary>
    string secondsToFormatEvents(int segundos)
    {
        int hours = Mathf.FloorToInt(segundos / 3600);
        int minutes = Mathf.FloorToInt((segundos - (hours * 3600)) / 60);
        int seconds = Mathf.FloorToInt((segundos - ((hours * 3600) + (minutes * 60))));

        return hours.ToString("D1") + ":" + minutes.ToString("D2") + ":" + seconds.ToString("D2") + "'";
    }
}
