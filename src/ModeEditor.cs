/*
 * Drives an in-scene mission editor. Awake clones a tinted box for each child of the "spawns"
 * object into spawns, and the array indices of those boxes are the point ids that stored paths
 * use. Start gathers the player spawn points, then ResetAll empties all state and lists the saved
 * files from SaveMissions. Each stored character is one index across parallel lists headed by
 * uniqueIDs. Those lists are filled either from LoadMission in open_mission_selected or from a
 * temporary selection, which touches, the new_*_line methods and select_character build and
 * save_character_line commits. Most change_* methods step, clamp or wrap one value and refresh its
 * text, and create_mission_file writes everything through SaveMissions in a fixed line order
 * before calling ResetAll.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;

/// <summary>
/// MonoBehaviour that owns every editor value; the per-character lists below must stay the same
/// length and in the same order as uniqueIDs, so any add or remove has to touch all of them
/// together.
/// </summary>
public class ModeEditor : MonoBehaviour
{

	/// <summary>
	/// Phases of the editor; inside this class status is only ever assigned and never tested, so
	/// changing these values does not alter this class's control flow.
	/// </summary>
	public enum type_status {
		inicio, //inicializacion de la variables del editor, nada seleccionado
		nuevamision, // nueva mision
		esperandonuevozombie, // no se esta creando zombie actualmente
		nuevozombie, // ejecutar al crear un zombie nuevo
		puntoinicial, //punto inicial seleccionado 
		otrospuntos, //otros puntos
		panel_general_abierto,
		panel_player_abierto,

		//FICHEROS
		guardando_mision,
		guardando_zombie,
		zombie_actualizado,
		zombie_seleccionado,
		zombie_eliminado,
		};
	public type_status status;
	/// <summary>
	/// Found once in Awake; change_lightmap is called on it after the weather changes and after a
	/// mission file is loaded.
	/// </summary>
	private createmutantes mycreatemutantes;

	/// <summary>
	/// Editor copies of the children of the "spawns" object, in child order; stored point ids index
	/// this array, and each copy keeps its source child's name, which OnFingerDown parses as an
	/// int.
	/// </summary>
	Transform[] spawns;
	public GameObject boxspawn;
	public GameObject boxspawn_character;
	public Transform spawn_container;

	public Camera CamCharacter;
	public Camera CamEditor;
	TBPan CamEditorTBPan;
	/// <summary>
	/// Field-of-view limits in degrees for CamEditor; zoom_in and zoom_out move in steps of 20
	/// between them, so from 60 the values are 40 and then 20.
	/// </summary>
	float max_zoom=60,min_zoom = 20;
	float actual_zoom;


	/// <summary>
	/// Last object touched, assigned in OnFingerDown.
	/// </summary>
	GameObject selected;

	public Color BoxColorDefault=Color.white;
	public Color BoxColorZombieSelected=Color.red;
	public Color BoxColorHumanSelected=Color.green;
	public Color BoxColorZombie=Color.red;
	public Color BoxColorHuman = Color.green;

	/// <summary>
	/// True while a character is being created or edited; it lets layer-16 touches add or remove
	/// path points, and it makes back discard only the current selection.
	/// </summary>
	public bool creating_new_zombie_state = false;

	// game
	int mapa_id;
	string description;
	int reward;
	/// <summary>
	/// The recommended values, rank_incremento and rec_obligatorio go, with mapa_id,
	/// type_mission_id, number_mission and reward, into the first saved line through
	/// SaveMissions.add_line_1 in the order written in create_mission_file.
	/// </summary>
	int rec_power;
	float rec_stability;
	float rec_zoom;
	int rec_capacity;
	float rec_infrared;
	float rank_incremento;
	int rec_obligatorio;


	/// <summary>
	/// zombies_objetive and humans_permitted are kept within the counts by
	/// update_zombies_objetive_and_humans, which recomputes total_zombies and total_humans from
	/// typehuman_final.
	/// </summary>
	int zombies_objetive;
	int total_zombies;
	int humans_permitted;
	int total_humans;
	int unlock_nexttype;
	int unlock_nextmap;
	string scenename;
	int helicopter;
	int helicopterTime;

	/// <summary>
	/// When this is zero, add_line_2 is called without the path id argument.
	/// </summary>
	int CarPathId=0;

	/// <summary>
	/// Value 4 switches on the weapon fields, the weapon panel and add_line_3_arma when saving.
	/// </summary>
	int type_mission_id=3;
	int number_mission=1;

	/// <summary>
	/// Awake calls change_weather, which turns any value other than sunny, night or rain into
	/// "sunny", so the editor starts as sunny.
	/// </summary>
	string weather = "default";

	/// <summary>
	/// Picks the zombie or human colors and whether the zombie status panel shows; clean_temp sets
	/// it back to false.
	/// </summary>
	public bool iszombie=true;
	/// <summary>
	/// Offset along x or z from the chosen player spawn; update_posPlayer rounds it up to a tenth
	/// and clamps the resulting position.
	/// </summary>
	float posOffset=0;
	/// <summary>
	/// Euler angles of the player box; updateRotationPlayer limits x by the spawn's pitch limits
	/// and y by its yaw limits, and forces z to 0.
	/// </summary>
	Vector3 PlayerRotation;
	int PlayerPosId;
	/// <summary>
	/// Weapon id and its four levels, read from a file and written to it only when type_mission_id
	/// is 4; the change_status_* methods cycle each level through 1 to 4.
	/// </summary>
	int arma_cedida_id;
	int power_status_arma_cedida;
	int capacity_status_arma_cedida;
	int stability_status_arma_cedida;
	int zoom_status_arma_cedida;


	/// <summary>
	/// Yaw in degrees for the character being edited; clean_temp resets it to 180.
	/// </summary>
	float initial_rotation_selected=180;
	/// <summary>
	/// Alpha given to the _RenderBehindColor of every tinted box and line.
	/// </summary>
	float alphacolor=0.35f;

	/// <summary>
	/// Filled in Start from the children of "SpawnsPlayer" and indexed by PlayerPosId.
	/// </summary>
	public SpawnPlayerValues[] spawnplayervalues;
	public Transform boxPlayerEditor;
	/// <summary>
	/// Position in this list is the index into every *_final list, the point lists,
	/// lineRenderersFinal, character_saved, initialboxspawn and ui_characters_created.
	/// </summary>
	public List<int> uniqueIDs = new List<int>(); // elementos de lista creado
	/// <summary>
	/// counter + 1 while creating, or the stored id while editing; save_character_line replaces a
	/// slot when uniqueIDs already holds it and appends otherwise.
	/// </summary>
	public int uniqueID_selected;
	/// <summary>
	/// Grows by one per stored character and only ResetAll sets it back to 0, so ids freed by
	/// delete_character are not handed out again.
	/// </summary>
	int counter = 0;
	public Transform ui_character_created_container;
	public Transform ui_downleft_menu_ref;
	public Transform lineRenderer_container;
	public Transform box_initials_spawn_container;
	public Transform ui_middleleft_menu_container, ui_upper_left_ref;
	/// <summary>
	/// Toggled by show_hide_characters_list; ResetAll sets it false and then calls the toggle,
	/// leaving it true with the list at the reference position.
	/// </summary>
	public bool ui_menu_character_replegado=false;
	public LineRenderer lineRendererTemplate;
	/// <summary>
	/// Spawn indices per character; in the three intermediate lists and objetiveposition a zero
	/// means no point, and drawing, timing and reselection skip it.
	/// </summary>
	List<int> initialpositionsID = new List<int> ();
	List<int> objetiveposition = new List<int> ();
	List<int> intermedio_points_1 = new List<int> ();
	List<int> intermedio_points_2 = new List<int> ();
	List<int> intermedio_points_3 = new List<int> ();
	/// <summary>
	/// 0 is treated as human for colors and counts; any other value counts as a zombie.
	/// </summary>
	List<int> typehuman_final = new List<int> ();
	List<int> body_final = new List<int> ();
	List<int> isobjetive_final = new List<int> ();
	List<float> initial_rotation_final = new List<float> ();
	List<float> initial_speed_final = new List<float> ();
	List<float> initial_starttowalk_final = new List<float> ();
	List<float> initial_waittime1_final = new List<float>();
	List<float> initial_waittime2_final = new List<float>();
	List<float> initial_waittime3_final = new List<float>();
	List<float> timetoup_final = new List<float>();
	/// <summary>
	/// Numbered marker boxes above each stored start point.
	/// </summary>
	List<GameObject> initialboxspawn = new List<GameObject> ();
	public GameObject ui_character_created_template;
	/// <summary>
	/// Null until the first ResetAll, which is why ResetAll checks it before destroying its items.
	/// </summary>
	List<GameObject> ui_characters_created;
	public tk2dUIScrollableArea ui_contentzombies_scrollArea;
	public List<GameObject> lineRenderersFinal = new List<GameObject>();
	public List<GameObject> character_saved = new List<GameObject>();
	/// <summary>
	/// Selected spawn ids in order: start, up to three intermediates, then objective; OnFingerDown
	/// stops adding at five.
	/// </summary>
	public List<int> points_selected = new List<int>();
	public List<GameObject> box_points_selected = new List<GameObject>();
	/// <summary>
	/// Line of the current selection; on a new save it is moved into lineRenderersFinal, and on
	/// editing it is the stored line itself.
	/// </summary>
	public LineRenderer lineRendererSelected;
	/// <summary>
	/// Preview character of the selection; on save it is placed in character_saved and the field is
	/// cleared, so clean_temp will not destroy it.
	/// </summary>
	public GameObject zombie_character_selected;
	/// <summary>
	/// Person type of the selection, 0 for humans; 3 and 4 turn on the time-to-up value.
	/// </summary>
	public int type_body_selected=0;
	/// <summary>
	/// Body id that picks the prefab in create_zombie_character.
	/// </summary>
	public int id_body_selected=0;
	public int is_objetive_selected=0;
	public float initial_speed_selected=0;
	public float initial_starttowalk_selected=0;
	public float initial_waittime1_selected=0;
	public float initial_waittime2_selected=0;
	public float initial_waittime3_selected=0;
	public float timetoup_selected=0;

	// UI TEXTS
	public tk2dTextMesh zombiestatus_text;
	public tk2dTextMesh manualrotation_text;
	public tk2dTextMesh initialspeed_text;
	public tk2dTextMesh initialstarttowalk_text;
	public tk2dTextMesh waittime1_text;
	public tk2dTextMesh waittime2_text;
	public tk2dTextMesh waittime3_text;
	public tk2dTextMesh timetoup_text;

	public tk2dTextMesh mapa_id_text;
	public tk2dTextMesh type_mission_text;
	public tk2dTextMesh number_mission_text;
	public tk2dTextMesh reward_text;
	public tk2dTextMesh rec_power_text;
	public tk2dTextMesh rec_stability_text;
	public tk2dTextMesh rec_zoom_text;
	public tk2dTextMesh rec_capacity_text;
	public tk2dTextMesh rank_text;
	public tk2dTextMesh obligatorio_text;

	public tk2dTextMesh zombies_objetive_text;
	public tk2dTextMesh humans_permitted_text;
	public tk2dTextMesh unlocknexttype_text;
	public tk2dTextMesh unlocknextmap_text;
	public tk2dTextMesh weather_text;
	public tk2dTextMesh posOffset_text;
	public tk2dTextMesh Player_rotation_y_text;
	public tk2dTextMesh Player_rotation_x_text;
	public tk2dTextMesh Player_posID_text;
	public tk2dTextMesh arma_text;
	public tk2dTextMesh power_text;
	public tk2dTextMesh stability_text;
	public tk2dTextMesh zoom_text;
	public tk2dTextMesh capacity_text;
	public tk2dTextMesh helicopter_text;
	public tk2dTextMesh helicopterTime_text;



	// UI 
	public GameObject ui_character_parameters;

	public GameObject ui_general_parameters;
	public GameObject ui_player_parameters;
	public GameObject ui_arma_parameters;

	bool ui_general_parameters_visible=false;
	bool ui_character_parameters_visible=false;
	bool ui_player_parameters_visible=false;
	bool ui_arma_parameters_visible=false;

	public GameObject ui_character_zombiestatus;
	public GameObject ui_character_initialspeed;
	public GameObject ui_character_initialwaittime;
	public GameObject ui_character_waittime1;
	public GameObject ui_character_waittime2;
	public GameObject ui_character_waittime3;
	public GameObject ui_character_starttoup;

	// file menu
	public GameObject ui_panel_filemenu;
	/// <summary>
	/// File menu and creation buttons; ResetAll hides all of these except the file panel, and
	/// loading or starting a mission shows them.
	/// </summary>
	public GameObject ui_btn_newzombie,ui_btn_newzombierandom,ui_btn_newhuman, ui_btn_savecharacter, ui_btn_savemission;
	public GameObject ui_touchfirstbutton;
	public Transform contentbrowser;
	public tk2dUIScrollableArea ui_contentbrowser_scrollArea;
	public GameObject btn_filename_template;
	/// <summary>
	/// Buttons built by create_content_files, one per saved file.
	/// </summary>
	public List<GameObject> content_filenames_obj = new List<GameObject>();

	// propierties of selected file
	public string filename_selected;

	//secret box
	public bool secret_box_creation=false;
	/// <summary>
	/// Prefab and pose for a secret box; create_secretbox and delete_secretbox have empty bodies.
	/// </summary>
	public GameObject secret_box_prefab;
	public Vector3 secret_box_position;
	public float secret_box_rotation_y;

	/// <summary>
	/// Builds, for each non-human in LoadMission, the path length and an expected arrival time. The
	/// path runs from the start through the non-zero intermediates to the objective. For example,
	/// legs of 10 and 12 at speed 2 give 22 / 2.2 = 10, plus waits 1, 0, 0, time-to-up 0 and
	/// start-to-walk 0.5 gives 11.5, and type 1 adds 2.5 for 14. Humans are skipped, so list
	/// positions differ from LoadMission positions whenever humans come first.
	/// </summary>
	void create_zombies_times(){
		zombies_tiempo_objetivo = new List<float> ();
		zombies_distances_objetivo = new List<float> ();
		for (int i = 0; i < LoadMission.person_initial_position.Count; i++) {

			// Human entries (type 0) add nothing to either list.
			if (LoadMission.person_type_human [i] != 0) { // no humano

				List<Vector3> vectors = new List<Vector3> ();
				vectors.Add (spawns[LoadMission.person_initial_position[i]].position);
				if (LoadMission.waypoint_intermedio_1[i]!=0) vectors.Add (spawns[LoadMission.waypoint_intermedio_1[i]].position);
				if (LoadMission.waypoint_intermedio_2[i]!=0) vectors.Add (spawns[LoadMission.waypoint_intermedio_2[i]].position);
				if (LoadMission.waypoint_intermedio_3[i]!=0) vectors.Add (spawns[LoadMission.waypoint_intermedio_3[i]].position);
				if (LoadMission.person_objetive_position[i]!=0) vectors.Add (spawns[LoadMission.person_objetive_position[i]].position);

				float d = 0;
				// Sums straight-line distances between consecutive points; a single point gives 0.
				for (int j = 0; j < vectors.Count-1; j++) {
					d += Vector3.Distance (vectors [j], vectors [j + 1]);
				}
				zombies_distances_objetivo.Add (d);


				float timeTodestiny = 0;

				if (LoadMission.initial_speed [i] != 0) {
					// Speed is scaled by 1.1 before dividing the distance.
					timeTodestiny += (d / (LoadMission.initial_speed [i] * 1.1f));
					timeTodestiny += LoadMission.waittimes0 [i] + LoadMission.waittimes1 [i] + LoadMission.waittimes2 [i] + LoadMission.start_to_up [i] + LoadMission.start_to_walk [i];
					if (LoadMission.person_type_human [i] == 1) {
						timeTodestiny +=2.5f;
					}
				} else {
					// A speed of zero would divide by zero, so a fixed 1000 is used instead.
					timeTodestiny = (1000.0f);
				}
				zombies_tiempo_objetivo.Add (timeTodestiny);
				Debug.Log ("zombie" + i + " distancia: " + d + " tiempo: " + timeTodestiny);


			}

		}


	}

	void Awake () {


		Debug.Log ("Mode Editor");
		// TBPan must be fetched before moveArea is set on it; the pan area comes from the
		// BoxCollider on "CameraEditorLimits".
		this.CamEditorTBPan = CamEditor.GetComponent<TBPan> ();

		var ec = GameObject.Find ("CameraEditorLimits");
		CamEditorTBPan.moveArea = ec.GetComponent <BoxCollider>();


		this.status = type_status.inicio;

		// Sets the global editor flag; test_mission_file clears it before leaving for a test
		// scene.
		DeadHunter.MODE_LEVEL_EDITOR = true;

		// Must run before change_weather, which calls change_lightmap on this reference.
		this.mycreatemutantes = FindObjectOfType(typeof(createmutantes)) as createmutantes;		

		// Spawn boxes are built here so that ResetAll, opening a file and touch selection all find
		// spawns filled.
		create_spawns();
		change_weather ();


	}

	// Use this for initialization
	void Start () {

		// Detached to the scene root so that later position and rotation writes are plain world
		// values.
		boxPlayerEditor.parent = null;
		


		var spawnplayervalues_cont = GameObject.Find ("SpawnsPlayer");
		// The array is sized to the child count and filled in transform order, which fixes what
		// each PlayerPosId means.
		this.spawnplayervalues = new SpawnPlayerValues[spawnplayervalues_cont.transform.childCount];		
		int cindex=0;
		foreach (Transform child in spawnplayervalues_cont.transform) {
			this.spawnplayervalues[cindex] = child.GetComponent<SpawnPlayerValues>();
			cindex++;
		}

		// Runs after spawnplayervalues is filled, because ResetAll places and rotates the player
		// box by indexing it with PlayerPosId.
		this.ResetAll ();
		this.type_mission_id = LoadMission.mission_type;
		// New missions default to the number after the one LoadMission holds.
		this.number_mission = LoadMission.number_mission + 1;
		this.reward = LoadMission.mission_reward;

	}


	/// <summary>
	/// Returns the editor to the file menu. Each list of scene objects is destroyed before the list
	/// is replaced, otherwise the old boxes, lines, characters and rows would stay in the scene
	/// with no reference. PlayerPosId, the weapon values and the general mission values are not
	/// cleared here.
	/// </summary>
	private void ResetAll () {
		counter = 0;
		disable_cam_character ();
		ui_character_created_template.SetActive (false);
		ui_panel_filemenu.SetActive (true);
		ui_btn_newhuman.SetActive (false);
		ui_btn_newzombie.SetActive (false);
		ui_btn_newzombierandom.SetActive (false);
		ui_btn_savecharacter.SetActive (false);
		ui_btn_savemission.SetActive (false);
		initialpositionsID = new List<int> ();
		objetiveposition = new List<int> ();
		intermedio_points_1 = new List<int> ();
		intermedio_points_2 = new List<int> ();
		intermedio_points_3 = new List<int> ();

		if (lineRenderersFinal.Count > 0) {
			foreach (GameObject to_destroy in lineRenderersFinal) {
				Destroy (to_destroy);
			}
		}
		// A new list is required after destroying, since Destroy leaves the dead references in the
		// old one.
		lineRenderersFinal = new List<GameObject> ();
		typehuman_final = new List<int> ();
		body_final = new List<int> ();
		isobjetive_final = new List<int> ();
		initial_rotation_final = new List<float> ();

		if (character_saved.Count > 0) {
			foreach (GameObject to_destroy in character_saved) {
				Destroy (to_destroy);
			}
		}
		character_saved = new List<GameObject> ();
		initial_rotation_final = new List<float> ();
		initial_speed_final = new List<float> ();
		initial_starttowalk_final = new List<float> ();
		initial_waittime1_final= new List<float>();
		initial_waittime2_final= new List<float>();
		initial_waittime3_final= new List<float>();
		timetoup_final = new List<float> ();

		if (ui_characters_created != null) {
			foreach (GameObject to_destroy in ui_characters_created) {
				Destroy (to_destroy);
			}
		}
		ui_characters_created = new List<GameObject> ();
		uniqueIDs  = new List<int> ();


		if (initialboxspawn != null) {
			foreach (GameObject to_destroy in initialboxspawn) {
				Destroy (to_destroy);
			}
		} 
		initialboxspawn = new List<GameObject> ();


		CamEditor.fieldOfView = max_zoom;
		actual_zoom = max_zoom;
		// Only the scenes "room" and "room2" set the map id; in any other scene mapa_id and
		// scenename keep their previous values.
		switch (SceneManager.GetActiveScene ().name)
		{
		case "room":
			this.mapa_id =1;
			this.scenename = "room";
			break;
		case "room2":
			this.mapa_id =2;
			this.scenename = "room2";
			break;


		}

		// The hide_* calls re-activate the other panels, so the SetActive(false) lines after them
		// must come last to leave every panel hidden.
		this.ui_touchfirstbutton.SetActive (false);
		this.hide_ui_general_parameters ();
		this.hide_ui_character_parameters ();
		this.hide_ui_player_parameters ();
		this.hide_ui_arma_parameters ();
		ui_general_parameters.SetActive (false);
		ui_character_parameters.SetActive (false);
		ui_player_parameters.SetActive (false);
		ui_arma_parameters.SetActive (false);
		ui_menu_character_replegado = false;
		// Since the flag was just set to false, this call moves the list to the reference position
		// and sets the flag to true.
		this.show_hide_characters_list ();
		ui_middleleft_menu_container.gameObject.SetActive (false);


		this.update_ui_generalparameters (); 
		// Placing the box comes before ResetRotation and the text refresh so that the text shows
		// the clamped offset and the centred yaw.
		this.update_posPlayer();
		this.ResetRotation();
		this.update_ui_player_parameters ();
		this.create_content_files();

		status = type_status.inicio;

	}

	/// <summary>
	/// Rebuilds the file browser from SaveMissions.filesFromPath for the current map and type. The
	/// template is cloned 8 units lower per file, so three files sit at 0, -8 and -16 and the
	/// scroll length is 24. The template is hidden afterwards, so only the clones show.
	/// </summary>
	void create_content_files(){
		if (this.content_filenames_obj.Count > 0) {
			foreach (GameObject to_destroy in this.content_filenames_obj) {
				Destroy (to_destroy);
			}
		}
		this.content_filenames_obj = new List<GameObject> ();

		SaveMissions.getFilesfromFolder (LoadMission.mission_map, LoadMission.mission_type,false);
		if (SaveMissions.filesFromPath.Count > 0) {
			Debug.Log ("EXISTEN " + SaveMissions.filesFromPath.Count + " FICHEROS");
			for (int i = 0; i < SaveMissions.filesFromPath.Count; i++) {
				// Clones are placed in world space from the template's position before being
				// parented to contentbrowser.
				GameObject btn_cloned = Instantiate (this.btn_filename_template, this.btn_filename_template.transform.position + new Vector3 (0, -8 * i, 0), Quaternion.identity) as  GameObject;
				btn_cloned.transform.parent = this.contentbrowser;
				this.content_filenames_obj.Add (btn_cloned);

				var editorFilenameScript = btn_cloned.GetComponent<EditorFilename> ();
				editorFilenameScript.filename = SaveMissions.filesFromPath [i];
				editorFilenameScript.updatetext ();
				btn_cloned.SetActive (true);
				Debug.Log ("add " + i + " file");

			}
		}

		this.btn_filename_template.SetActive (false);
		this.ui_contentbrowser_scrollArea.ContentLength = SaveMissions.filesFromPath.Count * 8;

	}

	/// <summary>
	/// Stores the chosen name for open_mission_selected and test_mission_file, draws the touched
	/// button white and dims every other button to 0.25 grey.
	/// </summary>
	public void select_mission_file(string filename, GameObject thisbtn){
		Debug.Log ("select file:" + filename);
		this.filename_selected = filename;
		foreach (GameObject box in this.content_filenames_obj) {
			var sprite = box.GetComponent<tk2dSlicedSprite> ();
			if (box == thisbtn) {
				sprite.color = new Color (1, 1, 1, 1f);
			} else {
				sprite.color = new Color (.25f, .25f, .25f, 1f);
			}
		}
	}

	/// <summary>
	/// Loads filename_selected through LoadMission and rebuilds the editor from it. Entries are
	/// appended to the current lists and ids continue from counter, so the per-character lists are
	/// expected to be empty from ResetAll beforehand.
	/// </summary>
	public void open_mission_selected(){
		Debug.Log ("open file:" + this.filename_selected);

		this.ui_panel_filemenu.SetActive (false);
		LoadMission.carga_mision (this.filename_selected, LoadMission.mission_map, LoadMission.mission_type, 0);
		this.mapa_id = LoadMission.mission_map;
		this.type_mission_id = LoadMission.mission_type;


		this.number_mission = 1;
		int.TryParse (LoadMission.mission_daytext, out this.number_mission);
		this.reward = LoadMission.mission_reward;
		this.rec_power = (int)LoadMission.mission_recomended_power;
		this.rec_stability = LoadMission.mission_recomended_stability;
		this.rec_zoom = LoadMission.mission_recomended_zoom;
		this.rec_capacity = LoadMission.mission_recomended_capacity;
		this.rec_infrared  = LoadMission.mission_recomended_infrared;
		// The editor holds aumento_rank divided by DeadHunter.multiplicador_rank; this quotient is
		// what change_rank_* step and what create_mission_file writes.
		this.rank_incremento = LoadMission.aumento_rank/DeadHunter.multiplicador_rank;
		this.rec_obligatorio = LoadMission.mission_recomended_obligatorio;


		this.zombies_objetive = LoadMission.mission_zombies_objetive;
		// Totals start equal to the file's limits until update_zombies_objetive_and_humans
		// recounts them from typehuman_final.
		this.total_zombies = this.zombies_objetive ;
		this.humans_permitted = LoadMission.human_died_permitted;
		this.total_humans = this.humans_permitted;
		this.unlock_nexttype = LoadMission.unblock_next_type;
		this.unlock_nextmap = LoadMission.unblock_next_map;
		this.scenename = LoadMission.scenename;
		this.weather = LoadMission.weather;
		this.helicopter = LoadMission.helicopter;
		this.helicopterTime = LoadMission.helicopterTime;
		this.CarPathId = LoadMission.CarPathId;
		this.posOffset = LoadMission.initialposXoffset;
		this.PlayerRotation = LoadMission.initialrotation;
		this.PlayerPosId = LoadMission.SpawnPlayerID;
		// Weapon values are read only for type 4, matching the add_line_3_arma branch in
		// create_mission_file.
		if (type_mission_id == 4) { // armas
			arma_cedida_id = LoadMission.temporal_arma_cedida_id;
			power_status_arma_cedida = LoadMission.temporal_level_power_arma_cedida;
			stability_status_arma_cedida = LoadMission.temporal_level_stability_arma_cedida;
			zoom_status_arma_cedida = LoadMission.temporal_level_zoom_arma_cedida;
			capacity_status_arma_cedida = LoadMission.temporal_level_capacity_arma_cedida;
		}



		// Each person becomes one entry in every parallel list plus a line, a marker box, a
		// preview character and a list row; with counter at 0 the ids become 1..n in file order.
		for (int i = 0; i < LoadMission.person_initial_position.Count; i++) {
			counter++;

			
			this.uniqueIDs.Add(counter);
			initialpositionsID.Add (LoadMission.person_initial_position [i]);
			objetiveposition.Add(LoadMission.person_objetive_position [i]);
			intermedio_points_1.Add(LoadMission.waypoint_intermedio_1 [i]);
			intermedio_points_2.Add(LoadMission.waypoint_intermedio_2 [i]);
			intermedio_points_3.Add(LoadMission.waypoint_intermedio_3 [i]);
			typehuman_final.Add(LoadMission.person_type_human [i]);
			body_final.Add(LoadMission.person_cuerpo [i]);
			isobjetive_final.Add(LoadMission.is_objetive [i]);
			initial_rotation_final.Add(LoadMission.person_initial_rotation [i]);
			initial_speed_final.Add(LoadMission.initial_speed [i]);
			initial_starttowalk_final.Add(LoadMission.start_to_walk [i]);
			initial_waittime1_final.Add (LoadMission.waittimes0 [i]);
			initial_waittime2_final.Add (LoadMission.waittimes1 [i]);
			initial_waittime3_final.Add (LoadMission.waittimes2 [i]);
			timetoup_final.Add (LoadMission.start_to_up [i]);



			// createbox and linerenders
			var linerenderer_cloned = GameObject.Instantiate(this.lineRendererTemplate.gameObject) as GameObject;
			// The clone is added to lineRenderersFinal before update_line_rendere_create(i) reads
			// it at index i, which matches only while the lists started empty.
			linerenderer_cloned.transform.parent = lineRenderer_container;
			this.lineRenderersFinal.Add (linerenderer_cloned);
			this.update_line_rendere_create (i);

			// The start spawn's position is used for both the marker, 0.5 above it, and the
			// character.
			var posvector = spawns [LoadMission.person_initial_position [i]].transform.position;
			var cloned = GameObject.Instantiate (boxspawn_character, posvector + new Vector3 (0, 0.5f, 0), Quaternion.identity) as GameObject;
			cloned.GetComponent<Renderer> ().material.color = (LoadMission.person_type_human [i] == 0) ? this.BoxColorHuman : this.BoxColorZombie;
			cloned.SetActive (true);
			cloned.transform.parent = this.box_initials_spawn_container;
			var cloned_textMeshScript = cloned.GetComponentInChildren<tk2dTextMesh> ();
			cloned_textMeshScript.text = counter+""; 
			cloned_textMeshScript.Commit ();
			initialboxspawn.Add (cloned);




			// character object
			GameObject cloned_character= new GameObject();
			// Body ids 0-6, 10 and 11 use character01v2, 7-9 use character07, and 21-38 load a
			// prefab named after the id, so 25 loads Prefabs/characterSp25.
			Quaternion cloned_character_rotation = Quaternion.Euler (new Vector3 (0, LoadMission.person_initial_rotation [i], 0));

			switch (LoadMission.person_cuerpo [i]) {

			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
			case  5:
			case 6:
			case 10:
			case 11:


				cloned_character = Instantiate (Resources.Load ("Prefabs/character01v2"),posvector, cloned_character_rotation) as GameObject;
				break;
			case 7:
			case 8:
			case 9:
				cloned_character = Instantiate (Resources.Load ("Prefabs/character07"), posvector, cloned_character_rotation) as GameObject;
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
				string bulto = "Prefabs/characterSp" + LoadMission.person_cuerpo [i];
				cloned_character = Instantiate (Resources.Load (bulto), posvector, cloned_character_rotation) as GameObject;
				break;



			}
			// The person type is copied to PersonControl2, and any non-human is marked as an
			// objective.
			cloned_character.SetActive (true);
			var character_PersonControl = cloned_character.GetComponent<PersonControl2> ();
			character_PersonControl.person_actual_type = LoadMission.person_type_human[i];
			if (LoadMission.person_type_human[i] != 0) {
				character_PersonControl.isobjetive=1;
			} else {				
				character_PersonControl.isobjetive=0;
			}
			// Bodies below 20 store their id minus 2, so body 5 becomes cuerpo_id 3; special
			// bodies store 0.
			if (LoadMission.person_cuerpo[i] < 20) {
				character_PersonControl.cuerpo_id = LoadMission.person_cuerpo [i] - 2;
			} else {
				// zombie especial
				character_PersonControl.cuerpo_id = 0;
			}
			character_saved.Add (cloned_character);

			// create UI zombie template
			var clone_ui_character_created = GameObject.Instantiate (this.ui_character_created_template) as GameObject;
			var editorCharacter_script = clone_ui_character_created.GetComponent<EditorCharacter> ();
			editorCharacter_script.idfromlist = counter;
			// The row's id matches the marker label and uniqueIDs entry, so select_character and
			// delete_character can find the slot.
			editorCharacter_script.iszombie =  (LoadMission.person_type_human [i] == 0) ? false : true;
			editorCharacter_script.uniqueID = counter;
			editorCharacter_script.update_text ();
			clone_ui_character_created.transform.parent = ui_character_created_container;
			ui_characters_created.Add (clone_ui_character_created);
		}
		// The player box is placed and rotated from the loaded offset, spawn and rotation before
		// the panels show them.
		this.update_posPlayer ();
		this.updateRotationPlayer ();
		this.update_ui_player_parameters ();
		this.update_ui_generalparameters (); 
		this.update_list_ui_character ();
		// The weapon panel is shown only for type 4, the same condition used when saving.
		if (type_mission_id == 4) {
			this.update_ui_arma_parameters ();
			this.ui_arma_parameters.SetActive (true);
		}

		// Lighting is refreshed for the weather taken from the file.
		mycreatemutantes.change_lightmap ();

		this.update_ui_player_parameters ();
		this.ui_general_parameters.SetActive (true);
		this.ui_player_parameters.SetActive (true);
		this.ui_btn_newhuman.SetActive (true);
		this.ui_btn_newzombie.SetActive (true);
		this.ui_btn_newzombierandom.SetActive (true);
		this.ui_btn_savemission.SetActive (true);
		this.status = type_status.esperandonuevozombie;

		// Times are computed last, from LoadMission's own lists rather than the editor's copies.
		this.create_zombies_times (); 

	}


	/// <summary>
	/// Leaves the file menu for an empty mission. The general, player and weapon panels stay hidden
	/// until characters exist, and status ends at esperandonuevozombie.
	/// </summary>
	public void create_new_mission(){

		this.status = type_status.nuevamision;
		this.ui_panel_filemenu.SetActive (false);
		this.ui_general_parameters.SetActive (false);
		this.ui_player_parameters.SetActive (false);
		this.ui_arma_parameters.SetActive (false);
		this.ui_btn_newhuman.SetActive (true);
		this.ui_btn_newzombie.SetActive (true);
		this.ui_btn_newzombierandom.SetActive (true);
		this.status = type_status.esperandonuevozombie;

	}

	/// <summary>
	/// Loads the selected file, switches the global flags from editor to test mode and opens the
	/// scene named in that file.
	/// </summary>
	public void test_mission_file(){
		Debug.Log ("test mission selected" + this.filename_selected);
		this.ui_panel_filemenu.SetActive (false);
		LoadMission.carga_mision (this.filename_selected,LoadMission.mission_map,LoadMission.mission_type,0);	
		DeadHunter.MODE_LEVEL_EDITOR = false;
		DeadHunter.MODE_LEVEL_TEST = true;
		SceneManager.LoadScene (LoadMission.scenename);

	}

	void create_mission_file(){
		status = type_status.guardando_mision;

		SaveMissions.checkpath ();
		SaveMissions.reset_Values ();
		SaveMissions.add_line_1 (this.mapa_id, this.type_mission_id, this.number_mission,this.reward,this.rec_power,this.rec_stability,this.rec_zoom,this.rec_capacity,this.rec_infrared, this.rank_incremento,this.rec_obligatorio);

		// A CarPathId of zero uses the overload without it.
		if(this.CarPathId !=0) {
			SaveMissions.add_line_2 (this.zombies_objetive, this.humans_permitted, this.unlock_nexttype, this.unlock_nextmap, this.scenename, this.weather, this.helicopter, this.helicopterTime, this.CarPathId);
		}
		else
		{
			SaveMissions.add_line_2 (this.zombies_objetive, this.humans_permitted, this.unlock_nexttype, this.unlock_nextmap, this.scenename, this.weather, this.helicopter, this.helicopterTime);
		}
		if (type_mission_id != 4) {
			SaveMissions.add_line_3 (this.posOffset, this.PlayerRotation, this.PlayerPosId);
		} else {
			SaveMissions.add_line_3_arma (this.posOffset, this.PlayerRotation, this.PlayerPosId, arma_cedida_id, power_status_arma_cedida, capacity_status_arma_cedida, stability_status_arma_cedida, zoom_status_arma_cedida);
		}
		for (int i = 0; i < this.uniqueIDs.Count; i++) {
			// The ninth argument is always written as 0.
			SaveMissions.add_line_zombie (this.initialpositionsID [i], this.objetiveposition [i], this.intermedio_points_1 [i], this.intermedio_points_2 [i], this.intermedio_points_3 [i], this.initial_rotation_final [i], this.typehuman_final [i], this.isobjetive_final [i], 0, this.body_final [i], this.initial_speed_final [i], this.timetoup_final [i], this.initial_starttowalk_final [i], this.initial_waittime1_final [i], this.initial_waittime2_final [i], this.initial_waittime3_final [i]);
		}


		SaveMissions.save_mission("scenes/"+this.mapa_id+"/"+this.type_mission_id+"/mission_"+this.mapa_id+"_"+this.type_mission_id+"_"+this.number_mission+".txt");


		this.ResetAll();

	}


	/// <summary>
	/// While a character is being created or edited, this only discards that selection. Otherwise,
	/// if the file menu is showing, the "missions" scene is requested, and clean_temp and ResetAll
	/// still run in this same call. In every other case the whole mission being edited is
	/// discarded.
	/// </summary>
	void back(){
		if (creating_new_zombie_state) {
			clean_temp ();
			return;
		} else if (ui_panel_filemenu.activeSelf) {
			SceneManager.LoadScene("missions");
		}
		clean_temp ();
		ResetAll ();
	
	}

	/// <summary>
	/// Clones boxspawn at each child of "spawns", keeping the child's name, so both index and name
	/// identify a point. Colors are written to sharedMaterial, which changes the material that
	/// every clone uses. Both templates are hidden afterwards so that only the clones remain
	/// visible.
	/// </summary>
	void create_spawns () {
		var solditos_cont = GameObject.Find ("spawns");
		spawns = new Transform[solditos_cont.transform.childCount];
		int cindex=0;
		foreach (Transform child in solditos_cont.transform) {
			GameObject cloned = Instantiate (boxspawn, child.position, child.rotation) as GameObject;
			cloned.name = child.name;
			cloned.transform.parent = spawn_container;
			cloned.gameObject.GetComponent<Renderer> ().sharedMaterial.color = BoxColorDefault;
			cloned.gameObject.GetComponent<Renderer> ().sharedMaterial.SetColor ("_RenderBehindColor", new Color (BoxColorDefault.r, BoxColorDefault.g, BoxColorDefault.b, alphacolor));
			spawns [cindex] = cloned.transform;

			Debug.Log ("spawn:" + cindex + " pos:" + spawns [cindex].position);

			cindex++;
		}
		boxspawn.SetActive(false);
		boxspawn_character.SetActive(false);
	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Unsigned angle between a and b, given the sign of the cross product's y. For forward and
	/// right, the cross product is (0,1,0), so the result is +90. Mathf.Sign returns 1 for 0, so
	/// parallel vectors give a positive angle.
	/// </summary>
	private float SignedAngle(Vector3 a, Vector3 b) {
		var angle = Vector3.Angle(a, b);
		return angle * Mathf.Sign(Vector3.Cross(a, b).y);
	}

	void OnFingerUp(FingerUpEvent e)
	{
		// Panning is turned off by a touch on layer 10 in OnFingerDown and turned back on here at
		// finger up.
		CamEditorTBPan.enabled = true;
	}

	/// <summary>
	/// Handles a touch on a spawn box while a character is open. A box not yet chosen is added and
	/// tinted, up to five. A chosen box is removed again, except the first one while other points
	/// remain. Null selections are ignored before anything else runs.
	/// </summary>
	void OnFingerDown(FingerDownEvent e)
	{
		if (e.Selection == null) return;
		if (e.Selection.layer == 10) {
			CamEditorTBPan.enabled = false;
		}

		Debug.Log ("touch:" + e.Selection);
		this.selected = e.Selection;

		if (creating_new_zombie_state && e.Selection.layer == 16) { // seleccionar
			if (!box_points_selected.Contains (e.Selection)) {

				// A sixth box is not added, but the panel and state updates below still run.
				if (this.points_selected.Count < 5) {
					box_points_selected.Add (e.Selection);
					e.Selection.GetComponent<Renderer> ().material.color = (this.iszombie) ? BoxColorZombieSelected : BoxColorHumanSelected;
					var actualcolor = e.Selection.GetComponent<Renderer> ().material.color;
					e.Selection.GetComponent<Renderer> ().material.SetColor ("_RenderBehindColor", new Color (actualcolor.r, actualcolor.g, actualcolor.b, alphacolor));
					// a;adir number
					points_selected.Add (int.Parse (e.Selection.name));


					update_line_renderer_selected ();

				}

				
				// check_ui_character at the end re-decides this panel, hiding it again when there
				// is only one point.
				this.ui_character_initialspeed.SetActive (true);

				// The first point creates the preview character at that box and opens the
				// character panel.
				if (points_selected.Count == 1) {
					this.status = type_status.puntoinicial;
					this.ui_touchfirstbutton.SetActive (false);
					this.show_ui_character_parameters ();
					this.ui_btn_savecharacter.SetActive (true);

					// crear zonbie

					new_zombie_character_selected ();
				}

				if (points_selected.Count > 1) {
					this.status = type_status.otrospuntos;
					this.ui_character_initialwaittime.SetActive (true);

					// Yaw faces from the first point towards the second and is rounded up to a
					// whole degree; a heading of (1,0,0) gives 90.
					Vector3 heading = box_points_selected [1].transform.position - box_points_selected [0].transform.position;
					this.initial_rotation_selected = Mathf.CeilToInt (Quaternion.LookRotation (heading).eulerAngles.y);
					zombie_character_selected.transform.eulerAngles = new Vector3(0, initial_rotation_selected,0);
					manualrotation_text.text=""+initial_rotation_selected;
					manualrotation_text.Commit ();
				}

			} else {
				// select again , deselect
				if (box_points_selected.IndexOf(e.Selection) == 0 && box_points_selected.Count>1) { // no deselecciona primero si hay mas de un objeto
					return;
				}
				this.box_points_selected.Remove (e.Selection);
				e.Selection.GetComponent<Renderer> ().material.color = this.BoxColorDefault;
				e.Selection.GetComponent<Renderer> ().material.SetColor ("_RenderBehindColor", new Color (BoxColorDefault.r, BoxColorDefault.g, BoxColorDefault.b, alphacolor));
				// List.Remove deletes the first matching id.
				points_selected.Remove (int.Parse (e.Selection.name));

				update_line_renderer_selected ();

				this.status = type_status.otrospuntos;
				// Removing the last point also destroys the preview character.
				if (points_selected.Count == 0) {
					this.status = type_status.nuevozombie;
					delete_zombie_character_selected ();
				} else if (points_selected.Count == 1) {
					this.status = type_status.puntoinicial;
				}

			}
		}

		// Runs for every non-null touch, refreshing panels and the preview camera.
		check_ui_character ();
	}

	// crear nueva linea guardada
	void update_line_rendere_create(int idsel){
		// Draws stored entry idsel through its start, its non-zero intermediates and its
		// objective, 0.5 above each box. A character with only a start gets one vertex. The color
		// follows the stored type, using the human color for type 0.
		var linerenderer = lineRenderersFinal [idsel].GetComponent<LineRenderer>();
		List<int> auxpaso = new List<int>();
		auxpaso.Add (initialpositionsID [idsel]);
		if (intermedio_points_1 [idsel] != 0) auxpaso.Add (intermedio_points_1 [idsel]);
		if (intermedio_points_2 [idsel] != 0) auxpaso.Add (intermedio_points_2 [idsel]);
		if (intermedio_points_3 [idsel] != 0) auxpaso.Add (intermedio_points_3 [idsel]);
		if (objetiveposition [idsel] != 0) auxpaso.Add (objetiveposition [idsel]);
		linerenderer.SetVertexCount (auxpaso.Count);
		for (int i = 0; i < auxpaso.Count; i++) {
			linerenderer.SetPosition (i, spawns [auxpaso[i]].gameObject.transform.position + new Vector3(0,0.5f,0));
		}
		// color de linea
		linerenderer.material.color = (typehuman_final [idsel] == 0) ? BoxColorHumanSelected : BoxColorZombieSelected;
		var actualcolor = linerenderer.material.color;
		linerenderer.material.SetColor ("_RenderBehindColor", new Color (actualcolor.r, actualcolor.g, actualcolor.b, alphacolor));

	}


	void update_line_renderer_selected(){
		// One vertex per selected box in selection order, so removing a middle box reconnects its
		// neighbours directly.
		lineRendererSelected.SetVertexCount (box_points_selected.Count);
		for (int i = 0; i < box_points_selected.Count; i++) {
			lineRendererSelected.SetPosition (i, box_points_selected [i].transform.position+ new Vector3(0,0.5f,0));
		}
		lineRendererSelected.material.color = (this.iszombie) ? BoxColorZombieSelected : BoxColorHumanSelected;
		var actualcolor = this.lineRendererSelected.material.color;
		this.lineRendererSelected.material.SetColor ("_RenderBehindColor", new Color (actualcolor.r, actualcolor.g, actualcolor.b,alphacolor));

	}




	void new_zombie_line () {

		// iszombie is set before new_character_line so that the colors and panels chosen later
		// follow it.
		this.iszombie = true;
		new_character_line ();
	}

	void new_human_line(){
		this.iszombie = false;
		new_character_line ();
	}

	/// <summary>
	/// Creates a human at a random spawn without waiting for a touch. Random.Range with ints
	/// excludes its maximum, so the index lies in 0 to spawns.Length - 1. The index itself is
	/// stored as the point id. The steps then match a first touch in OnFingerDown, and the camera
	/// flies to the new character.
	/// </summary>
	void new_human_random_line(){

		this.iszombie = false;
		status = type_status.nuevozombie;
		this.ui_btn_newhuman.SetActive (false);
		this.ui_btn_newzombie.SetActive (false);
		this.ui_btn_newzombierandom.SetActive (false);

		uniqueID_selected = counter + 1;
		this.creating_new_zombie_state = true;
		this.points_selected = new List <int>();
		this.box_points_selected = new List<GameObject> ();

		if (this.lineRendererSelected != null) Destroy (this.lineRendererSelected.gameObject);
		this.lineRendererSelected = null;
		var cloned_line = GameObject.Instantiate (this.lineRendererTemplate.gameObject) as GameObject;
		cloned_line.transform.parent = lineRenderer_container;
		this.lineRendererSelected = cloned_line.GetComponent<LineRenderer> ();

		int point_selected = UnityEngine.Random.Range (0, spawns.Length);



		var boxcollider_container = spawns [point_selected].gameObject;

		this.iszombie = false;
		box_points_selected.Add (boxcollider_container);
		boxcollider_container.GetComponent<Renderer> ().material.color = (this.iszombie) ? BoxColorZombieSelected : BoxColorHumanSelected;
		var actualcolor = boxcollider_container.GetComponent<Renderer> ().material.color;
		boxcollider_container.GetComponent<Renderer> ().material.SetColor ("_RenderBehindColor", new Color (actualcolor.r, actualcolor.g, actualcolor.b, alphacolor));
		points_selected.Add (point_selected);
		update_line_renderer_selected ();




		this.ui_character_initialspeed.SetActive (true);

		this.status = type_status.puntoinicial;
		this.ui_touchfirstbutton.SetActive (false);
		this.show_ui_character_parameters ();
		this.ui_btn_savecharacter.SetActive (true);

		// crear zonbie

		new_zombie_character_selected ();
		this.check_ui_character ();
		this.CamEditorTBPan.FlyTo (this.zombie_character_selected.transform.position);

	}


	/// <summary>
	/// Opens an empty selection for a new character with id counter + 1, hides the creation buttons
	/// and clones a fresh line from the template, destroying any previous selection line first.
	/// </summary>
	void new_character_line(){
		status = type_status.nuevozombie;
		this.ui_btn_newhuman.SetActive (false);
		this.ui_btn_newzombie.SetActive (false);
		this.ui_btn_newzombierandom.SetActive (false);
		this.ui_touchfirstbutton.SetActive (true);

		uniqueID_selected = counter + 1;
		this.creating_new_zombie_state = true;
		this.points_selected = new List <int>();
		this.box_points_selected = new List<GameObject> ();
		if (this.lineRendererSelected != null) Destroy (this.lineRendererSelected.gameObject);
		this.lineRendererSelected = null;
		var cloned_line = GameObject.Instantiate (this.lineRendererTemplate.gameObject) as GameObject;
		cloned_line.transform.parent = lineRenderer_container;
		this.lineRendererSelected = cloned_line.GetComponent<LineRenderer> ();

		this.check_ui_character ();

	}
	void save_character_line () {
		// An empty selection is ignored, so nothing is stored without a start point.
		if (points_selected.Count == 0) return;
		this.creating_new_zombie_state = false;
		this.status = type_status.guardando_zombie;

		// An id already in uniqueIDs means an edit of that slot; otherwise a new slot is appended.
		if (this.uniqueIDs.Contains (uniqueID_selected)) { // editar
			Debug.Log ("reemplaza zombie existente");
			var newindex = this.uniqueIDs.IndexOf (uniqueID_selected);
			// Points map to slots by count: the first is the start, the last is the objective if
			// there is more than one point, and the second to fourth become intermediates only
			// when a point still follows them. For [a,b,c] that gives start a, intermediate 1 b,
			// objective c, and zeros for intermediates 2 and 3.
			initialpositionsID [newindex] = points_selected [0];
			if (points_selected.Count > 2) {
				intermedio_points_1 [newindex] = points_selected [1];
			}  else {
				intermedio_points_1 [newindex] = 0;
			}
			if (points_selected.Count > 3) {
				intermedio_points_2 [newindex] = points_selected [2];
			} else {
				intermedio_points_2 [newindex] = 0;
			}
			if (points_selected.Count > 4) {
				intermedio_points_3 [newindex] = points_selected [3];
			} else {
				intermedio_points_3 [newindex] = 0;
			}
			if (points_selected.Count > 1) {
				objetiveposition [newindex] = points_selected [points_selected.Count - 1];
			}else {
				objetiveposition [newindex] = 0;
			}
			// The selection line is the stored line taken in select_character, so this keeps the
			// same object in its slot.
			lineRenderersFinal [newindex] = this.lineRendererSelected.gameObject; // no es necesario, ya que ya esta creado
			lineRendererSelected = null;
			typehuman_final [newindex] = this.type_body_selected;
			body_final [newindex] = this.id_body_selected;
			isobjetive_final [newindex] = this.is_objetive_selected;
			initial_rotation_final [newindex] = this.initial_rotation_selected;
			character_saved [newindex] = this.zombie_character_selected;
			zombie_character_selected = null;
			initial_speed_final [newindex] = initial_speed_selected;
			initial_starttowalk_final [newindex] = initial_starttowalk_selected;
			initial_waittime1_final [newindex] = initial_waittime1_selected;
			initial_waittime2_final [newindex] = initial_waittime2_selected;
			initial_waittime3_final [newindex] = initial_waittime3_selected;
			timetoup_final [newindex] = timetoup_selected;
			// The marker moves to 1 unit above the new start box.
			initialboxspawn [newindex].transform.position = box_points_selected [0].transform.position + new Vector3(0,1,0);
			update_list_ui_character ();
			// The argument is true for a zombie, which resets the objective to the new zombie
			// total.
			this.update_zombies_objetive_and_humans (this.iszombie);
			this.ui_btn_newhuman.SetActive (true);
			this.ui_btn_newzombie.SetActive (true);
			this.ui_btn_newzombierandom.SetActive (true);
			this.ui_btn_savecharacter.SetActive (false);
			this.ui_character_parameters.SetActive (false);
			clean_temp ();
		} else {// guardar nuevo
			// uniqueID_selected is counter + 1, so after the increment counter equals the id just
			// stored.
			this.uniqueIDs.Add (uniqueID_selected);


			counter++;
			// Always true here, since a save with no points returns before any list is
			// changed.
			if (points_selected.Count > 0) {
				initialpositionsID.Add (points_selected [0]); // punto inicial
				if (points_selected.Count > 1) {
					objetiveposition.Add (points_selected [points_selected.Count - 1]); // objetivo
				} else {
					objetiveposition.Add(0);
				}
				if (points_selected.Count > 2) {
					intermedio_points_1.Add (points_selected [1]);
				}  else {
					intermedio_points_1.Add (0);
				}
				if (points_selected.Count > 3) {
					intermedio_points_2.Add (points_selected [2]);
				} else {
					intermedio_points_2.Add (0);
				}
				if (points_selected.Count > 4) {
					intermedio_points_3.Add (points_selected [3]);
				} else {
					intermedio_points_3.Add (0);
				}

				// guardar valores de linea creada como dato final
				lineRenderersFinal.Add (this.lineRendererSelected.gameObject);
				// The saved line switches from the selected tint to the plain zombie or human
				// color.
				this.lineRendererSelected.GetComponent<Renderer> ().material.color = (this.iszombie) ? BoxColorZombie : BoxColorHuman;
				var actualcolor = this.lineRendererSelected.GetComponent<Renderer> ().material.color;
				this.lineRendererSelected.GetComponent<Renderer> ().material.SetColor ("_RenderBehindColor", new Color (actualcolor.r, actualcolor.g, actualcolor.b, alphacolor));

				lineRendererSelected = null;
				// guarda al lado de la lista un marcador de donde comienza el punto inicial, y la cantidad con valor de la lista

				var cloned = GameObject.Instantiate (boxspawn_character, box_points_selected [0].transform.position + new Vector3 (0, 0.5f, 0), Quaternion.identity) as GameObject;
				// The marker is placed 0.5 above the start box and labelled with the id.
				cloned.GetComponent<Renderer> ().material.color = (this.iszombie) ? BoxColorZombie : BoxColorHuman;
				var actualcolor2 = cloned.GetComponent<Renderer> ().material.color;
				cloned.GetComponent<Renderer> ().material.SetColor ("_RenderBehindColor", new Color (actualcolor2.r, actualcolor2.g, actualcolor2.b, alphacolor));

				cloned.SetActive (true);
				cloned.transform.parent = this.box_initials_spawn_container;
				var cloned_textMeshScript = cloned.GetComponentInChildren<tk2dTextMesh> ();
				cloned_textMeshScript.text = uniqueID_selected + "";
				cloned_textMeshScript.Commit ();
				initialboxspawn.Add (cloned);


				typehuman_final.Add (this.type_body_selected);
				body_final.Add (this.id_body_selected);
				isobjetive_final.Add (this.is_objetive_selected);
				initial_rotation_final.Add (this.initial_rotation_selected);
				character_saved.Add (this.zombie_character_selected);
				zombie_character_selected = null;

				// valores iniciales, validar>0 o guardar otros vlaores
				if (points_selected.Count > 1) {
					// A moving character, one with more than one point, gets a speed of 0.5 and a
					// start-to-walk of 0.1 when these are still zero.
					if (this.initial_speed_selected == 0) {
						this.initial_speed_selected = 0.5f;
					}
				}
				initial_speed_final.Add (this.initial_speed_selected);
				if (points_selected.Count > 1) {
					if (this.initial_starttowalk_selected == 0) {
						this.initial_starttowalk_selected = 0.1f;
					}
				}
				initial_starttowalk_final.Add (this.initial_starttowalk_selected);
				initial_waittime1_final.Add (this.initial_waittime1_selected);
				initial_waittime2_final.Add (this.initial_waittime2_selected);
				initial_waittime3_final.Add (this.initial_waittime3_selected);
				// Types 3 and 4 need a non-zero time-to-up, so 0 becomes 0.1.
				if  (this.type_body_selected == 3 || this.type_body_selected == 4) {
					if (this.timetoup_selected == 0) {
						this.timetoup_selected = 0.1f;
					}
				}
				timetoup_final.Add (this.timetoup_selected);


			// create UI zombie template
				var clone_ui_character_created = GameObject.Instantiate (this.ui_character_created_template) as GameObject;
				var editorCharacter_script = clone_ui_character_created.GetComponent<EditorCharacter> ();
				// The row records the index this entry has right now in the parallel lists.
				editorCharacter_script.idfromlist = initialpositionsID.Count-1;
				editorCharacter_script.iszombie = this.iszombie;
				editorCharacter_script.uniqueID = this.uniqueID_selected;
				editorCharacter_script.update_text ();
				clone_ui_character_created.transform.parent = ui_character_created_container;
				ui_characters_created.Add (clone_ui_character_created);

				update_list_ui_character ();
				this.update_zombies_objetive_and_humans (this.iszombie);
				this.ui_btn_newhuman.SetActive (true);
				this.ui_btn_newzombie.SetActive (true);
				this.ui_btn_newzombierandom.SetActive (true);
				this.ui_btn_savecharacter.SetActive (false);
				this.ui_character_parameters.SetActive (false);

				// The save-mission button appears once more than one character is stored.
				if (uniqueIDs.Count > 1) {
					this.ui_btn_savemission.SetActive (true);
				}
				
				clean_temp ();
			}
		}

	}
	/// <summary>
	/// Recounts humans and zombies and forces the objective and the allowed deaths into range. With
	/// 3 zombies and 2 humans, an objective of 5 or 0 becomes 3, an allowance of 0 becomes 1 and an
	/// allowance of 4 becomes 2. With no humans, the allowance is raised to 1 and then lowered to
	/// min(0, 1) = 0.
	/// </summary>
	void update_zombies_objetive_and_humans (bool newzombie) {
		total_zombies = 0;
		total_humans = 0;
		for (int i = 0; i < typehuman_final.Count; i++) {
			if (typehuman_final [i] == 0) {
				total_humans++;
			} else {
				total_zombies++;
			}
		}
		// Passing true resets the objective to every zombie.
		if (newzombie) this.zombies_objetive = total_zombies;

		if (this.zombies_objetive > total_zombies) this.zombies_objetive = total_zombies;

		if (this.zombies_objetive <= 0) this.zombies_objetive = total_zombies;
		if (this.total_humans > 0 && this.humans_permitted == 0) this.humans_permitted = 1;

		if (this.humans_permitted < 1) this.humans_permitted = 1;
		this.humans_permitted = Mathf.Min (this.total_humans, this.humans_permitted);
		this.update_ui_player_parameters ();
	}
	/// <summary>
	/// Ends the current selection. The preview character and line are destroyed only if they are
	/// not held in character_saved or lineRenderersFinal, so an edited character survives. The
	/// selected boxes go back to the default color, all selection values return to their defaults,
	/// and the panel and preview camera are put away.
	/// </summary>
	void clean_temp () {
		if (zombie_character_selected != null && !character_saved.Contains (this.zombie_character_selected)) Destroy (this.zombie_character_selected);
		if (lineRendererSelected != null && !lineRenderersFinal.Contains (this.lineRendererSelected.gameObject)) Destroy (this.lineRendererSelected.gameObject);

		if (box_points_selected.Count > 0) {
			foreach (GameObject box_points in this.box_points_selected) {
				box_points.GetComponent<Renderer> ().material.color = BoxColorDefault;
				box_points.GetComponent <Renderer> ().material.SetColor ("_RenderBehindColor", new Color (BoxColorDefault.r, BoxColorDefault.g, BoxColorDefault.b, alphacolor));
			}
		}
		points_selected.Clear ();
		box_points_selected.Clear ();
		type_body_selected = 0;
		id_body_selected = 0;
		is_objetive_selected = 0;


		iszombie = false;
		initial_rotation_selected = 180;
		lineRendererSelected = null;
		zombie_character_selected = null;
		initial_speed_selected = 0;
		initial_starttowalk_selected = 0;
		initial_waittime1_selected = 0;
		initial_waittime2_selected = 0;
		initial_waittime3_selected = 0;
		timetoup_selected = 0;

		this.hide_ui_character_parameters ();
		this.disable_cam_character ();

		this.creating_new_zombie_state = false;

		this.status = type_status.esperandonuevozombie;
	}


	void check_interface(){
	}

	/// <summary>
	/// Stacks the rows 8 units apart and sets the scroll length to count × 8 × 1.02, so 5 rows give
	/// 40.8; the menu container is activated here.
	/// </summary>
	void update_list_ui_character () { // actualizar visualmente la lista
		this.ui_middleleft_menu_container.gameObject.SetActive (true);
		for (int i = 0; i < ui_characters_created.Count; i++) {
			ui_characters_created [i].transform.localPosition = new Vector3 (0, -8 * i, 0);
			ui_characters_created [i].SetActive (true);

		}
		this.ui_contentzombies_scrollArea.ContentLength = ui_characters_created.Count * 8 * 1.02f;
		this.ui_character_created_template.SetActive (false);


	}

	/// <summary>
	/// iTween calls this by the "onupdate" name with each interpolated value; actual_zoom must
	/// follow the field of view because the next zoom step starts from it.
	/// </summary>
	void OnUpdateZoom(float newzoom) {
		CamEditor.fieldOfView = newzoom;
		actual_zoom = newzoom;

	}

	void zoom_in () {
		Debug.Log ("zoom in");
		// The target is clamped to min_zoom, and the tween runs for one second with easeOutCubic
		// from the current value.
		var nuevozoom = Mathf.Max (this.min_zoom, this.actual_zoom - 20);
		iTween.ValueTo(gameObject, iTween.Hash("from", this.actual_zoom, "to", nuevozoom, "time", 1f, "onupdate", "OnUpdateZoom", "easetype", iTween.EaseType.easeOutCubic));

	}
	void zoom_out () {
		var nuevozoom = Mathf.Min (this.max_zoom,this.actual_zoom + 20);
		iTween.ValueTo(gameObject, iTween.Hash("from", this.actual_zoom, "to", nuevozoom, "time", 1f, "onupdate", "OnUpdateZoom", "easetype", iTween.EaseType.easeOutCubic));

	}

	/// <summary>
	/// Steps the body id up and rebuilds the preview. Zombies run 2..12, then 21 up to
	/// DeadHunter.ultimo_id_superzombie, then back to 2; humans go from 12 back to 2.
	/// </summary>
	void change_body_up () {
		if (id_body_selected < 12) {
			id_body_selected++;
		} else if (id_body_selected == 12) {
			if (iszombie) {
				id_body_selected = 21;
			} else {
				id_body_selected = 2;
			}
		} else if (id_body_selected>20 && id_body_selected < DeadHunter.ultimo_id_superzombie) {
			id_body_selected++;
		} else if (id_body_selected >= DeadHunter.ultimo_id_superzombie) {
			id_body_selected = 2;
		}

		create_zombie_character ();
	}
	/// <summary>
	/// Steps the body id down and rebuilds the preview. From 2 a zombie jumps to
	/// DeadHunter.ultimo_id_superzombie and a human to 8; from 21 the id jumps to 8.
	/// </summary>
	void change_body_down () {
		if (id_body_selected > 2 && id_body_selected < 20) {
			id_body_selected--;
		} else if (id_body_selected == 2) {
			if (iszombie) {
				id_body_selected = DeadHunter.ultimo_id_superzombie;
			} else {
				id_body_selected = 8;
			}
		} else if (id_body_selected > 21 && id_body_selected <= DeadHunter.ultimo_id_superzombie) {
			id_body_selected--;
		} else if (id_body_selected == 21) {
			id_body_selected = 8;
		}

		create_zombie_character ();
	}

	/// <summary>
	/// Turns in 45-degree steps; 315 wraps to 0, while the down step takes 45 to 360, so both 0 and
	/// 360 can be stored. The preview character must exist here, because it is rotated directly.
	/// </summary>
	void change_rotation_up () {
		this.initial_rotation_selected += 45;
		if (this.initial_rotation_selected >= 360) {
			this.initial_rotation_selected = 0;
		}
		zombie_character_selected.transform.eulerAngles = new Vector3 (0, initial_rotation_selected, 0);
		check_ui_character ();
	}

	void change_rotation_down () {
		this.initial_rotation_selected -= 45;
		if (this.initial_rotation_selected <= 0) {
			this.initial_rotation_selected = 360;
		}
		zombie_character_selected.transform.eulerAngles = new Vector3 (0, initial_rotation_selected, 0);
		check_ui_character ();
	}

	/// <summary>
	/// Destroys the preview and moves the preview camera away, without clearing the field.
	/// </summary>
	void delete_zombie_character_selected () {
		if (this.zombie_character_selected != null) Destroy (this.zombie_character_selected);
		this.disable_cam_character ();
	}
	void new_zombie_character_selected () {

		// A new zombie starts as type 2 and a human as type 0; Random.Range(2,9) with ints gives a
		// body from 2 to 8.
		this.type_body_selected = (this.iszombie) ? 2 : 0;
		this.id_body_selected = UnityEngine.Random.Range(2,9);
		this.create_zombie_character ();
	}

	/// <summary>
	/// Cycles the type through 1..4, so 4 goes to 1 and a human at 0 becomes 1; the preview is
	/// rebuilt so PersonControl2 and is_objetive_selected follow.
	/// </summary>
	void change_zombie_status_up () {
		if (this.type_body_selected < 4) {
			this.type_body_selected++;
		} else {
			this.type_body_selected = 1;
		}
		this.create_zombie_character ();
	}

	/// <summary>
	/// 1 and 0 both wrap to 4.
	/// </summary>
	void change_zombie_status_down () {
		if (this.type_body_selected >1) {
			this.type_body_selected--;
		} else {
			this.type_body_selected = 4;
		}
		this.create_zombie_character ();
	}

	void disable_cam_character () {
		// The preview camera is parked far away rather than switched off; check_ui_character moves
		// it back and enables it.
		CamCharacter.transform.position = new Vector3 (1000, 1000, 1000);
	}

	/// <summary>
	/// Refreshes the character panel from the selection. Panel rows are chosen by point count, and
	/// counts outside 0 to 4 leave them as they were. The camera is placed 5.5 above and 5 behind
	/// the preview. Types 3 and 4 get a default time-to-up of 3, and other types get 0. Moving
	/// characters keep a speed and start-to-walk of at least 0.1, while characters with one point
	/// get 0.
	/// </summary>
	void check_ui_character (){
		if (!this.iszombie) {
			this.ui_character_zombiestatus.SetActive (false);

		} else {
			this.ui_character_zombiestatus.SetActive (true);

		}
		switch (this.points_selected.Count) {
		case 0:
			this.ui_character_initialwaittime.SetActive (false);
			this.ui_character_initialspeed.SetActive (false);
			this.ui_character_waittime1.SetActive (false);
			this.ui_character_waittime2.SetActive (false);
			this.ui_character_waittime3.SetActive (false);

			break;
		case 1:			
			this.ui_character_initialwaittime.SetActive (false);
			this.ui_character_initialspeed.SetActive (false);
			this.ui_character_waittime1.SetActive (false);
			this.ui_character_waittime2.SetActive (false);
			this.ui_character_waittime3.SetActive (false);

			break;
		case 2:
			if (this.initial_speed_selected == 0) {
				this.initial_speed_selected = 0.5f;
			}
			this.ui_character_initialwaittime.SetActive (true);
			this.ui_character_initialspeed.SetActive (true);
			this.ui_character_waittime1.SetActive (true);
			this.ui_character_waittime2.SetActive (false);
			this.ui_character_waittime3.SetActive (false);
			break;
		case 3:

			this.ui_character_initialwaittime.SetActive (true);
			this.ui_character_initialspeed.SetActive (true);
			this.ui_character_waittime1.SetActive (true);
			this.ui_character_waittime2.SetActive (true);
			this.ui_character_waittime3.SetActive (false);
			break;
		case 4:

			this.ui_character_initialwaittime.SetActive (true);
			this.ui_character_initialspeed.SetActive (true);
			this.ui_character_waittime1.SetActive (true);
			this.ui_character_waittime2.SetActive (true);
			this.ui_character_waittime3.SetActive (true);
			break;
		}

		if (zombie_character_selected != null) {
			CamCharacter.transform.position = zombie_character_selected.transform.position + new Vector3 (0, 5.5f, -5f);
			CamCharacter.enabled = true;
		} else {
			disable_cam_character ();
		}

		if (this.type_body_selected == 3 || this.type_body_selected == 4) {
			this.ui_character_starttoup.SetActive (true);
			if (this.timetoup_selected == 0) {
				this.timetoup_selected = 3;
			}
		} else {
			this.ui_character_starttoup.SetActive (false);
			this.timetoup_selected = 0;
		}

		if (points_selected.Count > 1) { 
			this.initial_speed_selected = Mathf.Max (0.1f, this.initial_speed_selected);
			this.initial_starttowalk_selected = Mathf.Max (0.1f, this.initial_starttowalk_selected);

		}  else {
			this.initial_speed_selected = 0;
			this.initial_starttowalk_selected  = 0;


		}

		this.zombiestatus_text.text = this.type_body_selected +"";
		this.zombiestatus_text.Commit ();

		manualrotation_text.text=""+initial_rotation_selected;
		manualrotation_text.Commit ();

		// Speed is rounded to a tenth: 0.449 gives RoundToInt(4.49) = 4 and so 0.4.
		initial_speed_selected = 0.1f * Mathf.RoundToInt(10*initial_speed_selected);
		initialspeed_text.text =""+initial_speed_selected;
		initialspeed_text.Commit ();

		initialstarttowalk_text.text =""+this.initial_starttowalk_selected;
		initialstarttowalk_text.Commit ();

		waittime1_text.text =""+initial_waittime1_selected;
		waittime1_text.Commit ();

		waittime2_text.text =""+initial_waittime2_selected;
		waittime2_text.Commit ();

		waittime3_text.text =""+initial_waittime3_selected;
		waittime3_text.Commit ();

		timetoup_text.text =""+this.timetoup_selected;
		timetoup_text.Commit ();

	}

	/// <summary>
	/// Replaces the preview character at the first selected box, using the current yaw and the body
	/// id's prefab; body 12 also uses character01v2 here. Nothing happens while no box is selected.
	/// is_objetive_selected is set to 1 for every non-human type.
	/// </summary>
	void create_zombie_character () {
		if (box_points_selected.Count == 0)	return;
		if (this.zombie_character_selected != null) Destroy (this.zombie_character_selected);
		Quaternion rotationval = Quaternion.Euler (new Vector3 (0, initial_rotation_selected, 0));
		Debug.Log ("creat_charcter_body:" + this.id_body_selected);
		switch (id_body_selected) {

		case 0:
		case 1:
		case 2:
		case 3:
		case 4:case 5:case 6:
		case 10:
		case 11:
		case 12:

			zombie_character_selected = Instantiate (Resources.Load ("Prefabs/character01v2"), box_points_selected [0].transform.position , rotationval) as GameObject;
			break;
		case 7:
		case 8:
		case 9:
			zombie_character_selected = Instantiate (Resources.Load ("Prefabs/character07"), box_points_selected [0].transform.position, rotationval) as GameObject;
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
			string bulto = "Prefabs/characterSp" + this.id_body_selected;


			zombie_character_selected = Instantiate (Resources.Load (bulto), box_points_selected [0].transform.position, rotationval) as GameObject;
			break;



		}
		zombie_character_selected.SetActive (true);
		var PersonControlscript = zombie_character_selected.GetComponent<PersonControl2> ();
		PersonControlscript.person_actual_type = this.type_body_selected;
		if (this.type_body_selected != 0) {
			PersonControlscript.isobjetive = 1;
			this.is_objetive_selected = 1;
		} else {				
			PersonControlscript.isobjetive = 0;
			this.is_objetive_selected = 0;
		}
		// Same cuerpo_id rule as when loading: bodies below 20 store their id minus 2, special
		// bodies store 0.
		if (this.id_body_selected < 20) {
			PersonControlscript.cuerpo_id = this.id_body_selected - 2;
		} else {
			// zombie especial
			PersonControlscript.cuerpo_id = 0;
		}

		check_ui_character ();
	}

	void change_initial_speed_up () {
		// Speed moves by 0.1 within 0 to 3, and check_ui_character then raises it to at least 0.1
		// and rounds it when there is a path.
		this.initial_speed_selected += 0.1f;
		if (this.initial_speed_selected > 3) {
			this.initial_speed_selected = 3;
		}
		check_ui_character ();
	}
	void change_initial_speed_down () {
		this.initial_speed_selected -= 0.1f;
		if (this.initial_speed_selected < 0) {
			this.initial_speed_selected = 0;
		}
		check_ui_character ();
	}

	void change_initial_waittime_up () {
		// Start-to-walk moves by 0.5 with no upper limit, and the down step stops at 0.
		this.initial_starttowalk_selected += 0.5f;
		check_ui_character ();
	}
	void change_initial_waittime_down () {
		this.initial_starttowalk_selected -= 0.5f;
		if (this.initial_starttowalk_selected < 0) {
			this.initial_starttowalk_selected = 0;
		}
		check_ui_character ();
	}

	void change_waittime1_up () {
		// Each wait moves by 0.5 and the down step stops at 0.
		this.initial_waittime1_selected += 0.5f;
		check_ui_character ();
	}
	void change_waittime1_down () {
		this.initial_waittime1_selected -= 0.5f;
		this.initial_waittime1_selected = Mathf.Max (0, this.initial_waittime1_selected);
		check_ui_character ();
	}

	void change_waittime2_up () {
		this.initial_waittime2_selected += 0.5f;
		check_ui_character ();
	}
	void change_waittime2_down () {
		this.initial_waittime2_selected -= 0.5f;
		this.initial_waittime2_selected = Mathf.Max(0,  this.initial_waittime2_selected);
		check_ui_character ();
	}
	void change_waittime3_up () {
		this.initial_waittime3_selected += 0.5f;
		check_ui_character ();
	}
	void change_waittime3_down () {
		this.initial_waittime3_selected -= 0.5f;
		this.initial_waittime3_selected = Mathf.Max(0, this.initial_waittime3_selected);
		check_ui_character ();
	}


	void change_timeup_up () {
		// check_ui_character then overrides this value with 0 for types other than 3 and 4.
		this.timetoup_selected += 0.5f;
		check_ui_character ();
	}
	void change_timeup_down () {
		this.timetoup_selected -= 0.5f;
		this.timetoup_selected = Mathf.Max(0, this.timetoup_selected);
		check_ui_character ();
	}

	/// <summary>
	/// Loads a saved character into the selection so it can be edited; saving it again replaces its
	/// slot by the same uniqueID. clean_temp runs first so a previous edit is discarded. The stored
	/// line and character object are shared with the selection; clean_temp leaves objects still
	/// held in the stored lists.
	/// </summary>
	public void select_character (int unique_idlist, bool iszombielist) {
		clean_temp ();
		this.status = type_status.zombie_seleccionado;
		Debug.Log ("select character:" + unique_idlist);
		// unique_idlist must be in uniqueIDs; an unknown id gives -1 and the list reads below
		// throw.
		int editing_index = this.uniqueIDs.IndexOf (unique_idlist);
		uniqueID_selected = unique_idlist;
		points_selected.Add (initialpositionsID [editing_index]);
		// Each intermediate is added only when non-zero; its box is that of the point just added.
		box_points_selected.Add(spawns [points_selected [0]].gameObject);
		// Each non-zero intermediate and the objective are added in path order, so a character
		// with only a start reloads as one point.
		if (intermedio_points_1[editing_index] != 0) {
			points_selected.Add (intermedio_points_1 [editing_index]);
			box_points_selected.Add(spawns [points_selected [points_selected.Count-1]].gameObject);
		}
		if (intermedio_points_2[editing_index] != 0) {
			points_selected.Add (intermedio_points_2 [editing_index]);
			box_points_selected.Add(spawns [points_selected [points_selected.Count-1]].gameObject);
		}
		if (intermedio_points_3 [editing_index] != 0) {
			points_selected.Add (intermedio_points_3 [editing_index]);
			box_points_selected.Add (spawns [points_selected [points_selected.Count-1]].gameObject);
		}

		if (objetiveposition [editing_index] != 0) {
			points_selected.Add (objetiveposition [editing_index]);
			box_points_selected.Add (spawns [points_selected [points_selected.Count-1]].gameObject);
		}
			
		lineRendererSelected = lineRenderersFinal [editing_index].GetComponent<LineRenderer>();
		type_body_selected = typehuman_final [editing_index];
		id_body_selected = body_final [editing_index];
		is_objetive_selected = isobjetive_final [editing_index];
		initial_rotation_selected = initial_rotation_final [editing_index];
		zombie_character_selected = character_saved [editing_index];
		initial_speed_selected = initial_speed_final [editing_index];
		initial_starttowalk_selected =  initial_starttowalk_final [editing_index];
		initial_waittime1_selected = initial_waittime1_final [editing_index];
		initial_waittime2_selected = initial_waittime2_final [editing_index];
		initial_waittime3_selected = initial_waittime3_final [editing_index];
		timetoup_selected = timetoup_final [editing_index];
		// The zombie flag comes from the caller's row, not from the stored type.
		iszombie = iszombielist;


		foreach (GameObject box_point in box_points_selected) {
			box_point.GetComponent<Renderer> ().material.color = (this.iszombie) ? BoxColorZombieSelected : BoxColorHumanSelected;
			var actualcolor = box_point.GetComponent<Renderer> ().material.color;
			box_point.GetComponent<Renderer> ().material.SetColor ("_RenderBehindColor", new Color (actualcolor.r, actualcolor.g, actualcolor.b, alphacolor));

		}


		this.ui_btn_newhuman.SetActive (false);
		this.ui_btn_newzombie.SetActive (false);
		this.ui_btn_newzombierandom.SetActive (false);
		this.ui_btn_savecharacter.SetActive (true);
		this.CamEditorTBPan.FlyTo (this.zombie_character_selected.transform.position);
		// Setting this flag lets later touches add and remove points of the loaded path.
		this.creating_new_zombie_state = true;
		this.show_ui_character_parameters ();
		check_ui_character ();

	}

	/// <summary>
	/// Removes entry unique_idlist from every parallel list at the same index, destroying its line,
	/// character, marker and row. The id must be in uniqueIDs. Every spawn box is reset to the
	/// default color, and counter is not lowered, so later ids stay unique.
	/// </summary>
	public void delete_character (int unique_idlist) {
		this.status = type_status.zombie_eliminado;
		int dindex = this.uniqueIDs.IndexOf (unique_idlist);
		this.uniqueIDs.RemoveAt (dindex);
		initialpositionsID.RemoveAt (dindex);
		intermedio_points_1.RemoveAt (dindex);
		intermedio_points_2.RemoveAt (dindex);
		intermedio_points_3.RemoveAt (dindex);
		objetiveposition.RemoveAt (dindex);

		Destroy (lineRenderersFinal [dindex]);
		lineRenderersFinal.RemoveAt (dindex);
		typehuman_final.RemoveAt (dindex);
		body_final.RemoveAt (dindex);
		isobjetive_final.RemoveAt (dindex);
		initial_rotation_final.RemoveAt (dindex);
		Destroy (character_saved [dindex]);
		character_saved.RemoveAt (dindex);
		initial_speed_final.RemoveAt (dindex);
		initial_starttowalk_final.RemoveAt (dindex);
		initial_waittime1_final.RemoveAt (dindex);
		initial_waittime2_final.RemoveAt (dindex);
		initial_waittime3_final.RemoveAt (dindex);

		timetoup_final.RemoveAt (dindex);
		foreach (Transform child in spawns) {
			child.GetComponent<Renderer> ().material.color = BoxColorDefault;
			child.GetComponent <Renderer> ().material.SetColor ("_RenderBehindColor", new Color (BoxColorDefault.r, BoxColorDefault.g, BoxColorDefault.b, alphacolor));
		}
		Destroy(this.initialboxspawn [dindex]);
		initialboxspawn.RemoveAt (dindex);
		Destroy(this.ui_characters_created [dindex]);
		ui_characters_created.RemoveAt (dindex);
		this.ui_btn_newhuman.SetActive (true);
		this.ui_btn_newzombie.SetActive (true);
		this.ui_btn_newzombierandom.SetActive (true);
		this.ui_btn_savecharacter.SetActive (false);
		this.clean_temp ();
		this.update_list_ui_character ();
	}
	/// <summary>
	/// Writes the general values into their texts. The zoom text is (DeadHunter.zoom_max_value -
	/// rec_zoom) × 0.5, so a rec_zoom 2 below the maximum shows 1x, and a rec_zoom of 0 shows 0x.
	/// </summary>
	void update_ui_generalparameters () {
		this.mapa_id_text.text = this.mapa_id +"";
		this.mapa_id_text.Commit ();

		this.type_mission_text.text = this.type_mission_id +"";
		this.type_mission_text.Commit ();

		this.number_mission_text.text = this.number_mission +"";
		this.number_mission_text.Commit ();

		this.reward_text.text = this.reward +"";
		this.reward_text.Commit ();

		this.rec_power_text.text = this.rec_power +"";
		this.rec_power_text.Commit ();

		this.rec_stability_text.text = this.rec_stability+"%";
		this.rec_stability_text.Commit ();

		var zoom_text = (DeadHunter.zoom_max_value - this.rec_zoom) * 0.5f;
		if (this.rec_zoom == 0) zoom_text = 0;
		this.rec_zoom_text.text = zoom_text+"x";
		this.rec_zoom_text.Commit ();

		this.rec_capacity_text.text = this.rec_capacity +"";
		this.rec_capacity_text.Commit ();

		this.rank_text.text = this.rank_incremento +"";
		this.rank_text.Commit ();

		if (this.rec_obligatorio == 1) {
			this.obligatorio_text.text =  LoadLanguage.gettext("YES");
		} else {
			this.obligatorio_text.text = LoadLanguage.gettext("NO");
		}
		this.obligatorio_text.Commit ();
	} 

	/// <summary>
	/// Type runs up from 1 to 4 and wraps to 1, while the down step from 1 lands on 3. A non-zero
	/// unlock_nexttype follows as type + 1.
	/// </summary>
	void change_type_map_up () {
		this.type_mission_id++;
		if (this.type_mission_id >= 5) {
			this.type_mission_id = 1;
		}
		if (this.unlock_nexttype != 0) {
			this.unlock_nexttype = this.type_mission_id + 1;
		}
		update_ui_generalparameters();
	}
		
	void change_type_map_down () {
		this.type_mission_id--;
		if (this.type_mission_id <= 0) {
			this.type_mission_id = 3;
		}
		if (this.unlock_nexttype != 0) {
			this.unlock_nexttype = this.type_mission_id + 1;
		}
		update_ui_generalparameters();
	}

	void change_number_mission_up () {
		this.number_mission++;
		update_ui_generalparameters();
	}
	void change_number_mission_down () {
		// The mission number never goes below 1.
		this.number_mission--;
		if (this.number_mission <= 0) {
			this.number_mission = 1;
		}
		update_ui_generalparameters();
	}

	void change_reward_up () {
		// Reward moves in steps of 25, and the down step stops at 0.
		this.reward+=25;
		update_ui_generalparameters();
	}
	void change_reward_down () {
		this.reward-=25;
		if (this.reward <= 0) {
			this.reward = 0;
		}
		update_ui_generalparameters();
	}
	void change_rec_power_up () {
		// Power is 0 or at least 20: from 0 one step up gives 5, which jumps to 20, and the down
		// step from 20 gives 15, which drops to 0.
		this.rec_power+=5;
		if (this.rec_power < 20 && this.rec_power > 0) {
			this.rec_power = 20;
		}
		update_ui_generalparameters();
	}
	void change_rec_power_down () {
		this.rec_power-=5;
		if (this.rec_power < 20) {
			this.rec_power = 0;
		}
		update_ui_generalparameters();
	}

	void change_rec_stability_up () {
		// Stability is 0 or at least 60 in steps of 0.5: 0 goes to 0.5 and jumps to 60, and 60
		// goes down to 59.5 and drops to 0.
		this.rec_stability+=0.5f;
		if (this.rec_stability > 0 && this.rec_stability < 60) {
			this.rec_stability = 60;
		}
		update_ui_generalparameters();
	}
	void change_rec_stability_down () {
		this.rec_stability-=0.5f;
		if (this.rec_stability < 60) {
			this.rec_stability = 0;
		}
		update_ui_generalparameters();
	}
	void change_rec_zoom_up () {
		// The stored zoom goes down when the shown zoom goes up, because the text shows the
		// distance from the maximum; the value stops at 0.
		this.rec_zoom-=0.5f;
		if (rec_zoom < 0) {
			rec_zoom = 0;
		}

		update_ui_generalparameters();
	}
	void change_rec_zoom_down () {
		this.rec_zoom+=0.5f;
			

		update_ui_generalparameters();
	}
	void change_rec_capacity_up () {
		this.rec_capacity++;
		update_ui_generalparameters();
	}
	void change_rec_capacity_down () {
		this.rec_capacity--;
		if (this.rec_capacity < 0) {
			this.rec_capacity = 0;
		}
		update_ui_generalparameters();
	}

	void change_rank_up () {
		// Rank moves in steps of 0.05, and the down step stops at 0.
		this.rank_incremento+=0.05f;
		update_ui_generalparameters();
	}
	void change_rank_down () {
		this.rank_incremento-=0.05f;
		if (this.rank_incremento < 0) {
			this.rank_incremento = 0;
		}
		update_ui_generalparameters();
	}

	void change_obligatorio_up () {
		this.rec_obligatorio=1;
		update_ui_generalparameters();
	}
	void change_obligatorio_down () {
		this.rec_obligatorio=0;
		update_ui_generalparameters();
	}

	void show_hide_characters_list() {
		// Slides the character list between the reference point and 70 units to its left, flipping
		// the flag each time.
		if (ui_menu_character_replegado == false) {
			this.ui_middleleft_menu_container.transform.position = ui_upper_left_ref.position + new Vector3 (0, 0, 0);
			ui_menu_character_replegado = true;

		} else {
			this.ui_middleleft_menu_container.transform.position = ui_upper_left_ref.position + new Vector3 (-70, 0, 0);
			ui_menu_character_replegado = false;
		
		}
	}

	void show_hide_general_parameters () {
		if (ui_general_parameters_visible) {
			this.hide_ui_general_parameters ();
		} else {
			this.show_ui_general_parameters ();
		}
	}
	/// <summary>
	/// Shown panels sit at ui_downleft_menu_ref and hidden ones 50 units below it. Showing one
	/// deactivates the others, and hiding it re-activates them, including the weapon panel when the
	/// type is 4.
	/// </summary>
	void show_ui_general_parameters () {
		ui_general_parameters_visible = true;
		this.ui_general_parameters.transform.position = ui_downleft_menu_ref.position + new Vector3 (0, 0, 0);
		this.ui_character_parameters.SetActive (false);
		this.ui_player_parameters.SetActive (false);
		if (type_mission_id==4) {
			this.ui_arma_parameters.SetActive (false);
		}

	}
	void hide_ui_general_parameters () {
		ui_general_parameters_visible = false;
		this.ui_general_parameters.transform.position = ui_downleft_menu_ref.position + new Vector3 (0, -50, 0);
		this.ui_character_parameters.SetActive (true);
		this.ui_player_parameters.SetActive (true);
		if (type_mission_id==4) {
			this.ui_arma_parameters.SetActive (true);
		}
	}

	void show_hide_ui_character_parameters () {
		if (ui_character_parameters_visible) {
			this.hide_ui_character_parameters ();
		} else {
			this.show_ui_character_parameters ();
		}
	}
	void show_ui_character_parameters () {
		ui_character_parameters_visible = true;
		this.ui_character_parameters.transform.position = ui_downleft_menu_ref.position + new Vector3 (0, 0, 0);
		this.ui_general_parameters.SetActive (false);

		this.ui_character_parameters.SetActive (true);
		this.ui_player_parameters.SetActive (false);
		if (type_mission_id==4) {
			this.ui_arma_parameters.SetActive (false);
		}

	}
	void hide_ui_character_parameters () {
		ui_character_parameters_visible = false;
		this.ui_character_parameters.transform.position = ui_downleft_menu_ref.position + new Vector3 (0, -50, 0);
		this.ui_general_parameters.SetActive (true);

		this.ui_character_parameters.SetActive (true);
		this.ui_player_parameters.SetActive (true);
		if (type_mission_id==4) {
			this.ui_arma_parameters.SetActive (true);
		}
	}

	void show_hide_ui_player_parameters () {
		if (ui_player_parameters_visible) {
			this.hide_ui_player_parameters ();
		} else {
			this.show_ui_player_parameters ();
		}
	}

	void show_hide_ui_arma_parameters () {
		if (ui_arma_parameters_visible) {
			this.hide_ui_arma_parameters ();
		} else {
			this.show_ui_arma_parameters ();
		}
	}
	/// <summary>
	/// Unlike the other panels, showing and hiding the weapon panel does not check the mission
	/// type.
	/// </summary>
	void show_ui_arma_parameters () {
		ui_arma_parameters_visible = true;
		this.ui_arma_parameters.transform.position = ui_downleft_menu_ref.position + new Vector3 (0, 0, 0);
		this.ui_general_parameters.SetActive (false);
		this.ui_character_parameters.SetActive (false);
		this.ui_player_parameters.SetActive (false);
		this.ui_arma_parameters.SetActive (true);
	}
	void hide_ui_arma_parameters () {
		ui_arma_parameters_visible = false;
		this.ui_arma_parameters.transform.position = ui_downleft_menu_ref.position + new Vector3 (0, -50, 0);
		this.ui_general_parameters.SetActive (true);
		this.ui_character_parameters.SetActive (true);
		this.ui_player_parameters.SetActive (true);
	}



	void show_ui_player_parameters () {
		ui_player_parameters_visible = true;
		this.ui_player_parameters.transform.position = ui_downleft_menu_ref.position + new Vector3 (0, 0, 0);
		this.ui_general_parameters.SetActive (false);
		this.ui_character_parameters.SetActive (false);
		this.ui_player_parameters.SetActive (true);
		if (type_mission_id==4) {
			this.ui_arma_parameters.SetActive (false);
		}
		// Opening the player panel also flies the camera to the player box.
		this.moveCamToPlayer ();
		this.update_ui_player_parameters ();
	}
	void hide_ui_player_parameters () {
		ui_player_parameters_visible = false;
		this.ui_player_parameters.transform.position = ui_downleft_menu_ref.position + new Vector3 (0, -50, 0);
		this.ui_general_parameters.SetActive (true);
		this.ui_character_parameters.SetActive (true);
		this.ui_player_parameters.SetActive (true);
		if (type_mission_id==4) {
			this.ui_arma_parameters.SetActive (true);
		}
	}

	void update_ui_player_parameters () {
		this.zombies_objetive_text.text = this.zombies_objetive+""; 
		this.zombies_objetive_text.Commit ();

		this.humans_permitted_text.text = this.humans_permitted+"";
		this.humans_permitted_text.Commit ();

		this.unlocknexttype_text.text = this.unlock_nexttype+"";
		this.unlocknexttype_text.Commit ();

		this.unlocknextmap_text.text = this.unlock_nextmap+"";
		this.unlocknextmap_text.Commit ();

		this.weather_text.text = this.weather;
		this.weather_text.Commit ();

		// The offset is rounded up to a hundredth before display: 1.234 gives CeilToInt(123.4) =
		// 124 and so 1.24.
		this.posOffset = 0.01f * Mathf.CeilToInt(this.posOffset * 100);
		this.posOffset_text.text = this.posOffset+"";
		this.posOffset_text.Commit ();

		this.Player_rotation_y_text.text = this.PlayerRotation.y+"";
		this.Player_rotation_y_text.Commit ();

		this.Player_rotation_x_text.text = this.PlayerRotation.x+"";
		this.Player_rotation_x_text.Commit ();

		this.Player_posID_text.text = this.PlayerPosId+"";
		this.Player_posID_text.Commit ();

		this.helicopter_text.text = this.helicopter+"";
		this.helicopter_text.Commit ();

		this.helicopterTime_text.text = this.helicopterTime+"s";
		this.helicopterTime_text.Commit ();
	}

	void change_posID_up () {
		// Cycles the spawn index with wraparound, then resets the offset, moves the box and camera
		// and centres the yaw for the new spawn.
		this.PlayerPosId++;
		if (this.PlayerPosId >= this.spawnplayervalues.Length) {
			this.PlayerPosId = 0;

		}
		this.posOffset = 0;
		this.update_posPlayer();
		moveCamToPlayer ();
		ResetRotation ();
		this.update_ui_player_parameters ();
	}
	void change_posID_down () {
		this.PlayerPosId--;
		if (this.PlayerPosId < 0) {
			this.PlayerPosId = this.spawnplayervalues.Length - 1;
		}
		this.posOffset = 0;
		this.update_posPlayer();
		moveCamToPlayer ();
		ResetRotation ();
		this.update_ui_player_parameters ();
	}

	void change_Offset_up () {
		// The offset moves by 1, and update_posPlayer clamps the result to the spawn's limits.
		this.posOffset+=1;
		this.update_posPlayer();
		this.update_ui_player_parameters ();
	}

	void change_Offset_down () {
		this.posOffset-=1;
		this.update_posPlayer();
		this.update_ui_player_parameters ();
	}


	void change_rotation_x_up () {
		// Turns in 5-degree steps; updateRotationPlayer then clamps the result.
		this.PlayerRotation += new Vector3 (5,0,0);
		this.updateRotationPlayer ();

	}
	void change_rotation_x_down () {
		this.PlayerRotation -= new Vector3 (5,0,0);
		this.updateRotationPlayer ();
	}

	void change_rotation_y_up () {
		this.PlayerRotation += new Vector3 (0,5,0);
		this.updateRotationPlayer ();
	}
	void change_rotation_y_down () {
		this.PlayerRotation -= new Vector3 (0,5,0);
		this.updateRotationPlayer ();
	}

	void updateRotationPlayer () {
		// Yaw is rounded up to a tenth. With ladooPuesto it is clamped between yaw_min and
		// yaw_max. Otherwise it is wrapped into 0..360 and kept within an arc that crosses 0. For
		// yaw_min 60 and yaw_max 300, a yaw of 90 becomes 60, a yaw of 200 becomes 300, and a yaw
		// of 330 stays.
		var pitch_actual = 0.1f * Mathf.CeilToInt (this.PlayerRotation.y * 10);
		if (this.spawnplayervalues [this.PlayerPosId].ladooPuesto) {
			pitch_actual = Mathf.Clamp(pitch_actual, this.spawnplayervalues [this.PlayerPosId].yaw_min, this.spawnplayervalues [this.PlayerPosId].yaw_max);
		} else {
			if (pitch_actual > 360f) {
				pitch_actual -= 360f;
			}
			if (pitch_actual < 0f) {
				pitch_actual = 360f + pitch_actual;
			}
			if (pitch_actual >= 0 && pitch_actual < 180) {
				pitch_actual = Mathf.Min (pitch_actual, this.spawnplayervalues [this.PlayerPosId].yaw_min);
			} else {
				pitch_actual = Mathf.Max (pitch_actual, this.spawnplayervalues [this.PlayerPosId].yaw_max);
			}

		}
			

		// x follows the same wrapping arc rule with pitch_min and pitch_max, and z is forced to 0.
		var roll_actual = 0.1f * Mathf.CeilToInt (this.PlayerRotation.x * 10);
		if (roll_actual > 360f) {
			roll_actual -= 360f;
		}
		if (roll_actual < 0f) {
			roll_actual = 360f + roll_actual;
		}
		if (roll_actual >= 0 && roll_actual < 180) {
			roll_actual = Mathf.Min (roll_actual, this.spawnplayervalues [this.PlayerPosId].pitch_min);
		} else {
			roll_actual = Mathf.Max (roll_actual, this.spawnplayervalues [this.PlayerPosId].pitch_max);
		}
		


		this.PlayerRotation = new Vector3 (roll_actual,pitch_actual , 0);
		boxPlayerEditor.eulerAngles = PlayerRotation;
		this.update_ui_player_parameters ();


	}

	void update_ui_arma_parameters () {
		// The weapon name is looked up in WeaponsManager.arma_name by the stored id.
		this.arma_text.text = WeaponsManager.arma_name[this.arma_cedida_id];
		this.arma_text.Commit ();

		this.power_text.text = this.power_status_arma_cedida+"";
		this.power_text.Commit ();

		this.stability_text.text = this.stability_status_arma_cedida + "";
		this.stability_text.Commit ();

		this.zoom_text.text = this.zoom_status_arma_cedida + "";
		this.zoom_text.Commit ();

		this.capacity_text.text = this.capacity_status_arma_cedida + "";
		this.capacity_text.Commit ();
	}


	void change_arma_cedida () {
		// Moves to the next id in WeaponsManager.id_arma and wraps after the last; an id not in
		// the list gives IndexOf -1, which steps to the first id.
		int index = WeaponsManager.id_arma.IndexOf (arma_cedida_id);
		if (index >= WeaponsManager.id_arma.Count-1) {
			index = 0;
		} else {
			index++;
		}
		this.arma_cedida_id = WeaponsManager.id_arma [index];
		this.update_ui_arma_parameters ();
	}

	void change_status_power_up () {
		// Each weapon level cycles through 1 to 4: 4 goes up to 1, and 1 goes down to 4.
		this.power_status_arma_cedida++;
		if (this.power_status_arma_cedida >= 5) {
			this.power_status_arma_cedida = 1;
		}
		this.update_ui_arma_parameters ();
	}
	void change_status_power_down () {
		this.power_status_arma_cedida--;
		if (this.power_status_arma_cedida <= 0) {
			this.power_status_arma_cedida = 4;
		}
		this.update_ui_arma_parameters ();
	}

	void change_status_stability_up () {
		this.stability_status_arma_cedida++;
		if (this.stability_status_arma_cedida >= 5) {
			this.stability_status_arma_cedida = 1;
		}
		this.update_ui_arma_parameters ();
	}
	void change_status_stability_down () {
		this.stability_status_arma_cedida--;
		if (this.stability_status_arma_cedida <= 0) {
			this.stability_status_arma_cedida = 4;
		}
		this.update_ui_arma_parameters ();
	}

	void change_status_zoom_up () {
		this.zoom_status_arma_cedida++;
		if (this.zoom_status_arma_cedida >= 5) {
			this.zoom_status_arma_cedida = 1;
		}
		this.update_ui_arma_parameters ();
	}
	void change_status_zoom_down () {
		this.zoom_status_arma_cedida--;
		if (this.zoom_status_arma_cedida <= 0) {
			this.zoom_status_arma_cedida = 4;
		}
		this.update_ui_arma_parameters ();
	}

	void change_status_capacity_up () {
		this.capacity_status_arma_cedida++;
		if (this.capacity_status_arma_cedida >= 5) {
			this.capacity_status_arma_cedida = 1;
		}
		this.update_ui_arma_parameters ();
	}
	void change_status_capacity_down () {
		this.capacity_status_arma_cedida--;
		if (this.capacity_status_arma_cedida <= 0) {
			this.capacity_status_arma_cedida = 4;
		}
		this.update_ui_arma_parameters ();
	}

	void ResetRotation() {
		
		// Centres the yaw in the arc that crosses 0, with pitch set to 0. The arc width is yaw_min
		// + (360 - yaw_max), and the centre is yaw_min minus half of it, with +360 if negative.
		// For 30 and 270 the width is 120, so the centre is -30 and then 330. PlayerRotation is
		// read back from the transform's eulerAngles.
		var yaw_totaldegrees = spawnplayervalues [PlayerPosId].yaw_min + (360 - spawnplayervalues [PlayerPosId].yaw_max);
		float rotaciondelcentro = spawnplayervalues [PlayerPosId].yaw_min -( yaw_totaldegrees * 0.5f);
		if (rotaciondelcentro < 0) {
			rotaciondelcentro = 360f + rotaciondelcentro;
		}
		rotaciondelcentro = 0.1f * Mathf.CeilToInt (rotaciondelcentro * 10);
		boxPlayerEditor.eulerAngles = new Vector3 (0, rotaciondelcentro, 0);
		PlayerRotation = boxPlayerEditor.eulerAngles;

	}
	void moveCamToPlayer () {
		// Spawn 0 is viewed from 40 units back along z, and other spawns from the box itself.
		if (PlayerPosId == 0) {
			CamEditorTBPan.FlyTo (boxPlayerEditor.position + new Vector3 (0, 0, -40));
		} else {
			CamEditorTBPan.FlyTo (boxPlayerEditor.position);
		}

	}
	/// <summary>
	/// Places the box at the chosen spawn and applies the offset along x when offsetX_max is
	/// non-zero, otherwise along z. The limits are world coordinates, and the offset is rewritten
	/// to the clamped difference. With a base x of 10, an offset of 7 and limits 5 to 15, the new x
	/// is 15 and the offset becomes 5.
	/// </summary>
	void update_posPlayer () { // modifica la posicion del objeto player y velocidad	
		
		boxPlayerEditor.position = spawnplayervalues [PlayerPosId].transform.position;
		posOffset = 0.1f * Mathf.CeilToInt (posOffset * 10);
		if (spawnplayervalues [PlayerPosId].offsetX_max != 0) { // mov lado
			float nextposition_x = boxPlayerEditor.position.x + posOffset;
			nextposition_x = Mathf.Max (spawnplayervalues [PlayerPosId].offsetX_min, nextposition_x);
			nextposition_x = Mathf.Min (spawnplayervalues [PlayerPosId].offsetX_max, nextposition_x);
			posOffset = (nextposition_x - boxPlayerEditor.position.x);
			boxPlayerEditor.position += new Vector3 (posOffset, 0, 0); 
		} else { // mov frente
			float nextposition_z = boxPlayerEditor.position.z + posOffset;
			nextposition_z = Mathf.Max (spawnplayervalues [PlayerPosId].offsetZ_min, nextposition_z);
			nextposition_z = Mathf.Min (spawnplayervalues [PlayerPosId].offsetZ_max, nextposition_z);
			posOffset = (nextposition_z - boxPlayerEditor.position.z);
			boxPlayerEditor.position += new Vector3 (0, 0, posOffset); 
		}

	}

	void change_helicopter_yes () {
		// Each press adds one to helicopter, and the other button sets it back to 0.
		this.helicopter++;
		this.update_ui_player_parameters ();
	}
	void change_helicopter_no () {
		this.helicopter=0;
		this.update_ui_player_parameters ();
	}

	void change_helicopter_time_add () {
		// The time grows by 10 below 40 and by 5 from there: 0, 10, 20, 30, 40, 45, 50.
		if (this.helicopterTime < 40) {			
			this.helicopterTime+=10;
		} else {
			this.helicopterTime+=5;
		}
		this.update_ui_player_parameters ();
	}
	void change_helicopter_time_no () {
		this.helicopterTime=0;
		this.update_ui_player_parameters ();
	}

	void change_unlonextmode_yes() {
		// From 0 the value goes to 1, then 2, 3 and 4, and from 4 it wraps to 2; the other button
		// sets it to 0.
		this.unlock_nexttype ++;
		if (this.unlock_nexttype >= 5) {
			this.unlock_nexttype = 2;
		}
		this.update_ui_player_parameters ();

	}
	void change_unlonextmode_no () {
		this.unlock_nexttype = 0;
		this.update_ui_player_parameters ();
	}

	void change_unlocknextmap_yes() {
		// From 0 the value goes to 1, then 2 and 3, and from 3 it wraps to 2.
		this.unlock_nextmap ++;
		if (this.unlock_nextmap >= 4) {
			this.unlock_nextmap = 2;
		}
		this.update_ui_player_parameters ();

	}
	void change_unlocknextmap_no () {
		this.unlock_nextmap = 0;
		this.update_ui_player_parameters ();
	}

	/// <summary>
	/// Cycles sunny, night, rain and back to sunny, turning any other value into sunny.
	/// LoadMission.weather is written before change_lightmap is called.
	/// </summary>
	void change_weather () {
		if (weather == "sunny") {
			weather = "night";
		} else if (weather == "night") {
			weather = "rain";
		} else if (weather == "rain") {
			weather = "sunny";
		} else {
			weather = "sunny";
		}
		LoadMission.weather = weather;
		this.mycreatemutantes.change_lightmap ();
		this.update_ui_player_parameters ();
	}

	void change_zombiesobjetive_up () {
		// Steps of one are re-clamped with false, so the objective is kept in range without being
		// reset to the zombie total.
		this.zombies_objetive++;
		this.update_zombies_objetive_and_humans (false);
	}
	void change_zombiesobjetive_down () {
		this.zombies_objetive--;
		this.update_zombies_objetive_and_humans (false);
	}
	void change_human_permitted_up () {
		this.humans_permitted ++;
		this.update_zombies_objetive_and_humans (false);
	}
	void change_human_permitted_down () {
		this.humans_permitted--;
		this.update_zombies_objetive_and_humans (false);
	}
		
	void create_secretbox() {
	}

	void delete_secretbox () {
	}

	/// <summary>
	/// Filled by create_zombies_times with one entry per non-human of the loaded file, in file
	/// order.
	/// </summary>
	public List<float> zombies_distances_objetivo;
	public List<float> zombies_tiempo_objetivo;


}
