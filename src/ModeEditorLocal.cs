/*
 * A Unity level editor for one locally stored mission: it loads the mission from the static
 * LoadMission data, lets the user draw a walking path of up to five spawn boxes for each zombie or
 * human and tune that character's timings, places the player or a helicopter route, and writes
 * everything back through ServerMaps. Start runs the setup in a fixed order with staggered Invoke
 * calls: Starting1, then create_spawns, then ResetAll, then open_mission. OnFingerUp and the UI
 * button handlers drive editing through a set of "_selected" fields that hold the character being
 * edited. save_character_line copies those fields into about a dozen parallel "_final" lists. Each
 * of those lists is indexed in step with uniqueIDs, so every insert and every RemoveAt must touch
 * all of them at the same index. create_mission_file checks the scene, serialises those lists in
 * uniqueIDs order and returns to the ServerMaps scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ModeEditorLocal : MonoBehaviour
{
    /// <summary>
    /// Current step of the editing flow. It is handed to mypanelinfo.update_instructions, which
    /// picks the on-screen hint for that step.
    /// </summary>
    public type_status status = type_status.cero;
    public EditorPanelInfo mypanelinfo;
    createmutantes mycreatemutantes;
    CameraTouchActions mytouchactions;
   
    /// <summary>
    /// Editor steps that status can take. Several are set only to choose an instruction text and
    /// are never tested by the code here.
    /// </summary>
    public enum type_status
    {
        cero,
        inicio,
        nuevamision,
        esperandonuevozombie,
        nuevozombie,
        puntoinicial,
        otrospuntos,
        maximopuntos,
        panel_general_abierto,
        panel_player_abierto,
        guardando_mision,
        guardando_zombie,
        zombie_actualizado,
        zombie_seleccionado,
        zombie_eliminado,
        changespeed,
        changestatus
    }

	//Inicio grafica
	Transform[] spawns;
	/// <summary>
	/// Template box that create_spawns clones once per child of the scene's "spawns" object. Its
	/// clones fill the spawns array, which every path index in this class points into.
	/// </summary>
	public GameObject boxspawn;
	/// <summary>
	/// Template for the numbered start marker placed above the first point of each saved character.
	/// Tapping one of these markers (layer 17) selects that character for editing.
	/// </summary>
	public GameObject boxspawn_character;
    public Transform spawn_container;
    /// <summary>
    /// Box and line colours. The zombie pair and the human pair hold the same colours, so a
    /// selected path looks like a saved one of the same kind.
    /// </summary>
    Color BoxColorDefault = Color.white;
    Color BoxColorZombieSelected = Color.red;
    Color BoxColorHumanSelected = Color.green;
    Color BoxColorZombie = Color.red;
    Color BoxColorHuman = Color.green;
	/// <summary>
	/// Preview camera for the character being edited. disable_cam_character parks it far away at
	/// (1000,1000,1000) instead of disabling it.
	/// </summary>
	public Camera CamCharacter;
    /// <summary>
    /// Pan and fly camera component. Starting1 looks it up again with FindObjectOfType,
    /// OnFingerDown switches it off and OnFingerUp switches it back on.
    /// </summary>
    public CameraTouchActions CamEditorTBPan;
    GameObject selected;

    //Mission data
    bool creating_new_zombie_state = false; 
    /// <summary>
    /// Map number. ResetAll derives it from the scene name, but open_mission then overwrites it
    /// with LoadMission.mission_map. That value picks the fog prefab, limits the tutorial to map 1
    /// and is written into the saved file.
    /// </summary>
    int mapa_id;
 
    int reward;
    /// <summary>
    /// Recommended power, taken from the loaded mission and written back unchanged by
    /// create_mission_file.
    /// </summary>
    int rec_power;
    /// <summary>
    /// Number of zombies the mission requires. When zombies exist,
    /// update_zombies_objetive_and_humans keeps it between 1 and total_zombies.
    /// </summary>
    int zombies_objetive = 0;
    int total_zombies = 0;
    /// <summary>
    /// Human deaths allowed. update_zombies_objetive_and_humans keeps it between 1 and the number
    /// of humans, or at 0 when there are no humans.
    /// </summary>
    int humans_permitted = 0;
    int total_humans = 0;

  

    int unlock_nexttype;
    int unlock_nextmap;
  
    string scenename;

    // Player setting
    int helicopter = 0;
    /// <summary>
    /// Helicopter flight time in seconds, shown with an "s" suffix. A value of 0 makes
    /// draw_helicopter_line take the time from the path's animator. The +/- buttons keep it between
    /// 10 and 140.
    /// </summary>
    int helicopterTime = 0;
    /// <summary>
    /// Shift of the player box along the spawn's X or Z axis. update_posPlayer replaces it with the
    /// shift actually applied after clamping.
    /// </summary>
    float posOffset = 0.0f;
    /// <summary>
    /// Player camera angles in degrees, with x as pitch and y as yaw. updateRotationPlayer limits
    /// both to each spawn's allowed range.
    /// </summary>
    Vector3 PlayerRotation = Vector3.zero;
    /// <summary>
    /// Index into spawnplayervalues. The position buttons wrap it around at both ends.
    /// </summary>
    int PlayerPosId = 0;
    /// <summary>
    /// Weather key. change_weather cycles it, and the same string is passed to LoadLanguage.gettext
    /// for display.
    /// </summary>
    string weather = "default";

    // Arma cedida
    int arma_cedida_id = 0;
    int power_status_arma_cedida = 0;
    int capacity_status_arma_cedida = 0;
    int stability_status_arma_cedida = 0;
    int zoom_status_arma_cedida = 0;

    //Character creator
    public SpawnPlayerValues[] spawnplayervalues;
    /// <summary>
    /// Player marker. Starting1 detaches it from its parent, and update_posPlayer and
    /// updateRotationPlayer then set its world position and angles directly.
    /// </summary>
    public Transform boxPlayerEditor;

    /// <summary>
    /// Kind of character being edited: true for a zombie, false for a human. It drives colours,
    /// line offsets and which parameter rows appear. clean_temp resets it to false.
    /// </summary>
    public bool iszombie = true;
    /// <summary>
    /// Ids of the saved characters. The position of an id in this list is the index used for that
    /// character in every "_final" list and in the object lists below.
    /// </summary>
    public List<int> uniqueIDs = new List<int>();
    /// <summary>
    /// Id of the character being edited. If uniqueIDs already contains it, save_character_line
    /// overwrites that entry; otherwise it appends a new character.
    /// </summary>
    public int uniqueID_selected = 0;
    /// <summary>
    /// Highest id handed out so far. It goes up once per loaded character and once per newly saved
    /// character, and deleting a character never lowers it, so ids stay unique within a session.
    /// </summary>
    int counter = 0;
    public Transform ui_character_created_container;
    public Transform ui_downleft_menu_ref;
    public Transform lineRenderer_container;
    public Transform box_initials_spawn_container;
    public Transform ui_middleleft_menu_container;
    public Transform ui_upper_left_ref;
    public Transform ui_downright_ref;
    /// <summary>
    /// Two-state flag for the character list position. show_hide_characters_list flips it each time
    /// it moves the list.
    /// </summary>
    bool ui_menu_character_replegado = false;
  
 
    /// <summary>
    /// Mission name saved with the file. It starts as the loaded description and is replaced by the
    /// text input at save time when that input is not empty.
    /// </summary>
    private string nombremision = string.Empty;
    /// <summary>
    /// Template line that is cloned once per character path, both for loaded characters and for the
    /// path being edited.
    /// </summary>
    public LineRenderer lineRendererTemplate;
    /// <summary>
    /// Line that shows the selected helicopter route, sampled at 50 points by draw_helicopter_line.
    /// </summary>
    public LineRenderer lineRendererHelicoptero;
    public HelicopterController myhelicoptero;
   

    /// <summary>
    /// Start spawn index of each saved character.
    /// </summary>
    List<int> initialpositionsID = new List<int>();
    /// <summary>
    /// Final spawn index of each saved character. It is 0 when the path has only a start point;
    /// every reader treats 0 as "no point".
    /// </summary>
    List<int> objetiveposition = new List<int>();


    /// <summary>
    /// Up to three waypoints between start and final point, stored as spawn indices. A value of 0
    /// means the slot is empty, and readers skip it.
    /// </summary>
    List<int> intermedio_points_1 = new List<int>();
    List<int> intermedio_points_2 = new List<int>();
    List<int> intermedio_points_3 = new List<int>();


    /// <summary>
    /// Per-character type: 0 is a human and 1 to 4 are zombie states. The next lists hold the body
    /// prefab id and the objective flag.
    /// </summary>
    List<int> typehuman_final = new List<int>();
    List<int> body_final = new List<int>();
    List<int> isobjetive_final = new List<int>();
    /// <summary>
    /// Facing angle in degrees around Y for each saved character.
    /// </summary>
    List<float> initial_rotation_final = new List<float>();


    /// <summary>
    /// Walking speed, and the delay before the character starts walking, for each saved character.
    /// </summary>
    List<float> initial_speed_final = new List<float>();
    List<float> initial_starttowalk_final = new List<float>();


    /// <summary>
    /// Wait times at the three waypoints, and the time-to-up value used by zombie states 3 and 4.
    /// </summary>
    List<float> initial_waittime1_final = new List<float>();
    List<float> initial_waittime2_final = new List<float>();
    List<float> initial_waittime3_final = new List<float>();
    List<float> timetoup_final = new List<float>();



    /// <summary>
    /// Start marker boxes, in the same order as uniqueIDs. OnFingerUp maps a tapped marker to its
    /// character through this order.
    /// </summary>
    List<GameObject> initialboxspawn;
    public GameObject ui_character_created_template;
    /// <summary>
    /// Buttons in the character list, in the same order as uniqueIDs. Each holds an EditorCharacter
    /// that carries the character's id.
    /// </summary>
    public List<GameObject> ui_characters_created;
    public tk2dUIScrollableArea ui_contentzombies_scrollArea;
    /// <summary>
    /// Saved path lines and saved character instances, both in uniqueIDs order. delete_character
    /// destroys the entries it removes.
    /// </summary>
    public List<GameObject> lineRenderersFinal;
    public List<GameObject> character_saved;


    /// <summary>
    /// Spawn indices of the path being edited, at most five. The first entry is the start point and
    /// the last entry is the final point.
    /// </summary>
    public List<int> points_selected = new List<int>();
    /// <summary>
    /// Spawn box objects matching points_selected one to one. They are recoloured while selected
    /// and are never destroyed here.
    /// </summary>
    public List<GameObject> box_points_selected;
    /// <summary>
    /// Line for the path being edited. clean_temp destroys whatever this field points to, so the
    /// save code clears it once the line has been moved into lineRenderersFinal.
    /// </summary>
    public LineRenderer lineRendererSelected;
    /// <summary>
    /// Preview character for the path being edited. Like the line, save code moves it into
    /// character_saved and clears the field before clean_temp runs.
    /// </summary>
    public GameObject zombie_character_selected;
    /// <summary>
    /// Type of the edited character: 0 for a human, 1 to 4 for zombie states.
    /// </summary>
    int type_body_selected;
    /// <summary>
    /// Body id. Ids 2 to 8 are regular bodies; ids from 21 up to DeadHunter.ultimo_id_superzombie
    /// are special ones and may be locked.
    /// </summary>
    int id_body_selected;
    int is_objetive_selected;
    /// <summary>
    /// Default facing of a new character; clean_temp restores this value.
    /// </summary>
    float initial_rotation_selected = 180.0f;
    float initial_speed_selected;
    float initial_starttowalk_selected;
    float initial_waittime1_selected, initial_waittime2_selected, initial_waittime3_selected;
    float timetoup_selected;
    /// <summary>
    /// Text meshes for the parameter values; check_ui_character rewrites them after each change.
    /// </summary>
    public tk2dTextMesh initialspeed_text, initialstarttowalk_text, waittime1_text, waittime2_text, waittime3_text, timetoup_text;
    public tk2dTextMesh humans_permitted_text;
    public tk2dTextMesh weather_text;
    public tk2dTextMesh helicopterTime_text;


    /// <summary>
    /// Panels for character parameters, player parameters and the character list.
    /// </summary>
    public GameObject ui_character_parameters;
    public GameObject ui_player_parameters;
    public GameObject ui_zombielist_parameters;


    public GameObject ui_player_player_subpanel;
    public GameObject ui_player_helicopter_subpanel;
    /// <summary>
    /// Remember whether the character panel and the player panel are shown, so that the toggle
    /// handlers know which way to switch.
    /// </summary>
    bool ui_character_parameters_visible = false;
    bool ui_player_parameters_visible = false;
    public GameObject ui_character_zombiestatus;
    public GameObject ui_character_initialspeed;
    public GameObject ui_character_initialwaittime;
    public GameObject ui_character_waittime1;
    public GameObject ui_character_waittime2;
    public GameObject ui_character_waittime3;
    public GameObject ui_character_starttoup;
    /// <summary>
    /// Save-mission button parts. activate_bnt_savemission and deactivate_bnt_savemission toggle
    /// its collider and fade its sprite and text.
    /// </summary>
    public GameObject ui_btn_savemission;
    public BoxCollider ui_btn_savemission_collider;
    public tk2dSlicedSprite ui_btn_savemission_sprite;
    public tk2dTextMesh ui_btn_savemission_text_sprite;

    public Transform contentbrowser;

    public tk2dUIScrollableArea ui_contentbrowser_scrollArea;
    public GameObject btn_filename_template;
    public List<UnityEngine.GameObject> content_filenames_obj;
    public string filename_selected;


    /// <summary>
    /// Per-zombie path length and estimated time, filled by create_zombies_times from the loaded
    /// mission.
    /// </summary>
    List<float> zombies_distances_objetivo;
    List<float> zombies_tiempo_objetivo;

    public tk2dUITextInput textinput;

    /// <summary>
    /// Loading overlay. Awake shows it, and open_mission hides it once the scene is built.
    /// </summary>
    public GameObject loading_obj;
    public tk2dTextMesh loading_text;
    /// <summary>
    /// Alpha given to every "_RenderBehindColor" set here.
    /// </summary>
    float alphacolor = 0.35f;

    /// <summary>
    /// Template for the label marker placed over a spawn box that carries waypoint labels such as
    /// "3B".
    /// </summary>
    public GameObject ui_puntosintermedio_template;


    /// <summary>
    /// Special body ids (21 and up) the user may save. check_zombies_blocked fills this list.
    /// </summary>
    private List<int> superzombies_permitted;
    /// <summary>
    /// Lock icon shown when the chosen special body is not permitted.
    /// </summary>
    public GameObject ui_candado_superzombie;


    /// <summary>
    /// Save-character button that check_if_zombie_blocked fades and disables for a locked body.
    /// </summary>
    public tk2dBaseSprite btn_savezombie;
    public GameObject btn_addzombie, btn_addhuman, btn_savecharacter, btn_cancelsavecharacter;
    public GameObject ui_infopanel, btn_back, btn_savemission;



    /// <summary>
    /// Copies the text input into nombremision.
    /// </summary>
    void update_levelname()
    {
        Debug.Log("textinput:" + textinput.Text);
        nombremision = textinput.Text;
    }

    /// <summary>
    /// Turns off the save-mission collider and drops the alpha of its sprite and text to 0.25,
    /// keeping their RGB.
    /// </summary>
    void deactivate_bnt_savemission()
    {
        ui_btn_savemission_collider.GetComponent<Collider>().enabled = false;
        ui_btn_savemission_sprite.color = new Color(ui_btn_savemission_sprite.color.r, ui_btn_savemission_sprite.color.g, ui_btn_savemission_sprite.color.b, 0.25f);
        ui_btn_savemission_text_sprite.color = new Color(ui_btn_savemission_text_sprite.color.r, ui_btn_savemission_text_sprite.color.g, ui_btn_savemission_text_sprite.color.b, 0.25f);
    }

    /// <summary>
    /// Re-enables the save-mission collider and restores full alpha on its sprite and text.
    /// </summary>
    void activate_bnt_savemission()
    {
        ui_btn_savemission_collider.GetComponent<Collider>().enabled = true;
        ui_btn_savemission_sprite.color = new Color(ui_btn_savemission_sprite.color.r, ui_btn_savemission_sprite.color.g, ui_btn_savemission_sprite.color.b, 1);
        ui_btn_savemission_text_sprite.color = new Color(ui_btn_savemission_text_sprite.color.r, ui_btn_savemission_text_sprite.color.g, ui_btn_savemission_text_sprite.color.b, 1);
    }
    /// <summary>
    /// Estimates, for each zombie in the loaded mission, the length of its path and the time it
    /// needs to walk it. The data comes from LoadMission, not from the edited lists. Entries are
    /// appended for non-humans only, so entry k belongs to the k-th zombie, not to person k. A path
    /// with only a start point has distance 0.
    /// </summary>
    void create_zombies_times()
    {

        zombies_tiempo_objetivo = new List<float>();
        zombies_distances_objetivo = new List<float>();
        for (int i = 0; i < LoadMission.person_initial_position.Count; i++)
        {
            if (LoadMission.person_type_human[i] != 0)
            {


                // Path vertices: the start point, then each non-zero waypoint and the final point,
                // in walking order.
                List<Vector3> waypoints = new List<Vector3>();

                waypoints.Add(spawns[LoadMission.person_initial_position[i]].position);

                if (LoadMission.waypoint_intermedio_1[i] != 0)
                {
                    waypoints.Add(spawns[LoadMission.waypoint_intermedio_1[i]].position);

                }
                if (LoadMission.waypoint_intermedio_2[i] != 0)
                {
                    waypoints.Add(spawns[LoadMission.waypoint_intermedio_2[i]].position);

                }
                if (LoadMission.waypoint_intermedio_3[i] != 0)
                {
                    waypoints.Add(spawns[LoadMission.waypoint_intermedio_3[i]].position);

                }
                if (LoadMission.person_objetive_position[i] != 0)
                {
                    waypoints.Add(spawns[LoadMission.person_objetive_position[i]].position);
                }



                float distance=0.0f;
                // Sums the segment lengths. For example, points at (0,0,0), (3,0,4) and (3,0,10)
                // give 5 + 6 = 11.
                for (int j=0; j < waypoints.Count-1; j++)
                {
                    distance+=Vector3.Distance(waypoints[j], waypoints[j+1]);
                
                }

               
                zombies_distances_objetivo.Add(distance);

                float tiempo = 0.0f;

                // A speed of 0 would divide by zero, so a standing zombie gets a time of 1000
                // instead.
                if (LoadMission.initial_speed[i] != 0)
                {
                    // Time equals distance divided by 1.1 times the speed, plus all waits and
                    // delays. With distance 11 and speed 1 this is 10. Adding waits of 1, 0 and 0,
                    // a time-to-up of 0 and a start-to-walk of 0.5 gives 11.5.
                    tiempo += distance / (LoadMission.initial_speed[i] * 1.1f);


                    tiempo += LoadMission.waittimes0[i] + LoadMission.waittimes1[i] + LoadMission.waittimes2[i] + LoadMission.start_to_up[i]+ LoadMission.start_to_walk[i]; 
                    if (LoadMission.person_type_human[i] == 1)
                    {
                        // Type 1 zombies get 2.5 seconds more, so the example above becomes 14.
                        tiempo += 2.5f;
                    }

                }
                else
                {
                    tiempo += 1000.0f;
                }



                zombies_tiempo_objetivo.Add(tiempo);

                Debug.Log("zombie" + i + " distancia: " + distance + " tiempo: " + tiempo);

            }
        }

    }


    /// <summary>
    /// Runs before any Start. It sets the global local-editor flag, finds the shared createmutantes
    /// and touch components, shows the loading text with the mission description and freezes scene
    /// animations.
    /// </summary>
    void Awake()
    {
        DeadHunter.MODE_LEVEL_LOCAL_EDITOR = true;
        mycreatemutantes = FindObjectOfType<createmutantes>();
        mytouchactions = FindObjectOfType<CameraTouchActions>();
        loading_obj.SetActive(true);
        loading_text.text = LoadMission.mission_description + string.Empty;
        loading_text.Commit();
        if (mycreatemutantes)
        {
            mycreatemutantes.freezeSceneAnimations();

        }
    }

    /// <summary>
    /// First staged setup step. It collects the player spawn settings, sets the camera limits, puts
    /// the panels and the list into their starting state and computes which special bodies are
    /// unlocked. It must run before ResetAll, which uses spawnplayervalues, and before
    /// open_mission, which reads superzombies_permitted.
    /// </summary>
    void Starting1()
    {
        Debug.Log("Mode Editor LOCAL");

        // Detaching the marker makes its position and angles world values, independent of any
        // parent.
        boxPlayerEditor.parent = null;

        // busca spawns Players
        GameObject spawnplayeres = GameObject.Find("SpawnsPlayer");
        if (spawnplayeres)
        {
            // The array follows the child order of "SpawnsPlayer", and PlayerPosId indexes into
            // it. If that object is missing, the array keeps its serialized value.
            spawnplayervalues = new SpawnPlayerValues[spawnplayeres.transform.childCount];
            int i = 0;
            foreach (Transform child in spawnplayeres.transform)
            {
                spawnplayervalues[i] = child.GetComponent<SpawnPlayerValues>();
                i++;
            }
        }

        CamEditorTBPan = FindObjectOfType<CameraTouchActions>();

        GameObject limitescam = GameObject.Find("CameraEditorLimits");
        if (limitescam)
        {
            // The camera pan is limited to the box collider of "CameraEditorLimits" when that
            // object exists.
            CamEditorTBPan.moveArea = limitescam.GetComponent<BoxCollider>();
        }

        status = type_status.cero;
        mypanelinfo.update_instructions(status);

        hide_ui_character_parameters();
        hide_ui_player_parameters();
        // Setting the flag to true before toggling makes show_hide_characters_list take its else
        // branch, which places the list at the -1 offset and leaves the flag false.
        ui_menu_character_replegado = true;
        show_hide_characters_list();
        ui_middleleft_menu_container.gameObject.SetActive(false);

        deactivate_bnt_savemission();

        check_zombies_blocked();
    }

    /// <summary>
    /// Builds one clickable box per child of the scene's "spawns" object and stores it in spawns at
    /// the child's position in that list. Each box is named after its child. OnFingerUp parses that
    /// name as an integer and stores it as a spawn index, and later code indexes spawns with it.
    /// For a path to land on the same boxes again, each name's number must therefore equal the
    /// child's position.
    /// </summary>
    void create_spawns()
    {
        // The boxes start hidden; new_character_line and select_character show them only while a
        // path is being edited.
        spawn_container.gameObject.SetActive(false);
       
        GameObject spawnsEnemies = GameObject.Find("spawns");
        if (spawnsEnemies)
        {
            spawns = new Transform[spawnsEnemies.transform.childCount];
            int i = 0;
            foreach (Transform child in spawnsEnemies.transform)
            {
                GameObject instance = Instantiate(boxspawn, child.position, child.rotation) as GameObject;
                instance.name = child.name;
                instance.transform.parent = spawn_container;
                spawns[i] = instance.transform;
                i++;
            }
        }
        // The templates are deactivated after cloning, so only their copies take part in the
        // scene.
        boxspawn.SetActive(false);
        boxspawn_character.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        // The four setup steps run 0.2 seconds apart, and their order matters. open_mission needs
        // the spawn boxes from create_spawns, the fresh lists from ResetAll and the player spawns
        // from Starting1.
        Invoke("Starting1", 0.2f);
        Invoke("create_spawns", 0.4f);
        Invoke("ResetAll", 0.6f);
        Invoke("open_mission", 0.8f);
     


    }


    /// <summary>
    /// Destroys every object built for a previous mission, replaces all parallel lists with empty
    /// ones, restarts the id counter at 0 and resets the panels, player position and player
    /// rotation.
    /// </summary>
    void ResetAll()
    {
        counter = 0;
        disable_cam_character();  
        ui_character_created_template.SetActive(false);
        initialpositionsID = new List<int>();
        objetiveposition = new List<int>();
        intermedio_points_1 = new List<int>();
        intermedio_points_2 = new List<int>();
        intermedio_points_3 = new List<int>();
        if (lineRenderersFinal.Count > 0)
        {
            foreach (GameObject box in lineRenderersFinal)
            {
                Destroy(box);
            }
        }

        lineRenderersFinal = new List<GameObject>();
        typehuman_final = new List<int>();
        body_final = new List<int>();
        isobjetive_final = new List<int>();
        initial_rotation_final = new List<float>();

        if (character_saved.Count > 0)
        {
            foreach (GameObject box in character_saved)
            {
                Destroy(box);
            }
        }

        character_saved = new List<GameObject>();

        initial_rotation_final = new List<float>();

        initial_speed_final = new List<float>();
        initial_starttowalk_final = new List<float>();

        initial_waittime1_final = new List<float>();
        initial_waittime2_final = new List<float>();
        initial_waittime3_final = new List<float>();
        timetoup_final = new List<float>();

        if (ui_characters_created != null)
        {
            foreach (GameObject box in ui_characters_created)
            {
                Destroy(box);
            }
        }

        ui_characters_created = new List<GameObject>();

        uniqueIDs = new List<int>();


        if (initialboxspawn != null)
        {
            foreach (GameObject box in initialboxspawn)
            {
                Destroy(box);
            }
        }
        initialboxspawn = new List<GameObject>();


        // Scene names room to room4 map to ids 1 to 4, and any other name leaves mapa_id as it
        // was. open_mission replaces the value from the loaded mission anyway.
        switch (SceneManager.GetActiveScene().name)
        {
            case "room":
                mapa_id = 1;
                scenename = "room";
                break;

            case "room2":
                mapa_id = 2;
                scenename = "room2";
                break;
            case "room3":
                mapa_id = 3;
                scenename = "room3";
                break;
            case "room4":
                mapa_id = 4;
                scenename = "room4";
                break;




        }
        hide_ui_character_parameters();
        hide_ui_player_parameters();

        ui_character_parameters.SetActive(false);

        ui_menu_character_replegado = true;
        show_hide_characters_list();
       

        ui_middleleft_menu_container.gameObject.SetActive(false);
        // The player marker goes back to the current spawn with its offset reapplied.
        // ResetRotation then centres its yaw.
        update_posPlayer();
        ResetRotation();
        update_ui_player_parameters();

    }

    /// <summary>
    /// Loads the mission into LoadMission unless an empty one was requested, then rebuilds the
    /// scene from it. For each person it adds one entry to every parallel list and builds the path
    /// line with labels, a numbered start marker, a character instance and a list button. After
    /// that it sets up the helicopter or the player marker, picks the first status and refreshes
    /// every panel.
    /// </summary>
    public void open_mission()
    {
        //carga mision del LoadMission

        if (!ServerMaps.newemptymission)
        {
            // A saved mission is read from its path and region into the static LoadMission fields,
            // which the rest of this method reads.
            Debug.Log("open file:" + ServerMaps.local_map_selected.path);
            ServerMaps.carga_local_mision_inLoadMission(ServerMaps.local_map_selected.path, ServerMaps.local_map_selected.region);
        }
        mapa_id = LoadMission.mission_map;

        // The fog prefab is optional: if "Prefabs/Fog_map" plus the map id is not found, only a
        // log line is written.
        string newa = "Prefabs/Fog_map" + mapa_id;

        GameObject prefab = Resources.Load(newa) as GameObject;
        if (prefab)
        {

            GameObject spawned_curse = Instantiate(Resources.Load(newa), Vector3.zero, Quaternion.identity) as GameObject;
        }
        else
        {
            Debug.Log("no existe el prefab:" + newa);
        }

     


        rec_power = (int)LoadMission.mission_recomended_power;
        zombies_objetive = LoadMission.mission_zombies_objetive;
        total_zombies = zombies_objetive;
        humans_permitted =LoadMission.human_died_permitted;
        total_humans = humans_permitted;
        weather = LoadMission.weather;
        helicopter = LoadMission.helicopter;
        helicopterTime = LoadMission.helicopterTime;
        posOffset = LoadMission.initialposXoffset;
        PlayerRotation = LoadMission.initialrotation;
        PlayerPosId = LoadMission.SpawnPlayerID;

        Debug.Log("description:" + LoadMission.mission_description);
        textinput.inputLabel.text = LoadMission.mission_description;
        textinput.Text = LoadMission.mission_description;
        nombremision = LoadMission.mission_description;
        for (int i = 0; i < LoadMission.person_initial_position.Count; i++)
        {
            // Ids are handed out in file order, so the loaded characters get ids 1 to n and index
            // i holds id i+1.
            counter++;
            uniqueIDs.Add(counter);
            initialpositionsID.Add(LoadMission.person_initial_position[i]);
            objetiveposition.Add(LoadMission.person_objetive_position[i]);

            intermedio_points_1.Add(LoadMission.waypoint_intermedio_1[i]);
            intermedio_points_2.Add(LoadMission.waypoint_intermedio_2[i]);
            intermedio_points_3.Add(LoadMission.waypoint_intermedio_3[i]);

            typehuman_final.Add(LoadMission.person_type_human[i]);
            body_final.Add(LoadMission.person_cuerpo[i]);
            isobjetive_final.Add(LoadMission.is_objetive[i]);
            initial_rotation_final.Add(LoadMission.person_initial_rotation[i]);


            initial_speed_final.Add(LoadMission.initial_speed[i]);
            initial_starttowalk_final.Add(LoadMission.start_to_walk[i]);


            initial_waittime1_final.Add(LoadMission.waittimes0[i]);
            initial_waittime2_final.Add(LoadMission.waittimes1[i]);
            initial_waittime3_final.Add(LoadMission.waittimes2[i]);
            timetoup_final.Add(LoadMission.start_to_up[i]);

            GameObject BoxWaypoints = Instantiate(lineRendererTemplate.gameObject) as GameObject;
            BoxWaypoints.transform.parent = lineRenderer_container;
            lineRenderersFinal.Add(BoxWaypoints);
            // update_line_rendere_create reads every list at index i, so it must run after all of
            // the Adds above. It also registers the waypoint labels.
            update_line_rendere_create(i);

            Vector3 pos = spawns[LoadMission.person_initial_position[i]].transform.position;
            GameObject bxinitial = Instantiate(boxspawn_character, pos + new Vector3(0, 0.5f, 0), Quaternion.identity);
            // Type 0 marks a human and gets the human colour; any other type gets the zombie
            // colour.
            bxinitial.GetComponent<Renderer>().material.color = (LoadMission.person_type_human[i] == 0) ? BoxColorHuman : BoxColorZombie;
            bxinitial.SetActive(true);
            bxinitial.transform.parent = box_initials_spawn_container;
            tk2dTextMesh txtmesh = bxinitial.GetComponentInChildren<tk2dTextMesh>();
            txtmesh.text = (counter) + string.Empty;
            txtmesh.Commit();
            txtmesh.color = (LoadMission.person_type_human[i] == 0) ? BoxColorHuman : BoxColorZombie;
            initialboxspawn.Add(bxinitial);



            //crea personaje
            GameObject cuerpo0lv = new GameObject();

            Quaternion qua = Quaternion.Euler(new Vector3(0f, LoadMission.person_initial_rotation[i], 0f));



            // Body ids 0 to 6 load character01v2, ids 7 to 9 load character07, and ids 21 to 38
            // load "characterSp" plus the id. Any other id leaves the empty object created above
            // in place.
            switch (LoadMission.person_cuerpo[i])
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                    cuerpo0lv = Instantiate(Resources.Load("Prefabs/character01v2"), pos, qua) as GameObject;
                    break;
                case 7:
                case 8:
                case 9:
                    cuerpo0lv = Instantiate(Resources.Load("Prefabs/character07"), pos, qua) as GameObject;
                    break;
                case 21:
                case 22:
                case 23:
                case 24:
                case 25:
                case 26:
                case 27:
                case 28:
                case 29:
                case 30:
                case 31:
                case 32:
                case 33:
                case 34:
                case 35:
                case 36:
                case 37:
                case 38:

                    string newacs = "Prefabs/characterSp" + LoadMission.person_cuerpo[i];
                    cuerpo0lv = Instantiate(Resources.Load(newacs), pos, qua) as GameObject;
                    break;
                default:
                    break;
            }
         
            cuerpo0lv.SetActive(true);

            PersonControl2 personcontroller = cuerpo0lv.GetComponent<PersonControl2>();
            personcontroller.person_actual_type = LoadMission.person_type_human[i];
            // The instance's objective flag is derived from the type (1 for any zombie), while the
            // file's own is_objetive value goes into isobjetive_final.
            if (LoadMission.person_type_human[i] != 0)
            {
                personcontroller.isobjetive = 1;
            }
            else
            {
                personcontroller.isobjetive = 0;
            }

            // Regular bodies map to cuerpo_id = body - 2, so body 5 gives 3. Special bodies (20
            // and up) get 0.
            if (LoadMission.person_cuerpo[i] < 20)
            {
                personcontroller.cuerpo_id = LoadMission.person_cuerpo[i] - 2;
            }else
            {
                personcontroller.cuerpo_id =0;

            }
          

            character_saved.Add(cuerpo0lv);

            // The list button stores the same counter value as its list id and as its uniqueID.
            GameObject botonzombie = Instantiate(ui_character_created_template) as GameObject;
            EditorCharacter ec = botonzombie.GetComponent<EditorCharacter>();
            ec.idfromlist = counter;
            ec.iszombie = LoadMission.person_type_human[i] == 0 ? false : true;
            ec.uniqueID = counter;
            ec.update_text();
            botonzombie.transform.parent = ui_character_created_container;

            ui_characters_created.Add(botonzombie);
        }

        // When a helicopter route is set, the player marker is hidden, the helicopter is shown and
        // its route drawn. PlayerRotation is then forced to a 30 degree pitch.
        if (helicopter > 0)
        {
            boxPlayerEditor.gameObject.SetActive(false);
            mycreatemutantes.HelicopterMaster.SetActive(true);
            myhelicoptero = FindObjectOfType<HelicopterController>();
            draw_helicopter_line();
            PlayerRotation = new Vector3(30.0f, 0.0f, 0.0f);
        }
        else
        {
            lineRendererHelicoptero.gameObject.SetActive(false);
        }

        // A mission with characters starts in the inicio step. An empty one starts in nuevamision
        // and shows the editor tutorial on map 1 unless the "hidetutEditor" preference is
        // non-zero.
        if (counter > 0)
        {
            status = type_status.inicio;
        }
        else
        {
            status = type_status.nuevamision;
           
            if (PlayerPrefs.GetInt("hidetutEditor", 0) == 0 && mapa_id == 1)
            {
                GameObject spawned_tutorial = Instantiate(Resources.Load("Prefabs/TUTORIAL_EDITOR")) as GameObject;

            }


        }

        mypanelinfo.update_instructions(status);
        update_posPlayer();

        updateRotationPlayer();
        update_ui_player_parameters();
        update_list_ui_character();
        mycreatemutantes.change_lightmap();
        ui_player_parameters.SetActive(true);
        // The path times are computed from the LoadMission data just loaded, before the loading
        // overlay is hidden.
        create_zombies_times();
        loading_obj.SetActive(false);
        // id_body_selected is 0 at this point, which is below 21, so this call unlocks the
        // save-character button and hides the lock icon.
        check_if_zombie_blocked();
      
    }

    /// <summary>
    /// Draws the helicopter route chosen by helicopter as a 50-point line. If no flight time is set
    /// yet, it takes the path animator's time.
    /// </summary>
    void draw_helicopter_line()
    {
        Debug.Log("HELICOPTERO:" + helicopter);


        // Clamps the route number to 1 through the number of paths. For example, 0 becomes 1, and
        // 5 with three paths becomes 3. The minus button therefore cannot go below the first
        // route.
        helicopter = Mathf.Max(1, Mathf.Min(helicopter, myhelicoptero.helicopter_path.Length));
        if (myhelicoptero)
        {
            CameraPathBezier btzpath = myhelicoptero.helicopter_path[helicopter - 1].GetComponent<CameraPathBezier>();
            lineRendererHelicoptero.SetVertexCount(50);
            // Samples the bezier at t = 0, 0.02, up to 0.98, so the line ends just before the
            // path's end.
            for (int i = 0; i < 50; i++)
            {
                lineRendererHelicoptero.SetPosition(i, btzpath.GetPathPosition((0.02f) * i));
            }

            if (helicopterTime == 0)
            {
                CameraPathBezierAnimator cpba = myhelicoptero.helicopter_path[helicopter - 1].GetComponent<CameraPathBezierAnimator>();
                if (cpba)
                {
                    // The animator's pathTime is truncated to whole seconds.
                    helicopterTime = (int)cpba.pathTime;
                    update_ui_player_parameters();
                }

            }
        }


    }

    /// <summary>
    /// Counts zombies and humans in the edited lists. It shows a separate alert for each kind that
    /// is missing and returns false unless there is at least one of each, so both alerts can appear
    /// one after the other.
    /// </summary>
    bool is_mission_check()
    {
        bool isok = true;
        int checksamespawn = 0;
        Debug.Log("uniqueIDs" + uniqueIDs.Count + "   person_type:" + typehuman_final.Count);
        // Recounts from typehuman_final, where 0 counts as a human and any other value as a
        // zombie.
        total_zombies = 0;
        total_humans = 0;
        for (int i = 0; i < typehuman_final.Count; i++)
        {
            if (typehuman_final[i] != 0)
            {
                total_zombies++;
            }
            else
            {
                total_humans++;
            }

            List<int> l = objetiveposition.FindAll(delegate (int s) { return s.Equals(objetiveposition[i]); });
            if (l.Count > 1)
            {

                checksamespawn++;
            }
            else
            {
                List<int> ap = initialpositionsID.FindAll(delegate (int s) { return s.Equals(objetiveposition[i]); });
                if (ap.Count > 0)
                {
                    checksamespawn++;
                }
            }
        }



        // The alert texts are looked up through LoadLanguage.gettext using the Spanish source
        // strings as keys.
        if (total_zombies <= 0)
        {
            string[] cod = new string[] { "OK" };
            EtceteraAndroid.showAlert(LoadLanguage.gettext("REVISA TU ESCENA"), LoadLanguage.gettext("CREA AL MENOS UN ZOMBIE"), LoadLanguage.gettext("OK"));
        }
        if (total_humans <= 0)
        {
            string[] cod = new string[] { "OK" };
            EtceteraAndroid.showAlert(LoadLanguage.gettext("REVISA TU ESCENA"), LoadLanguage.gettext("CREA AL MENOS UN HUMANO"), LoadLanguage.gettext("OK"));
        }

        if ( total_zombies <= 0 || total_humans <= 0  )
        {
            isok = false;
        }

        return isok;
    }

    /// <summary>
    /// Saves the edited mission if is_mission_check passes, otherwise does nothing. It writes a
    /// header line, a player line and one line per character in uniqueIDs order through ServerMaps,
    /// saves under LoadMission.localfilename, clears the file's stored preferences and leaves for
    /// the ServerMaps scene.
    /// </summary>
    void create_mission_file()
    {

        bool ismissioncheck = is_mission_check();
        Debug.Log("Es la mission correcta:" + ismissioncheck);
        if (!ismissioncheck)
        {
            return;
        }

        status = type_status.guardando_mision;
        ServerMaps.reset_local_lines();

        string useridcurrent = "0";

        // The author id written to the file is "0" unless FBParameters.userId holds a non-empty
        // id.
        if (FBParameters.userId != string.Empty)
        {
            useridcurrent = FBParameters.userId;
        }
        string textfinal = textinput.Text;
        if (textfinal != string.Empty)
        {
            nombremision = textfinal;
        }

        Debug.Log("GUARDA MISION:" + textinput.Text);

        // The header holds the file name, the loaded user id, the mission name, map, recommended
        // power, zombie objective, allowed human deaths, weather, current author id and a constant
        // 1.
        ServerMaps.local_add_line_1(LoadMission.localfilename, LoadMission.localuserid, nombremision, mapa_id, rec_power, zombies_objetive, humans_permitted, weather, useridcurrent, 1);
        // The second line holds the player offset, rotation and spawn index, then the helicopter
        // route and time.
        ServerMaps.local_add_line_2(posOffset, PlayerRotation, PlayerPosId, helicopter,helicopterTime);
       

        // zombies

        for (int i = 0; i < uniqueIDs.Count; i++)
        {
            // Each character line takes the values from index i of every parallel list, with a
            // literal 0 passed between the objective flag and the body id.
            ServerMaps.local_add_line_zombie(initialpositionsID[i], objetiveposition[i], intermedio_points_1[i], intermedio_points_2[i], intermedio_points_3[i], initial_rotation_final[i], typehuman_final[i], isobjetive_final[i], 0, body_final[i], initial_speed_final[i], timetoup_final[i], initial_starttowalk_final[i], initial_waittime1_final[i], initial_waittime2_final[i], initial_waittime3_final[i]);
        }


        ServerMaps.save_local_mission(LoadMission.localfilename);


        // Both the "_tested" key and the key named after the file are removed, so a changed
        // mission keeps none of the state stored under them.
        string keyFile = LoadMission.localfilename + "_tested";
        // NO TIENE EL TESTEO 
        if (PlayerPrefs.HasKey(keyFile))
        {
            PlayerPrefs.DeleteKey(keyFile);
        }

        if (PlayerPrefs.HasKey(LoadMission.localfilename))
        {
            PlayerPrefs.DeleteKey(LoadMission.localfilename);
        }

        Debug.Log("FILE MODIFICADO:" + keyFile);
        back();

        
    }

    /// <summary>
    /// Leaves the editor by loading the ServerMaps scene.
    /// </summary>
    void back()
    {
        SceneManager.LoadScene("ServerMaps");
    }

    


    // Update is called once per frame
    void Update()
    {



        
    }



    /// <summary>
    /// Returns the angle from a to b in degrees, signed by the Y part of their cross product. For a
    /// = (0,0,1) and b = (1,0,0) the cross product is (0,1,0), so the result is +90. Mathf.Sign
    /// returns 1 for 0, so opposite vectors give +180.
    /// </summary>
    float SignedAngle(Vector3 a, Vector3 b)
    { 
        float angle = Vector3.Angle(a, b);
        return angle * Mathf.Sign(Vector3.Cross(a, b).y);
    }


    /// <summary>
    /// Pressing on an object in layer 10 switches off the camera pan until the finger is lifted.
    /// Touches on nothing are ignored.
    /// </summary>
    void OnFingerDown(FingerDownEvent e)
    {
        if (e.Selection == null)
        {
            return;
        }
        Debug.Log("e.selection:" + e.Selection.layer);
        if (e.Selection.layer == 10)
        {
            CamEditorTBPan.enabled = false;
        }
        
    }

    /// <summary>
    /// Handles every tap. The camera pan is re-enabled first, before any early return, so it cannot
    /// stay switched off. Taps that end a drag or a pinch are ignored. A tap on a spawn box (layer
    /// 16) while editing adds or removes a path point. A tap on a start marker (layer 17) while not
    /// editing selects that character.
    /// </summary>
    void OnFingerUp(FingerUpEvent e)
    {

        CamEditorTBPan.enabled = true;

        if (e.Selection == null)
        {
            return;
        }
        Debug.Log("e.selection:" + e.Selection.layer);

      

        if (mytouchactions.isDragging || mytouchactions.isPinching)
        {
            return;
        }

        Debug.Log("touch:" + e.Selection);
        selected = e.Selection;



        

           

            // Layer 16 holds the spawn boxes, which are shown and tappable only while a path is
            // being edited.
            if (creating_new_zombie_state && ( e.Selection.layer == 16))
            {

                // The box name is its spawn index, as set by create_spawns.
                int indexspawn_selected = int.Parse(e.Selection.name);
                //*********************************** 
                // Solo crea spawns si no existen
                if (!box_points_selected.Contains(e.Selection))
                {
                // A box not yet in the path is appended only while the path holds fewer than five
                // points. It is coloured for the current kind and labelled with its slot letter.
                Debug.Log("check01");
                    // Muestra todas las opciones de la mision siempre que no se exceda de realizar mas de 5 puntos
                    if (points_selected.Count < 5)
                    {
                    Debug.Log("check01a");
                        box_points_selected.Add(e.Selection);
                        e.Selection.GetComponent<Renderer>().material.color = (iszombie) ? BoxColorZombieSelected : BoxColorHumanSelected;
                        Color c = e.Selection.GetComponent<Renderer>().material.color;
                        e.Selection.GetComponent<Renderer>().material.SetColor("_RenderBehindColor", new Color(c.r, c.g, c.b, alphacolor));

                    points_selected.Add(indexspawn_selected);


                       
                        update_line_renderer_selected();
                        // The new point's slot number is its 1-based position, so the second point
                        // of character 3 gets the label "3B".
                        update_intermedio_punto(indexspawn_selected, uniqueID_selected, box_points_selected.Count, true, iszombie);

                    }

                 // The speed row is shown even when the five-point cap refused the tap.
                 // check_ui_character at the end of this method sets the rows again from the point
                 // count.
                 Debug.Log("check02");
                    //MUESTRA PANEL CHARATER Si solo existe una caja
                    ui_character_initialspeed.SetActive(true);

                    // The first point starts a character: it shows the parameter panel and, via
                    // new_zombie_character_selected, creates a preview with a random body 0.1
                    // seconds later.
                    if (points_selected.Count == 1)
                    {
                    Debug.Log("check02a");
                    // primera char es 'puntos inciales'
                    status = type_status.puntoinicial;
                      mypanelinfo.update_instructions(status, iszombie);

                        show_ui_character_parameters();
                    Debug.Log("check02b");
                    //Crear nuevo zombie box

                    new_zombie_character_selected();

                    }

                 // Once there are two or more points, the wait row is shown and the step becomes
                 // maximopuntos at five points or otrospuntos below that.
                 Debug.Log("check03");
                    // Muesta la puede dar rotacion el zombie si hay mas de una caja    
                    if (points_selected.Count > 1)
                    {
                        // puntos restantes
                        if (points_selected.Count > 4)
                        {
                            status = type_status.maximopuntos;
                        }
                        else
                        {
                            status = type_status.otrospuntos;
                        }
                      mypanelinfo.update_instructions(status, iszombie);


                        // hace visible las otras caracteristicas
                        ui_character_initialwaittime.SetActive(true);
                       

                        




                        // The character is turned to face from the first point towards the second,
                        // rounded up to a whole degree. A second box straight along +X from the
                        // first gives 90. This runs on every added point and replaces any rotation
                        // set with the buttons.
                        Vector3 vectordir = box_points_selected[1].transform.position - box_points_selected[0].transform.position;

                        initial_rotation_selected = Mathf.CeilToInt(Quaternion.LookRotation(vectordir).eulerAngles.y);

                        zombie_character_selected.transform.eulerAngles = new Vector3(0, initial_rotation_selected, 0);

                    }

                }
                else
                {



                    //*********************************** 
                    int indextodelete = box_points_selected.IndexOf(e.Selection);

                    // no borrar si es el primero
                    if (indextodelete == 0 && box_points_selected.Count > 0)
                    {
                        // Tapping the start box of the path does nothing; only later points can be
                        // removed, so a path never drops below one point this way.
                        return;
                    }

                    // Removing a point first drops its label at its old slot (index + 1), then
                    // uncolours the box and redraws the line.
                    update_intermedio_punto(indexspawn_selected, uniqueID_selected, indextodelete + 1, false, iszombie);



                    box_points_selected.Remove(e.Selection);
                    e.Selection.GetComponent<Renderer>().material.color = BoxColorDefault;
                    e.Selection.GetComponent<Renderer>().material.SetColor("_RenderBehindColor", new Color(BoxColorDefault.r, BoxColorDefault.g, BoxColorDefault.b, alphacolor));
                    // Remove deletes the first matching index, which is the tapped box because a
                    // box is never added twice.
                    points_selected.Remove(int.Parse(e.Selection.name));
                    update_line_renderer_selected();
                    status = type_status.otrospuntos;

                    if (points_selected.Count == 0)
                    {
                        status = type_status.nuevozombie;
                        delete_zombie_character_selected();

                    }
                    else
                        if (points_selected.Count == 1)
                    {
                        status = type_status.puntoinicial;
                    }

                    // Every point after the removed one moves down one slot, so its label is moved
                    // as well. For a path A, B, C, D of character 4, removing B turns label "4C"
                    // into "4B" and "4D" into "4C".
                    if (box_points_selected.Count > 0 && indextodelete < box_points_selected.Count)
                    {
                        for (int i = indextodelete; i < box_points_selected.Count; i++)
                        {
                            int indexspawn_selectedafter = int.Parse(box_points_selected[i].name);
                            update_intermedio_punto(indexspawn_selectedafter, uniqueID_selected, i + 2, false, iszombie);
                            update_intermedio_punto(indexspawn_selectedafter, uniqueID_selected, i + 1, true, iszombie);

                        }
                    }


                }

               






            }














            // Layer 17 holds the start markers. Their colliders are on only while no path is being
            // edited.
            if (!creating_new_zombie_state && (e.Selection.layer == 17))
            {
                bool es_box_de_zombie = initialboxspawn.Contains(e.Selection.gameObject);

                Debug.Log("esboxdezombie:" + es_box_de_zombie);

                if (es_box_de_zombie)
                {
                int indextoselect = initialboxspawn.IndexOf(e.Selection.gameObject);

                  


                    // The marker's position in initialboxspawn gives the list button at the same
                    // index, and that button supplies the id and kind for select_character.
                    if (indextoselect < ui_characters_created.Count)
                    {
                        EditorCharacter ec = ui_characters_created[indextoselect].GetComponent<EditorCharacter>();
                        if (ec)
                        {
                            select_character(ec.uniqueID, ec.iszombie);
                        }
                    }
                }
            }

        
        // Refreshes the parameter rows, texts and preview camera after any tap that got past the
        // drag and pinch filter.
        check_ui_character();



    }

    /// <summary>
    /// Re-enables taps on the start markers; clean_temp calls this when editing ends.
    /// </summary>
    void activate_collider_boxplayers()
    {
        foreach (GameObject btn in initialboxspawn)
        {
            btn.GetComponent<Collider>().enabled = true;
        }
    }

    /// <summary>
    /// Turns off the start markers' colliders while a path is being edited, so they cannot be
    /// picked in the middle of an edit.
    /// </summary>
    void Deactivate_collider_boxplayers()
    {
        foreach (GameObject btn in initialboxspawn)
        {
            btn.GetComponent<Collider>().enabled = false;
        }
    }

    /// <summary>
    /// Rebuilds the saved line at index idsel from the stored start, waypoints and final point,
    /// skipping zeros, and registers each vertex's label. Human lines are shifted by (0.2, 0, 0.2)
    /// so they sit beside zombie lines through the same boxes.
    /// </summary>
    void update_line_rendere_create(int idsel)
    {
        LineRenderer mylr = lineRenderersFinal[idsel].GetComponent<LineRenderer>();
        List<int> verticesspawns = new List<int>();
        verticesspawns.Add(initialpositionsID[idsel]);


        if (intermedio_points_1[idsel] != 0)
        {
            verticesspawns.Add(intermedio_points_1[idsel]);
        }
        if (intermedio_points_2[idsel] != 0)
        {
            verticesspawns.Add(intermedio_points_2[idsel]);
        }
        if (intermedio_points_3[idsel] != 0)
        {
            verticesspawns.Add(intermedio_points_3[idsel]);
        }
        if (objetiveposition[idsel] != 0)
        {
            verticesspawns.Add(objetiveposition[idsel]);
        }
        
        mylr.SetVertexCount(verticesspawns.Count);
        for (int i = 0; i < verticesspawns.Count; i++)
        {
  
            if (typehuman_final[idsel] != 0)
            {
                mylr.SetPosition(i, spawns[verticesspawns[i]].gameObject.transform.position + new Vector3(0f, 0.5f, 0f));
            }
            else
            {
                mylr.SetPosition(i, spawns[verticesspawns[i]].gameObject.transform.position + new Vector3(0.2f, 0.5f, 0.2f));
            }

            bool iszombie_linerendere = (typehuman_final[idsel] == 0) ? false : true;

            // The label uses idsel + 1 as the character number. This equals the uniqueID only
            // while ids run 1 to n in list order, as they do right after open_mission.
            update_intermedio_punto(verticesspawns[i], idsel + 1, i + 1, true, iszombie_linerendere);

        }


        // Saved lines take the selected colour of their kind, plus a translucent copy for the
        // render-behind pass.
        mylr.material.color = (typehuman_final[idsel] == 0) ? BoxColorHumanSelected : BoxColorZombieSelected;

        Color c = mylr.material.color;
        mylr.material.SetColor("_RenderBehindColor", new Color(c.r, c.g, c.b, alphacolor));

    }

    /// <summary>
    /// Adds or removes the label for one path slot on one spawn box. The label is the character
    /// number plus the letter at position altura in "0ABCDEFGHI", so camino 2 with altura 3 gives
    /// "2C". Slot 1, the start point, never gets a label. The marker is found by its name
    /// "puntointermedio" plus the spawn index, and a new one is created only when adding to a spawn
    /// index inside the spawns array.
    /// </summary>
    void update_intermedio_punto(int indicedelspawn, int camino , int altura, bool iscreate, bool iszombie)
    {
        if (altura == 1)
        {// el primero nunca aparece
            return;
        }
        string letras = "0ABCDEFGHI";
        string texto = camino + string.Empty + letras.Substring(altura, 1);
        string spawnname = "puntointermedio" + indicedelspawn;
        if (iscreate)
        {
            Debug.Log("añadir:" + spawnname + "   " + texto);
        }
        else
        {
            Debug.Log("quitar:" + spawnname + "   " + texto);
        }

        // GameObject.Find only returns active objects, so an inactive marker is not found here.
        GameObject puntobox = GameObject.Find(spawnname);

        if (puntobox)
        {
            puntointermedio punto = puntobox.GetComponent<puntointermedio>();
            if (punto)
            {
                if (iscreate)
                {
                    punto.addtexto(texto, iszombie);
                }
                else
                {
                    punto.deletetexto(texto, iszombie);
                }
                
            }
        }
        else
        {
            // When removing a label from a spawn that has no marker, nothing happens.
            if (indicedelspawn < spawns.Length )
            {
                if (iscreate)
                {
                    GameObject puntobox_inst = Instantiate(ui_puntosintermedio_template, spawns[indicedelspawn].position+new Vector3(0.0f,0.5f,0.0f), ui_puntosintermedio_template.transform.rotation) as GameObject;
                    puntobox_inst.name = "puntointermedio" + indicedelspawn;
                    puntobox_inst.SetActive(true);
                    puntointermedio punto = puntobox_inst.GetComponent<puntointermedio>();
                    if (punto)
                    {
                        punto.addtexto(texto, iszombie);
                    }
                }
            }
        }

    }

    /// <summary>
    /// Redraws the edited path through the selected boxes in order, raised by 0.5. Human paths are
    /// also shifted by (0.2, 0, 0.2), matching update_line_rendere_create.
    /// </summary>
    void update_line_renderer_selected()
    {
        lineRendererSelected.SetVertexCount(box_points_selected.Count);
        for (int i = 0; i < box_points_selected.Count; i++)
        {
            if (iszombie)
            {
                lineRendererSelected.SetPosition(i, box_points_selected[i].transform.position + new Vector3(0f, 0.5f, 0f));
            }
            else
            {
                lineRendererSelected.SetPosition(i, box_points_selected[i].transform.position + new Vector3(0.2f, 0.5f, 0.2f));
            }
        }

    
        lineRendererSelected.material.color = (iszombie) ? BoxColorZombieSelected : BoxColorHumanSelected;

        Color c = lineRendererSelected.material.color;
        lineRendererSelected.material.SetColor("_RenderBehindColor", new Color(c.r, c.g, c.b, alphacolor));

    }


    /// <summary>
    /// These two buttons set the kind of the new character before starting its path.
    /// </summary>
    void new_zombie_line()
    {
        iszombie = true;
        new_character_line();
    }
    void new_human_line()
    {
        iszombie = false;
        new_character_line();

    }


    /// <summary>
    /// Starts a new, unsaved character. It shows the spawn boxes, locks the start markers and
    /// reserves id counter + 1. That id is not in uniqueIDs yet, so saving appends it. A fresh line
    /// is cloned for the path, and any line still referenced by lineRendererSelected is destroyed
    /// first.
    /// </summary>
    void new_character_line()
    {
        spawn_container.gameObject.SetActive(true);
        Deactivate_collider_boxplayers();
        status = type_status.nuevozombie;
        mypanelinfo.update_instructions(status, iszombie);
        uniqueID_selected = counter + 1;
        creating_new_zombie_state = true;
        points_selected = new List<int>();
        box_points_selected = new List<GameObject>();
        if (lineRendererSelected != null)
        {
            Destroy(lineRendererSelected.gameObject);
        }
        lineRendererSelected = null;
        GameObject BoxWaypoints = Instantiate(lineRendererTemplate.gameObject) as GameObject;
        BoxWaypoints.transform.parent = lineRenderer_container;
        lineRendererSelected = BoxWaypoints.GetComponent<LineRenderer>();

        check_ui_character();
        
    }



    /// <summary>
    /// Commits the edited character. If its id already exists, the entry at that index is
    /// overwritten in every list; otherwise one entry is appended to every list together with a
    /// start marker and a list button. Both branches end in clean_temp, which clears the editing
    /// fields and leaves edit mode.
    /// </summary>
    void save_character_line()
    {
        creating_new_zombie_state = false;
        status = type_status.guardando_zombie;
        mypanelinfo.update_instructions(status, iszombie);
        activate_bnt_savemission();
        //hay que ver si se reemplaza o si es nuevo
        if (uniqueIDs.Contains(uniqueID_selected))
        {
            // Replacing an existing character: the first point becomes the start, the last point
            // becomes the final point, and the ones in between fill waypoints 1 to 3. For example,
            // points [12, 5, 7] give start 12, waypoint 1 = 5, waypoints 2 and 3 = 0 and final
            // point 7.
            Debug.Log("reemplaza zombie existente");
            //**********************************************
            int indexr = uniqueIDs.IndexOf(uniqueID_selected);
            initialpositionsID[indexr] = points_selected[0];


            if (points_selected.Count > 2)
            {
                intermedio_points_1[indexr] = points_selected[1];
            }else
            {
                intermedio_points_1[indexr] = 0;

            }



            if (points_selected.Count > 3)
            {
                intermedio_points_2[indexr] = points_selected[2];
            }
            else
            {
                intermedio_points_2[indexr] = 0;

            }



            if (points_selected.Count > 4)
            {
                intermedio_points_3[indexr] = points_selected[3];
            }
            else
            {
                intermedio_points_3[indexr] = 0;

            }

            if (points_selected.Count > 1)
            {
                objetiveposition[indexr] = points_selected[points_selected.Count - 1];
            }
            else
            {
                objetiveposition[indexr] = 0;
            }

            // The line and the preview are moved into the saved lists, and the fields are cleared
            // before clean_temp, which would otherwise destroy them.
            lineRenderersFinal[indexr] = lineRendererSelected.gameObject;

            lineRendererSelected = null;


            typehuman_final[indexr] = type_body_selected;
            body_final[indexr] = id_body_selected;
            isobjetive_final[indexr] = is_objetive_selected;
            initial_rotation_final[indexr] = initial_rotation_selected;
            character_saved[indexr] = zombie_character_selected;
            zombie_character_selected = null;


            initial_speed_final[indexr] = initial_speed_selected;
            initial_starttowalk_final[indexr] = initial_starttowalk_selected;
            
            initial_waittime1_final[indexr] = initial_waittime1_selected;
            initial_waittime2_final[indexr] = initial_waittime2_selected;
            initial_waittime3_final[indexr] = initial_waittime3_selected;             

            timetoup_final[indexr] = timetoup_selected;

            // The existing start marker is moved to 1 unit above the new first box.
            initialboxspawn[indexr].transform.position = box_points_selected[0].transform.position + new Vector3(0f, 1f, 0f);

            update_list_ui_character();
            update_zombies_objetive_and_humans(iszombie);
            ui_character_parameters.SetActive(false);
            clean_temp();


        }
        else
        {

            //**********************************************
            //Si es nuevo se crea con nuevos datos
            uniqueIDs.Add(uniqueID_selected);

            // counter catches up with the id reserved by new_character_line, which was counter +
            // 1.
            counter++;


            //crea linea 


            if (points_selected.Count > 0)
            {
                // The same slot mapping as the replace branch: one point stores only the start
                // with final 0, two points store start and final, and each further point fills the
                // next waypoint.
                initialpositionsID.Add(points_selected[0]);
               
                
                if (points_selected.Count > 1)
                {
                    objetiveposition.Add(points_selected[points_selected.Count - 1]);
                }
                else
                {
                    objetiveposition.Add(0);
                }

                if (points_selected.Count > 2)
                {
                    intermedio_points_1.Add(points_selected[1]);
                }
                else
                {
                    intermedio_points_1.Add(0);
                }
                if (points_selected.Count > 3)
                {
                    intermedio_points_2.Add(points_selected[2]);
                }
                else
                {
                    intermedio_points_2.Add(0);
                }
                if (points_selected.Count > 4)
                {
                    intermedio_points_3.Add(points_selected[3]);
                }
                else
                {
                    intermedio_points_3.Add(0);
                }




                // The edited line becomes the saved line and is recoloured with its kind's saved
                // colour.
                lineRenderersFinal.Add(lineRendererSelected.gameObject);

                lineRendererSelected.GetComponent<Renderer>().material.color = (iszombie) ? BoxColorZombie : BoxColorHuman;

                Color c = lineRendererSelected.GetComponent<Renderer>().material.color;
                lineRendererSelected.GetComponent<Renderer>().material.SetColor("_RenderBehindColor", new Color(c.r, c.g, c.b, alphacolor));



                lineRendererSelected = null;




                //crea box 
                GameObject bxinitial = Instantiate(boxspawn_character, box_points_selected[0].transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
                bxinitial.GetComponent<Renderer>().material.color = (iszombie) ? BoxColorZombie : BoxColorHuman;

                Color cb = bxinitial.GetComponent<Renderer>().material.color;
                bxinitial.GetComponent<Renderer>().material.SetColor("_RenderBehindColor", new Color(cb.r, cb.g, cb.b, alphacolor));

                bxinitial.SetActive(true);
                bxinitial.transform.parent = box_initials_spawn_container;

                tk2dTextMesh txtmesh = bxinitial.GetComponentInChildren<tk2dTextMesh>();
                txtmesh.text = (uniqueID_selected) + string.Empty;
                txtmesh.Commit();
                txtmesh.color = (iszombie) ? BoxColorZombie : BoxColorHuman;

                initialboxspawn.Add(bxinitial);

                typehuman_final.Add(type_body_selected);

                body_final.Add(id_body_selected);

                isobjetive_final.Add(is_objetive_selected);

                initial_rotation_final.Add(initial_rotation_selected);

                character_saved.Add(zombie_character_selected);
                zombie_character_selected = null;

                // A moving character saved with speed 0 or start-to-walk 0 gets 0.5 and 0.1
                // instead.
                if (points_selected.Count > 1 && initial_speed_selected == 0.0f)
                {
                    initial_speed_selected = 0.5f;
                }
                initial_speed_final.Add(initial_speed_selected);

                if (points_selected.Count > 1 && initial_starttowalk_selected == 0.0f)
                {
                    initial_starttowalk_selected = 0.1f;
                }
                initial_starttowalk_final.Add(initial_starttowalk_selected);

                initial_waittime1_final.Add(initial_waittime1_selected);
                initial_waittime2_final.Add(initial_waittime2_selected);
                initial_waittime3_final.Add(initial_waittime3_selected);

                //condiciones especiales de zombies

                // 03 jack in a box  04 hide in a hamper
                if (type_body_selected == 3 || type_body_selected == 4)
                {
                    // Zombie states 3 and 4 need a time-to-up above zero, so 0 is replaced by 0.1.
                    if (timetoup_selected == 0.0f)
                    {
                        timetoup_selected = 0.1f;
                    }

                }
                timetoup_final.Add(timetoup_selected);



                GameObject botonzombie = Instantiate(ui_character_created_template) as GameObject;

                EditorCharacter ec = botonzombie.GetComponent<EditorCharacter>();
                // The button's list id is the new last index, and its uniqueID is the reserved id.
                ec.idfromlist = initialpositionsID.Count - 1;
                ec.iszombie = iszombie;
                ec.uniqueID = uniqueID_selected;
                ec.update_text();

                botonzombie.transform.parent = ui_character_created_container;
                ui_characters_created.Add(botonzombie);

                update_list_ui_character();
                update_zombies_objetive_and_humans(iszombie);
                ui_character_parameters.SetActive(false);
                // The save-mission button object is activated only once at least two characters
                // are stored.
                if (uniqueIDs.Count > 1)
                {
                    ui_btn_savemission.SetActive(true);
                }

                clean_temp();


            }
        }

    }

    /// <summary>
    /// Recounts humans and zombies and brings both mission limits into range. With newzombie set,
    /// the zombie objective becomes the total number of zombies. It is capped at that total, and a
    /// value of 0 or below resets it to the total, so lowering from 1 wraps to the maximum. Allowed
    /// human deaths are raised to at least 1 and then capped at the human count. With 3 humans, 5
    /// becomes 3; with no humans the result is 0.
    /// </summary>
    void update_zombies_objetive_and_humans(bool newzombie)
    {
        total_zombies = 0;
        total_humans = 0;
        for (int i = 0; i < typehuman_final.Count; i++)
        {
            if (typehuman_final[i] == 0)
            {
                total_humans++;
            }
            else
            {
                total_zombies++;
            }
        }

        if (newzombie)
        {
            zombies_objetive = total_zombies;
        }

        if (zombies_objetive > total_zombies)
        {
            zombies_objetive = total_zombies;
        }

        if (zombies_objetive <= 0)
        {
            zombies_objetive = total_zombies;
        }

        if (total_humans>0 && humans_permitted<=0)
        {
            humans_permitted = 1;
        }

        if (humans_permitted < 1)
        {
            humans_permitted = 1;
        }

        humans_permitted = Mathf.Min(total_humans, humans_permitted);

        update_ui_player_parameters();
    }

    /// <summary>
    /// Ends edit mode and discards unsaved editing state. It hides the spawn boxes, re-enables the
    /// start markers, destroys the preview and line still referenced by the editing fields,
    /// uncolours the selected boxes, and resets every "_selected" value to its default, including
    /// iszombie = false and a rotation of 180.
    /// </summary>
    void clean_temp()
    {
        spawn_container.gameObject.SetActive(false);
        activate_collider_boxplayers();


        if (zombie_character_selected != null)
        {
            Destroy(zombie_character_selected);
        }

        if (lineRendererSelected != null)
        {
            Destroy(lineRendererSelected.gameObject);
        }

        // The path boxes are scene spawn boxes, so they are only recoloured here, never destroyed.
        if (box_points_selected.Count > 0)
        {
            foreach (GameObject g in box_points_selected)
            {
                g.GetComponent<Renderer>().material.color = BoxColorDefault;
                g.GetComponent<Renderer>().material.SetColor("_RenderBehindColor", new Color(BoxColorDefault.r, BoxColorDefault.g, BoxColorDefault.b, alphacolor));
            }
        }

        points_selected.Clear();

        box_points_selected.Clear();
        type_body_selected = 0;
        id_body_selected = 0;
        is_objetive_selected = 0;
        iszombie = false;
        initial_rotation_selected = 180.0f;
        lineRendererSelected = null;
        zombie_character_selected = null;
        initial_speed_selected = 0.0f;
        initial_starttowalk_selected = 0.0f;
       
        initial_waittime1_selected = 0.0f;
        initial_waittime2_selected = 0.0f;
        initial_waittime3_selected = 0.0f;
        timetoup_selected = 0.0f;

        hide_ui_character_parameters();
        disable_cam_character();
        creating_new_zombie_state = false;


    }



    /// <summary>
    /// Stacks the list buttons from the top, 10 units apart, and sets the scroll length to count ×
    /// 10 × 1.02. For example, 4 buttons give 40.8.
    /// </summary>
    void update_list_ui_character()
    {

        ui_middleleft_menu_container.gameObject.SetActive(true);


        for (int i = 0; i < ui_characters_created.Count; i++)
        {
            ui_characters_created[i].transform.localPosition = new Vector3(0, -i * 10, 0);
            ui_characters_created[i].SetActive(true);

        }

        ui_contentzombies_scrollArea.ContentLength = ui_characters_created.Count * 10 * (1.02f);//boton + zombi_gap

        ui_character_created_template.SetActive(false);
    }


    /// <summary>
    /// Fills superzombies_permitted. A preference "editorplus" equal to "Z" unlocks all 18 special
    /// ids. Otherwise, for each of five groups of four ids, the saved value for that group unlocks
    /// a prefix of it: 2 unlocks one id, 3 unlocks two, 4 unlocks three and 99 unlocks all four;
    /// any other value unlocks none.
    /// </summary>
    void check_zombies_blocked()
    {
        string editorplus = PlayerPrefs.GetString("editorplus", "A");

        if (editorplus == "Z")
        {
            superzombies_permitted = new List<int>() { 21, 25, 22, 24, 26, 29, 28, 30, 23, 32, 33, 36, 35, 31, 37, 38, 27, 34 };
        }
        else
        {
            int[] semana1 = new int[] { 21, 25, 22, 24 };
            int[] semana12 = new int[] { 26, 29, 28, 30 };
            int[] semana3 = new int[] { 23, 32, 33, 36 };
            int[] semana4 = new int[] { 35, 31, 37, 38 };
            // The fifth group repeats id 34, so the list can hold it more than once; Contains
            // still works with duplicates.
            int[] semana5 = new int[] { 27, 34, 34, 34 };

            superzombies_permitted = new List<int>();
            //cuantos superzombies, para qué semana?
            // semana1:{21,25,22,24}, semana12:{26,29,28,30},  semana3:{23,32,33,36},  semana4:{35,31,37,38},  semana5:{27,34,34,34}

            for (int i = 1; i < 6; i++)
            {

                // For example, group 3 with a saved value of 3 adds ids 23 and 32.
                int sn = SaveLoadData.loadInt("last_zombie_day_unblocked_" + i, 0);

                int[] temp = new int[4];

                switch (i)
                {
                    case 1: temp = semana1; break;
                    case 2: temp = semana12; break;
                    case 3: temp = semana3; break;
                    case 4: temp = semana4; break;
                    case 5: temp = semana5; break;
                }

                switch (sn)
                {
                    case 2:
                        superzombies_permitted.Add(temp[0]);
                        break;
                    case 3:
                        superzombies_permitted.Add(temp[0]);
                        superzombies_permitted.Add(temp[1]);
                        break;
                    case 4:
                        superzombies_permitted.Add(temp[0]);
                        superzombies_permitted.Add(temp[1]);
                        superzombies_permitted.Add(temp[2]);

                        break;
                    case 99:
                        superzombies_permitted.Add(temp[0]);
                        superzombies_permitted.Add(temp[1]);
                        superzombies_permitted.Add(temp[2]);
                        superzombies_permitted.Add(temp[3]);

                        break;

                }





            }

            Debug.Log("superzombies permitted:" + superzombies_permitted);

            string f = string.Empty;
            foreach (int s in superzombies_permitted)
            {
                f = f + s + " // ";
            }

            Debug.Log("superzombies permitted:" + f);

        }
    }
    /// <summary>
    /// Ids below 21 are always permitted. A special id is permitted only if superzombies_permitted
    /// contains it, so with an empty list every special id stays locked. A locked body shows the
    /// lock icon and fades the save-character button to alpha 60 of 255 with its collider off.
    /// </summary>
    void check_if_zombie_blocked()
    {
        bool permitido = false;
        if (id_body_selected<21)
        {
            permitido = true;
        }
        else
        if (superzombies_permitted.Count > 0)
        {
           

            if (superzombies_permitted.Contains(id_body_selected))
            {
                permitido = true;
            }
            else
            {
                permitido = false;
            }
        }
        if (permitido)
        {
            ui_candado_superzombie.SetActive(false);
            btn_savezombie.color = new Color32(0xee, 0x65, 0, 255);
            btn_savezombie.gameObject.GetComponent<Collider>().enabled=true;
        }
        else
        {
            ui_candado_superzombie.SetActive(true);
            btn_savezombie.color = new Color32(0xee, 0x65, 0, 60);
            btn_savezombie.gameObject.GetComponent<Collider>().enabled = false;
        }
    }


    /// <summary>
    /// Steps the body id forward. Zombies go 2 to 8, then 21 up to
    /// DeadHunter.ultimo_id_superzombie, then back to 2. Humans wrap from 8 straight to 2. The lock
    /// and the preview are refreshed after each step.
    /// </summary>
    void change_body_up()
    {
       
        if (id_body_selected < 8)
        {
            id_body_selected++;
        } else
            if (id_body_selected ==8)
        {
            if (iszombie)
            {
                id_body_selected=21;
            }else
            {
                id_body_selected = 2;
            }
        }
     
        else
            if (id_body_selected>20 && id_body_selected < DeadHunter.ultimo_id_superzombie)
            {
                id_body_selected++;
            }
            else
                if (id_body_selected >= DeadHunter.ultimo_id_superzombie)
                {
                    id_body_selected = 2;
                }
                
            
        check_if_zombie_blocked();
        create_zombie_character();
               

    }

    /// <summary>
    /// Steps the body id back along the same cycle. Zombies go from 2 to the last special id and
    /// from 21 to 8; humans go from 2 to 8.
    /// </summary>
    void change_body_down()
    {

        if (id_body_selected > 2 && id_body_selected<20)
        {
            id_body_selected--;
        }else
            if (id_body_selected ==2)
        {
            if (iszombie)
            {
                id_body_selected = DeadHunter.ultimo_id_superzombie;
            }
            else
            {
                id_body_selected = 8;
            }
        } else
            if (id_body_selected>21 && id_body_selected<= DeadHunter.ultimo_id_superzombie )
        {
            id_body_selected--;
        }
            else
            
                if (id_body_selected==21)
                {
                    id_body_selected = 8;
                }
            
        
        check_if_zombie_blocked();
        create_zombie_character();

    }


    /// <summary>
    /// Turns the preview 45 degrees clockwise, wrapping 315 to 0. The down button wraps 45 to 360
    /// instead, so both 0 and 360 can appear.
    /// </summary>
    void change_rotation_up()
    {
        initial_rotation_selected += 45.0f;
        if (initial_rotation_selected >= 360.0f)
        {
            initial_rotation_selected = 0.0f;
        }
        zombie_character_selected.transform.eulerAngles = new Vector3(0, initial_rotation_selected, 0);
        check_ui_character();
    }

    void change_rotation_down()
    {
        initial_rotation_selected -= 45.0f;
        if (initial_rotation_selected <= 0.0f)
        {
            initial_rotation_selected = 360.0f;
        }
        zombie_character_selected.transform.eulerAngles = new Vector3(0, initial_rotation_selected, 0);
        check_ui_character();
    }

    /// <summary>
    /// Destroys the preview character, if any, and parks the preview camera.
    /// </summary>
    void delete_zombie_character_selected()
    {
        if (zombie_character_selected != null)
        {
            Destroy(zombie_character_selected);

        }

        disable_cam_character();
    }

    /// <summary>
    /// Sets the type to human (0) or to zombie state 2, and picks a random regular body from 2 to
    /// 8, since Random.Range excludes the upper int bound. The preview is built 0.1 seconds later
    /// through Invoke.
    /// </summary>
    void new_zombie_character_selected()
    {
        type_body_selected = (!iszombie) ? 0 : 2;
        id_body_selected = UnityEngine.Random.Range(2, 9);
        Invoke("create_zombie_character", 0.1f);
    }

    /// <summary>
    /// Cycles the zombie state through 1 to 4. A human's 0 steps up to 1, and stepping down from 1
    /// or 0 gives 4. The preview is rebuilt each time.
    /// </summary>
    void change_zombie_status_up()
    {
        if (type_body_selected < 4)
        {
            type_body_selected++;
        }
        else
        {
            type_body_selected = 1;
        }
        create_zombie_character();
    }

    void change_zombie_status_down()
    {
        if (type_body_selected > 1)
        {
            type_body_selected--;
        }
        else
        {
            type_body_selected = 4;
        }
        create_zombie_character();
    }

    /// <summary>
    /// Moves the preview camera far away instead of disabling it.
    /// </summary>
    void disable_cam_character()
    {
        CamCharacter.transform.position = new Vector3(1000, 1000, 1000);

    }

    /// <summary>
    /// Brings the parameter panel in line with the current edit. It shows the zombie-state row only
    /// for zombies and the wait rows according to the number of points. It keeps the preview camera
    /// over the character and normalises the timing values before writing them to the texts.
    /// </summary>
    void check_ui_character()
    {
        if (!iszombie)
        {
            ui_character_zombiestatus.SetActive(false);
        }
        else
        {
            ui_character_zombiestatus.SetActive(true);
        }

        // puntos
        Debug.Log("puntos count:" + points_selected.Count);
        // One point shows no timing rows. Two points show speed, start delay and the first wait.
        // Three add the second wait, and four or five add the third.
        switch (points_selected.Count)
        {

            case 0:
                ui_character_initialwaittime.SetActive(false);
                ui_character_initialspeed.SetActive(false);
                ui_character_waittime1.SetActive(false);
                ui_character_waittime2.SetActive(false);
                ui_character_waittime3.SetActive(false);

                break;
            case 1:
                ui_character_initialwaittime.SetActive(false);
                ui_character_initialspeed.SetActive(false);
                ui_character_waittime1.SetActive(false);
                ui_character_waittime2.SetActive(false);
                ui_character_waittime3.SetActive(false);
                break;

            case 2:
                if (initial_speed_selected == 0.0f)
                {
                    initial_speed_selected = 0.5f;
                }
                ui_character_initialwaittime.SetActive(true);
                ui_character_initialspeed.SetActive(true);
                ui_character_waittime1.SetActive(true);
                ui_character_waittime2.SetActive(false);
                ui_character_waittime3.SetActive(false);
                break;
            case 3:
                
                ui_character_initialwaittime.SetActive(true);
                ui_character_initialspeed.SetActive(true);
                ui_character_waittime1.SetActive(true);
                ui_character_waittime2.SetActive(true);
                ui_character_waittime3.SetActive(false);

                break;
            case 4:
            case 5:
                ui_character_initialwaittime.SetActive(true);
                ui_character_initialspeed.SetActive(true);
                ui_character_waittime1.SetActive(true);
                ui_character_waittime2.SetActive(true);
                ui_character_waittime3.SetActive(true);

                break;




            default:
                break;
        }


        if (zombie_character_selected != null)
        {
            // The preview camera sits 6 above and 5 behind the character along -Z.
            CamCharacter.transform.position = zombie_character_selected.transform.position + new Vector3(0.0f, 6.0f, -5.0f);
            CamCharacter.enabled = true;
        }
        else
        {
            disable_cam_character();
        }

        Debug.Log("type_body_selected:" + type_body_selected);
        // 03 jack in a box  04 hide in a hamper
        if (type_body_selected == 3 || type_body_selected == 4)
        {
            // Time-to-up applies only to zombie states 3 and 4; it defaults to 3 there and is
            // forced to 0 for other types.
            ui_character_starttoup.SetActive(true);
            if (timetoup_selected == 0)
            {
                timetoup_selected = 3.0f;
            }
        }
        else
        {
            ui_character_starttoup.SetActive(false);
            timetoup_selected = 0.0f;
        }


        // A moving path needs a speed and start delay of at least 0.1, while a one-point path has
        // both set to 0.
        if (points_selected.Count > 1)
        {
            initial_speed_selected = Mathf.Max(0.1f, initial_speed_selected);
            initial_starttowalk_selected = Mathf.Max(0.1f, initial_starttowalk_selected);
        }
        else
        {
            initial_speed_selected = 0.0f;
            initial_starttowalk_selected = 0.0f;
        }


        // Speed is rounded to one decimal, so 0.7000001 becomes 7 tenths, which is 0.7.
        initial_speed_selected = 0.1f * Mathf.RoundToInt(initial_speed_selected * 10.0f);

        initialspeed_text.text = string.Empty + initial_speed_selected;
        initialspeed_text.Commit();

        string t = string.Empty + initial_starttowalk_selected;
        // A start delay at the 0.1 minimum is shown as "0".
        if (initial_starttowalk_selected <= 0.1f)
        {
            t = "0";
        }
        initialstarttowalk_text.text = t;
        initialstarttowalk_text.Commit();
        waittime1_text.text = string.Empty + initial_waittime1_selected;
        waittime1_text.Commit();
        waittime2_text.text = string.Empty + initial_waittime2_selected;
        waittime2_text.Commit();
        waittime3_text.text = string.Empty + initial_waittime3_selected;
        waittime3_text.Commit();
        timetoup_text.text = string.Empty + timetoup_selected;
        timetoup_text.Commit();




    }

    /// <summary>
    /// Rebuilds the preview on the first path box using the selected body and rotation. It does
    /// nothing when the path is empty. The body-to-prefab mapping and cuerpo_id rule match
    /// open_mission. Any zombie type also sets is_objetive_selected to 1.
    /// </summary>
    void create_zombie_character()
    {
      

        if (box_points_selected.Count == 0)
        {
            return;
        }



        if (zombie_character_selected != null)
        {
            Destroy(zombie_character_selected);
        }

        Quaternion qua = Quaternion.Euler(new Vector3(0f, (initial_rotation_selected), 0f));
        Debug.Log("creat_charcter_body:" + id_body_selected);



        switch (id_body_selected)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
                zombie_character_selected = Instantiate(Resources.Load("Prefabs/character01v2"), box_points_selected[0].transform.position, qua) as GameObject;
                break;
            case 7:
            case 8:
            case 9:
                zombie_character_selected = Instantiate(Resources.Load("Prefabs/character07"), box_points_selected[0].transform.position, qua) as GameObject;
                break;
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
            case 26:
            case 27:
            case 28:
            case 29:
            case 30:
            case 31:
            case 32:
            case 33:
            case 34:
            case 35:
            case 36:
            case 37:
            case 38:

                string newa = "Prefabs/characterSp" + id_body_selected;
                zombie_character_selected = Instantiate(Resources.Load(newa), box_points_selected[0].transform.position, qua) as GameObject;
                break;
            default:
                break;
        }




        zombie_character_selected.SetActive(true);
        PersonControl2 personcontroller = zombie_character_selected.GetComponent<PersonControl2>();
        personcontroller.person_actual_type = type_body_selected;
        if (type_body_selected != 0)
        {
            personcontroller.isobjetive = 1;
            is_objetive_selected = 1;
        }
        else
        {
            personcontroller.isobjetive = 0;
            is_objetive_selected = 0;
        }

        if (id_body_selected < 20)
        {
            personcontroller.cuerpo_id = id_body_selected - 2;
        }
        else
        {
            personcontroller.cuerpo_id = 0;
        }



        check_ui_character();

    }

    /// <summary>
    /// Raises speed by 0.1 up to 3.0 and switches the hint to the speed step.
    /// </summary>
    void change_initial_speed_up()
    {
        initial_speed_selected += 0.1f;
        if (initial_speed_selected > 3.0f)
        {
            initial_speed_selected = 3.0f;
        }
        check_ui_character();
        status = type_status.changespeed;
        mypanelinfo.update_instructions(status);
    }

    /// <summary>
    /// Lowers speed by 0.1 down to 0. check_ui_character then raises it back to 0.1 if the path
    /// moves.
    /// </summary>
    void change_initial_speed_down()
    {
        initial_speed_selected -= 0.1f;
        if (initial_speed_selected < 0.0f)
        {
            initial_speed_selected = 0.0f;
        }
        check_ui_character();
    }

    /// <summary>
    /// These buttons change the start-to-walk delay in steps of 0.5. From the 0.1 minimum they give
    /// 0.6, 1.1 and so on.
    /// </summary>
    void change_initial_waittime_up()
    {
        initial_starttowalk_selected += 0.5f;
        check_ui_character();
    }

    void change_initial_waittime_down()
    {
        initial_starttowalk_selected -= 0.5f;
        if (initial_starttowalk_selected < 0.0f)
        {
            initial_starttowalk_selected = 0.0f;
        }
        check_ui_character();
    }

    /// <summary>
    /// Each waypoint wait moves in 0.5 steps and the down buttons stop at 0.
    /// </summary>
    void change_waittime1_up()
    {
        initial_waittime1_selected += 0.5f;
        check_ui_character();
    }

    void change_waittime1_down()
    {
        initial_waittime1_selected -= 0.5f;
        initial_waittime1_selected = Mathf.Max(0.0f, initial_waittime1_selected);
        check_ui_character();
    }

    void change_waittime2_up()
    {
        initial_waittime2_selected += 0.5f;
        check_ui_character();
    }

    void change_waittime2_down()
    {
        initial_waittime2_selected -= 0.5f;
        initial_waittime2_selected = Mathf.Max(0.0f, initial_waittime2_selected);
        check_ui_character();
    }

    void change_waittime3_up()
    {
        initial_waittime3_selected += 0.5f;
        check_ui_character();
    }

    void change_waittime3_down()
    {
        initial_waittime3_selected -= 0.5f;
        initial_waittime3_selected = Mathf.Max(0.0f, initial_waittime3_selected);
        check_ui_character();
    }


    /// <summary>
    /// Time-to-up moves in 0.5 steps, with no upper limit, and stops at 0. check_ui_character
    /// resets it when the type is not 3 or 4.
    /// </summary>
    void change_timeup_up()
    {
        timetoup_selected += 0.5f;
        check_ui_character();
    }

    void change_timeup_down()
    {
        timetoup_selected -= 0.5f;
        timetoup_selected = Mathf.Max(0.0f, timetoup_selected);
        check_ui_character();
    }

    /// <summary>
    /// Loads a saved character into the editing fields and enters edit mode. It first runs
    /// clean_temp, then rebuilds the path from the stored start, non-zero waypoints and final
    /// point, in that order. It points the editing fields at the saved line and instance and copies
    /// the timing values. Because the id stays in uniqueIDs, a later save overwrites this
    /// character.
    /// </summary>
    public void select_character(int unique_idlist, bool iszombielist)
    {
        clean_temp();
        deactivate_bnt_savemission();
        spawn_container.gameObject.SetActive(true);
        Deactivate_collider_boxplayers();


        Debug.Log("select character:" + unique_idlist);
        // busca character desde el id
        int indexf = uniqueIDs.IndexOf(unique_idlist);

        uniqueID_selected = unique_idlist;
        points_selected.Add(initialpositionsID[indexf]);
        box_points_selected.Add(spawns[points_selected[0]].gameObject);

        if (intermedio_points_1[indexf] != 0)
        {
            points_selected.Add(intermedio_points_1[indexf]);
            box_points_selected.Add(spawns[points_selected[points_selected.Count - 1]].gameObject);
        }
        if (intermedio_points_2[indexf] != 0)
        {
            points_selected.Add(intermedio_points_2[indexf]);
            box_points_selected.Add(spawns[points_selected[points_selected.Count - 1]].gameObject);
        }
        if (intermedio_points_3[indexf] != 0)
        {
            points_selected.Add(intermedio_points_3[indexf]);
            box_points_selected.Add(spawns[points_selected[points_selected.Count - 1]].gameObject);
        }

        if (objetiveposition[indexf] != 0)
        {
            points_selected.Add(objetiveposition[indexf]);
            box_points_selected.Add(spawns[points_selected[points_selected.Count - 1]].gameObject);
        }



     // The editing line and preview are the saved objects themselves, not copies.
     lineRendererSelected = lineRenderersFinal[indexf].GetComponent<LineRenderer>();
         type_body_selected = typehuman_final[indexf];
       id_body_selected = body_final[indexf];
      is_objetive_selected = isobjetive_final[indexf];
         initial_rotation_selected = initial_rotation_final[indexf];
      zombie_character_selected = character_saved[indexf];



    initial_speed_selected = initial_speed_final[indexf];
     initial_starttowalk_selected = initial_starttowalk_final[indexf];
     
    initial_waittime1_selected = initial_waittime1_final[indexf];
    initial_waittime2_selected = initial_waittime2_final[indexf];
     initial_waittime3_selected = initial_waittime3_final[indexf];
     timetoup_selected = timetoup_final[indexf];

        iszombie = iszombielist;
        // colores
        foreach (GameObject spawnsel in box_points_selected)
        {
            // Every box of the path is coloured with the kind's selected colour.
            spawnsel.GetComponent<Renderer>().material.color = (iszombie) ? BoxColorZombieSelected : BoxColorHumanSelected;

            Color c = spawnsel.GetComponent<Renderer>().material.color;
            spawnsel.GetComponent<Renderer>().material.SetColor("_RenderBehindColor", new Color(c.r, c.g, c.b, alphacolor));
        }
        // The camera flies to the character, and the character list is collapsed.
        CamEditorTBPan.FlyTo(zombie_character_selected.transform.position);
        creating_new_zombie_state = true;
        show_ui_character_parameters();
        check_ui_character();
        status = type_status.zombie_seleccionado;
       mypanelinfo.update_instructions(status, iszombie);
        ui_menu_character_replegado = true;
        show_hide_characters_list();


    }

    /// <summary>
    /// Leaves edit mode without saving. If the character already existed, it is deleted entirely
    /// through delete_character. A new one has the labels on its points removed for slots 0 to 5
    /// and is discarded by clean_temp. The hint, list and mission limits are refreshed afterwards.
    /// </summary>
    void cancelar_change_character_line()
    {
        creating_new_zombie_state = false;
        activate_bnt_savemission();
        if (uniqueIDs.Contains(uniqueID_selected))
        {

            delete_character(uniqueID_selected);


        }
        else
        {
    //delete _zombies creado
            foreach (int i in points_selected)
            {
                // Slots 0 to 5 cover every label letter a five-point path can use.
                for (int j = 0; j < 6; j++)
                {
                    update_intermedio_punto(i, uniqueID_selected, j, false, iszombie);
                }

            }
            clean_temp();
        }
        
        status = type_status.esperandonuevozombie;
        mypanelinfo.update_instructions(status);
        ui_character_parameters.SetActive(false);
        update_list_ui_character();
        update_zombies_objetive_and_humans(iszombie);
    }

    /// <summary>
    /// Removes the character with this id. It deletes its labels on all five path slots, removes
    /// index indexr from every parallel list, destroys its line, instance, start marker and list
    /// button, uncolours every spawn box and ends edit mode. Any new parallel list must also be
    /// removed here at the same index to keep the lists aligned.
    /// </summary>
    public void delete_character(int unique_idlist)
    {
        status = type_status.zombie_eliminado;
        int indexr = uniqueIDs.IndexOf(unique_idlist);

        // This local iszombie hides the field and takes the kind from the stored type.
        bool iszombie = (typehuman_final[indexr] == 0) ? false : true;
        // Empty slots hold spawn 0, so labels on spawn 0 are also removed for this character.
        for (int j = 0; j < 6; j++)
        {
            update_intermedio_punto(initialpositionsID[indexr], unique_idlist, j, false,  iszombie);
            update_intermedio_punto(intermedio_points_1[indexr], unique_idlist, j, false, iszombie);
            update_intermedio_punto(intermedio_points_2[indexr], unique_idlist, j, false, iszombie);
            update_intermedio_punto(intermedio_points_3[indexr], unique_idlist, j, false, iszombie);
            update_intermedio_punto(objetiveposition[indexr], unique_idlist, j, false, iszombie);
        }


        uniqueIDs.RemoveAt(indexr);
        initialpositionsID.RemoveAt(indexr);
        intermedio_points_1.RemoveAt(indexr);
        intermedio_points_2.RemoveAt(indexr);
        intermedio_points_3.RemoveAt(indexr);
        objetiveposition.RemoveAt(indexr);
        Destroy(lineRenderersFinal[indexr]);
        lineRenderersFinal.RemoveAt(indexr);
        typehuman_final.RemoveAt(indexr);
        body_final.RemoveAt(indexr);
        isobjetive_final.RemoveAt(indexr);
        initial_rotation_final.RemoveAt(indexr);
        Destroy(character_saved[indexr]);
        character_saved.RemoveAt(indexr);
        initial_speed_final.RemoveAt(indexr);
        initial_starttowalk_final.RemoveAt(indexr);
        initial_waittime1_final.RemoveAt(indexr);
        initial_waittime2_final.RemoveAt(indexr);
        initial_waittime3_final.RemoveAt(indexr);
        timetoup_final.RemoveAt(indexr);



        foreach (Transform spawnsel in spawns)
        {
            spawnsel.GetComponent<Renderer>().material.color = BoxColorDefault;
            spawnsel.GetComponent<Renderer>().material.SetColor("_RenderBehindColor", new Color(BoxColorDefault.r, BoxColorDefault.g, BoxColorDefault.b, alphacolor));
        }


        Destroy(initialboxspawn[indexr]);
   
        initialboxspawn.RemoveAt(indexr);

       

        Destroy(ui_characters_created[indexr]);
        ui_characters_created.RemoveAt(indexr);
        clean_temp();
        update_list_ui_character();
    }

    /// <summary>
    /// Moves the character list between two places relative to ui_downright_ref, 86 above and 1
    /// below along Y, and flips the flag.
    /// </summary>
    void show_hide_characters_list()
    {

        if (!ui_menu_character_replegado)
        {
            ui_middleleft_menu_container.transform.position = ui_downright_ref.position + new Vector3(-147f, 86f, 0f);
            ui_menu_character_replegado = true;
        }
        else
        {
            ui_middleleft_menu_container.transform.position = ui_downright_ref.position + new Vector3(-147f, -1, 0f);
            ui_menu_character_replegado = false;
        }
    }








    /// <summary>
    /// Toggles the character panel using ui_character_parameters_visible.
    /// </summary>
    void show_hide_ui_character_parameters()
    {


        if (ui_character_parameters_visible)
        {
            hide_ui_character_parameters();
        }
        else
        {
            show_ui_character_parameters();
        }
    }

    /// <summary>
    /// The character panel replaces the character list and the player panel.
    /// </summary>
    void show_ui_character_parameters()
    {
        ui_character_parameters_visible = true;
        ui_character_parameters.SetActive(true);
        ui_zombielist_parameters.SetActive(false);
        ui_player_parameters.SetActive(false);
    }

    void hide_ui_character_parameters()
    {
        ui_character_parameters_visible = false;
        ui_character_parameters.SetActive(false);
        ui_zombielist_parameters.SetActive(true);
        ui_player_parameters.SetActive(true);
    }



    /// <summary>
    /// Toggling the player panel also re-enables the save-mission button.
    /// </summary>
    void show_hide_ui_player_parameters()
    {
        activate_bnt_savemission();
        if (ui_player_parameters_visible)
        {
            hide_ui_player_parameters();
        }
        else
        {
            show_ui_player_parameters();
        }
    }

    /// <summary>
    /// Shows the player panel, hides the character panel and flies the camera to the player marker.
    /// </summary>
    void show_ui_player_parameters()
    {
        ui_player_parameters_visible = true;
        ui_player_parameters.transform.position = ui_downright_ref.position + new Vector3(-78f, 1.3f, 0f);
        ui_character_parameters.SetActive(false);
        ui_player_parameters.SetActive(true);
        moveCamToPlayer();
        update_ui_player_parameters();
    }

    /// <summary>
    /// Moves the player panel 123 units below the reference instead of deactivating it.
    /// </summary>
    void hide_ui_player_parameters()
    {
        ui_player_parameters_visible = false;
        ui_player_parameters.transform.position = ui_downright_ref.position + new Vector3(-78f, -123f, 0f);
        ui_player_parameters.SetActive(true);
    }

    /// <summary>
    /// Writes the allowed human deaths, translated weather and helicopter time to the panel, and
    /// shows either the player or the helicopter subpanel. It also rounds posOffset up to
    /// hundredths, so 1.234 becomes 1.24.
    /// </summary>
    void update_ui_player_parameters()
    {

        humans_permitted_text.text = humans_permitted + string.Empty;
        humans_permitted_text.Commit();
        weather_text.text = LoadLanguage.gettext(weather);
        weather_text.Commit();
        posOffset = 0.01f*Mathf.CeilToInt(posOffset * 100);


  
        if (helicopter > 0)
        {
            ui_player_player_subpanel.SetActive(false);
            ui_player_helicopter_subpanel.SetActive(true);
        }
        else
        {
            ui_player_player_subpanel.SetActive(true);
            ui_player_helicopter_subpanel.SetActive(false);
        }


        helicopterTime_text.text = helicopterTime + "s";
        helicopterTime_text.Commit();
    }

    /// <summary>
    /// Moves to the next player spawn, wrapping to 0 after the last one. The offset is reset, the
    /// marker repositioned, the camera moved and the yaw re-centred.
    /// </summary>
    void change_posID_up()
    {
        PlayerPosId += 1;
        if (PlayerPosId >= spawnplayervalues.Length)
        {
            PlayerPosId = 0;
        }
        posOffset = 0.0f;
        update_posPlayer();
        moveCamToPlayer();
        ResetRotation();
        update_ui_player_parameters();
    }

    void change_posID_down()
    {
        PlayerPosId -= 1;
        if (PlayerPosId < 0)
        {
            PlayerPosId = spawnplayervalues.Length - 1;
        }
        posOffset = 0.0f;
        update_posPlayer();
        moveCamToPlayer();
        ResetRotation();
        update_ui_player_parameters();
    }


    /// <summary>
    /// Shifts the player by 1 along the spawn's axis; update_posPlayer clamps it.
    /// </summary>
    void change_Offset_up()
    {
        posOffset += 1.0f;
        update_posPlayer();
        update_ui_player_parameters();
    }

    void change_Offset_down()
    {
        posOffset -= 1.0f;
        update_posPlayer();
        update_ui_player_parameters();
    }

    /// <summary>
    /// Pitch and yaw change in 5 degree steps; updateRotationPlayer then limits them.
    /// </summary>
    void change_rotation_x_up()
    {
        PlayerRotation += new Vector3(5.0f, 0, 0);
        updateRotationPlayer();
    }

    void change_rotation_x_down()
    {
        PlayerRotation -= new Vector3(5.0f, 0, 0);
        updateRotationPlayer();
    }

    void change_rotation_y_up()
    {
        PlayerRotation += new Vector3(0f, 5.0f, 0);
        updateRotationPlayer();
    }

    void change_rotation_y_down()
    {
        PlayerRotation -= new Vector3(0f, 5.0f, 0);
        updateRotationPlayer();
    }

    /// <summary>
    /// Limits the player angles to the current spawn's ranges after rounding up to tenths. Unless
    /// ladooPuesto is set, yaw is brought into 0 to 360 with one wrap. It is then kept within 0 to
    /// yaw_min or yaw_max to 360, an arc through 0. With yaw_min 60 and yaw_max 300, 90 becomes 60,
    /// 200 becomes 300 and 330 stays. With ladooPuesto, yaw is simply clamped between yaw_min and
    /// yaw_max.
    /// </summary>
    void updateRotationPlayer()
    {
        float ry = 0.1f * Mathf.CeilToInt(PlayerRotation.y*10);
        if (!spawnplayervalues[PlayerPosId].ladooPuesto)
        {// limita rotacion del personaje, solo mirando hacia delante, nunca hacia atrás y siempre hacia dentro del límire
            if (ry > 360.0f)
            {
                ry = ry - 360.0f;
            }
            if (ry < 0.0f)
            {
                ry = 360.0f + ry;
            }
            if (ry >= 0.0f && ry < 180.0f)
            {
                ry = Mathf.Min(ry, spawnplayervalues[PlayerPosId].yaw_min);
            }
            else
            {
                ry = Mathf.Max(ry, spawnplayervalues[PlayerPosId].yaw_max);
            }

        }
        else
        {// solo limita extemos
            ry = Mathf.Clamp(ry, spawnplayervalues[PlayerPosId].yaw_min, spawnplayervalues[PlayerPosId].yaw_max);
        }

        
        // limita rotacion de inclinacion
        float rx = 0.1f * Mathf.CeilToInt(PlayerRotation.x * 10);
        if (rx > 360.0f)
        {
            rx = rx - 360.0f;
        }
        if (rx < 0.0f)
        {
            rx = 360.0f + rx;
        }

        if (rx >= 0.0f && rx < 180.0f)
        {
            rx = Mathf.Min(rx, spawnplayervalues[PlayerPosId].pitch_min);
        }
        else
        {
            rx = Mathf.Max(rx, spawnplayervalues[PlayerPosId].pitch_max);
        }

        PlayerRotation = new Vector3(rx, ry, 0.0f);
        boxPlayerEditor.eulerAngles = PlayerRotation;

        update_ui_player_parameters();
    }

    /// <summary>
    /// Points the marker at the middle of the spawn's allowed yaw arc, with pitch 0. The arc width
    /// is yaw_min + (360 - yaw_max), and the middle lies half of that before yaw_min. With yaw_min
    /// 40 and yaw_max 280, the width is 120 and the middle is -20, which becomes 340.
    /// </summary>
    void ResetRotation()
    {
        float del_extem = (spawnplayervalues[PlayerPosId].yaw_min + (360 - spawnplayervalues[PlayerPosId].yaw_max));
        float miranding = (spawnplayervalues[PlayerPosId].yaw_min - del_extem * 0.5f);
        if (miranding < 0.0f)
            miranding = 360 + miranding;

        miranding = 0.1f * Mathf.CeilToInt(miranding * 10);
        boxPlayerEditor.eulerAngles = new Vector3(0, miranding, 0);

        // PlayerRotation is read back from the transform, so it holds Unity's normalised angles.
        PlayerRotation = boxPlayerEditor.eulerAngles;


    }




    /// <summary>
    /// For spawn 0 the camera flies to a point 40 units behind the marker along -Z; for other
    /// spawns it flies to the marker itself.
    /// </summary>
    void moveCamToPlayer()
    {

        if (PlayerPosId == 0)
        {
            CamEditorTBPan.FlyTo(boxPlayerEditor.position + new Vector3(0.0f, 0.0f, -40.0f));
        }
        else
        {
            CamEditorTBPan.FlyTo(boxPlayerEditor.position);
        }
    }


    /// <summary>
    /// Places the marker on its spawn and applies posOffset, rounded up to tenths. It moves along X
    /// when offsetX_max is non-zero, otherwise along Z. The limits are world coordinates, and
    /// posOffset becomes the shift actually applied. With spawn x = 10, offset 3 and offsetX_max
    /// 12, x is clamped to 12 and the offset becomes 2.
    /// </summary>
    void update_posPlayer()
    {
        boxPlayerEditor.position = spawnplayervalues[PlayerPosId].transform.position;
        posOffset = 0.1f * Mathf.CeilToInt(posOffset * 10);
        if (spawnplayervalues[PlayerPosId].offsetX_max!=0.0f)
        { // mueve eje x
            float newx = boxPlayerEditor.position.x + posOffset;
            newx = Mathf.Max(spawnplayervalues[PlayerPosId].offsetX_min, newx);
            newx = Mathf.Min(spawnplayervalues[PlayerPosId].offsetX_max, newx);
            posOffset = newx - boxPlayerEditor.position.x;
            boxPlayerEditor.position += new Vector3(posOffset, 0.0f, 0.0f);
        }
        else
        {// mueve eje z
            float newz = boxPlayerEditor.position.z + posOffset;
            newz = Mathf.Max(spawnplayervalues[PlayerPosId].offsetZ_min, newz);
            newz = Mathf.Min(spawnplayervalues[PlayerPosId].offsetZ_max, newz);
            posOffset = newz - boxPlayerEditor.position.z;
            boxPlayerEditor.position += new Vector3(0.0f, 0.0f, posOffset);
        }
    }


    /// <summary>
    /// Steps the helicopter route; draw_helicopter_line clamps it to the existing routes and
    /// redraws it.
    /// </summary>
    void change_helicopter_plus()
    {
        helicopter += 1;
        draw_helicopter_line();
    }

    void change_helicopter_minus()
    {
        helicopter -= 1;
        draw_helicopter_line();
    }


    /// <summary>
    /// Adds 10 seconds below 40 and 5 from 40 up, capped at 140, so 30 goes to 40 and then 45.
    /// </summary>
    void change_helicopter_time_add()
    {
        if (helicopterTime < 40)
        {
            helicopterTime += 10;
        }
        else
        {
            helicopterTime += 5;
        }
        helicopterTime = Mathf.Min(helicopterTime, 140);
        update_ui_player_parameters();
    }

    /// <summary>
    /// Removes 5 seconds, with a floor of 10.
    /// </summary>
    void change_helicopter_time_no()
    {
        helicopterTime -= 5;
        if (helicopterTime < 10)
        {
            helicopterTime = 10;
        }
        update_ui_player_parameters();
    }




    /// <summary>
    /// Cycles sunny, night, rain and back to sunny; any other value, such as "default", becomes
    /// sunny. The choice is stored in LoadMission.weather before change_lightmap is called.
    /// </summary>
    void change_weather()
    {

        if(weather=="sunny")
        {
            weather = "night";
        }
        else
        if(weather == "night")
        {
            weather = "rain";
        }
        else
         if(weather == "rain")
        {
            weather = "sunny";
        }
        else
        {
            weather = "sunny";
        }

        LoadMission.weather = weather;
        mycreatemutantes.change_lightmap();
        update_ui_player_parameters();
    }

    /// <summary>
    /// Steps the zombie objective by one. update_zombies_objetive_and_humans caps it at the total
    /// and wraps 0 back to the total.
    /// </summary>
    void change_zombiesobjetive_up()
    {
        zombies_objetive+=1;
        update_zombies_objetive_and_humans(false);
    }

    void change_zombiesobjetive_down()
    {
        zombies_objetive-=1;
        update_zombies_objetive_and_humans(false);

    }

    /// <summary>
    /// Steps the allowed human deaths by one. update_zombies_objetive_and_humans keeps it between 1
    /// and the number of humans.
    /// </summary>
    void change_human_permitted_up()
    {
        humans_permitted++;
        update_zombies_objetive_and_humans(false);
    }

    void change_human_permitted_down()
    {
        humans_permitted--;
        update_zombies_objetive_and_humans(false);
    }

}
