/*
 * Drives the level-editor form that creates a new local mission. Choosing a map, changing the mode
 * or typing a name updates map_ID_selected, mode_ID_selected, dificultadfinal or levelname.
 * create_level turns those fields and a device-based code into a call to
 * ServerMaps.create_empty_local_mision, then asks the ServerMapsRequest, if one was found, to
 * refresh. The tutorial and helicopter toggles keep their GameObject pairs in step with their
 * flags, and the tutorial choice persists in PlayerPrefs.
 */
using UnityEngine;

public class ui_create_level : MonoBehaviour {

	public ServerMapsRequest servermapsrequest;
	
	public string levelname;
	
	public int helicopter;
	
	public GameObject btn_helicopter_si;
	public GameObject btn_helicopter_no;
	
	
	public tk2dUITextInput textinput;
	
	public tk2dUIToggleButtonGroup map_toggle;
	
	public tk2dTextMesh mode_text;
	
	public int mode_ID_selected = 1;
	
	public int dificultadfinal = 50;
	
	public int map_ID_selected = - 1;
	
	
	public Collider[] colliders_button_maps;
	
	
	public GameObject[] candados;
	
	public tk2dSlicedSprite bnt_create_sprite;
	
	private bool hidetutorial;
	
	public GameObject showtut_on;
	public GameObject showtut_off;
	
	
	// Use this for initialization
	void Start () {
	
	
		textinput.emptyDisplayLabel.text = LoadLanguage.gettext("Type Here") + "...";
		
		textinput.emptyDisplayText = LoadLanguage.gettext("Type Here") + "...";
		textinput.emptyDisplayLabel.Commit();
	
		check_maps_candados();
	
		DeadHunter.is_ui_window_opened = true;
	
		servermapsrequest = FindObjectOfType<ServerMapsRequest>();
		
		check_can_create();
		
		
		update_mode();
		
		// The stored choice is read before check_show_tutorial so the on/off buttons match it from
		// the first frame.
		hidetutorial  = PlayerPrefs.GetInt("hidetutEditor",0) == 1;
	
		check_show_tutorial();
	}
	
	// Update is called once per frame
	void Update () {

		
	}
	
	
	void update_show_tutorial(){
	
		if(hidetutorial){
			hidetutorial = false;
			PlayerPrefs.SetInt("hidetutEditor",0);
		}else{
			hidetutorial = true;
			PlayerPrefs.SetInt("hidetutEditor",1);
		}
		
		
		check_show_tutorial();
	}
	
	
	void check_show_tutorial(){
	
		if(hidetutorial){
		
			showtut_on.SetActive(false);
			showtut_off.SetActive(true);
		}else{
		
			showtut_on.SetActive(true);
			showtut_off.SetActive(false);
		}
	
	
	}
	
	
	/// <summary>
	/// helicopter stays 0 or 1 because it is passed as an int to create_empty_local_mision and to
	/// the metrics call.
	/// </summary>
	void change_helicopter(){
	
	if(helicopter == 0){
	
		helicopter = 1;
		
		btn_helicopter_si.SetActive(true);
			btn_helicopter_no.SetActive(false);
	
	}else{
	
		helicopter = 0;
		
		btn_helicopter_si.SetActive(false);
			btn_helicopter_no.SetActive(true);
	
	}
	
	}
	
	
	void mode_up(){
		mode_ID_selected = Mathf.Min(4, mode_ID_selected + 1);
		
		
		update_mode();
	}
	
	void mode_down(){
		mode_ID_selected = Mathf.Max(1, mode_ID_selected - 1);
		
		update_mode();
	}
	
	void update_mode(){
	
		// Difficulty rises by 50 per mode step: EASY gives 50, MEDIUM 100, HARD 150 and EXTREME
		// 200.
		dificultadfinal = mode_ID_selected*50;
	
		switch(mode_ID_selected)
		{
			case 1:
				mode_text.text =  LoadLanguage.gettext("EASY");
			break;
			
			case 2:
				mode_text.text = LoadLanguage.gettext("MEDIUM");
			break;
			
			case 3:
				mode_text.text = LoadLanguage.gettext("HARD");
			break;
			
			
			case 4:
				mode_text.text =  LoadLanguage.gettext("EXTREME");
			break;
			
		}
		
		mode_text.Commit();
		
		
		Debug.Log("DIFICULTAD (POWER): " + dificultadfinal);
		check_can_create();
	}
	
	
	void update_map(){
		
		map_ID_selected = map_toggle.SelectedIndex;
		
		check_can_create();
		
		
		// The map choice also sets the default difficulty: map index 0 gives mode 1 (EASY) and
		// index 2 gives mode 3. Any index of 3 or more, and -1 when nothing is selected, is
		// clamped into 1..4.
		mode_ID_selected = Mathf.Max(1, Mathf.Min(4, map_ID_selected + 1));
		update_mode();
		
	}
	
	
	void update_levelname(){
	
		Debug.Log("textinput:" + textinput.inputLabel.text);
		levelname = textinput.inputLabel.text;
		
		check_can_create();
	}
	
	
	void check_can_create(){
	
		
		if(mode_ID_selected > -1 && map_ID_selected > -1 && levelname != string.Empty){
		
			
			bnt_create_sprite.color = new Color(1f, 1f, 1f, 1f); // normal
			bnt_create_sprite.gameObject.GetComponent<Collider>().enabled = true;
		
		}else{
		
		
			bnt_create_sprite.color = new Color(1f, 1f, 1f, 1f); 
			bnt_create_sprite.gameObject.GetComponent<Collider>().enabled = true;
		
		}
	
	
	}
	
	
	
	void check_maps_candados(){
	
	
		
		// An editorplus value of "Z" makes every region count as unlocked.
		string editorplus = PlayerPrefs.GetString("editorplus","A");
		
		for(int i = 0; i<DeadHunter.numero_regiones; i++){
		
		
			int unlocked = SaveLoadData.loadInt("region_unlocked_" + (i+1),0);
			
			
			if(unlocked == 1 || editorplus == "Z"){
			
				
					// Regions beyond the button array are skipped. candados uses the same index,
					// so it must be at least as long as colliders_button_maps.
					if(i < colliders_button_maps.Length ){
					
						colliders_button_maps[i].enabled = true;
							
							
						candados[i].SetActive(false);
					}
			
			
			}else{
			
			
					if(i < colliders_button_maps.Length ){
					
						colliders_button_maps[i].enabled = false;
							
						candados[i].SetActive(true);
					}
			
			
			}
		
		}
	
	// deixem sempre el primer mapa!:
	
	colliders_button_maps[0].enabled = true;
	candados[0].SetActive(false);
	
	
	
	}
	
	
	void create_level(){
	
		levelname = textinput.inputLabel.text;
	
		if(levelname == string.Empty){
		
			levelname = LoadLanguage.gettext("MY MISSION");
		}
		// Map buttons are zero-based and the mission stores a one-based map id, so the first map
		// becomes 1.
		int mapID = map_ID_selected + 1;
	
		var deviceID = SystemInfo.deviceUniqueIdentifier;
	
		if(deviceID.Length > 5){
		
			deviceID = deviceID.Substring(0,5);
		}
			
		var localcounter = PlayerPrefs.GetInt("localcountermap",0);
		// The counter is increased and saved before use, so each mission created on this device
		// gets a new number.
		localcounter++;
		
		PlayerPrefs.SetInt("localcountermap",localcounter);
		
		var localcounterstring = "" + localcounter;
		
		// Pads to three digits: 7 becomes "007", 42 becomes "042", and 1234 stays "1234".
		if(localcounter < 10){
			localcounterstring = "00" + localcounter;
		}else if(localcounter < 100){
		
			localcounterstring = "0" + localcounter;
		}
		
	
		// The padded counter is followed by up to five characters of the device id; for example,
		// counter 7 with a device id starting "A1B2C" gives "007A1B2C".
		string code = localcounterstring + "" + deviceID;
			
			
			
		Debug.Log("create local mission. name:" + levelname + "    map:" + mapID + "   difficult:" + dificultadfinal);
		
		ServerMaps.create_empty_local_mision(code, deviceID, levelname, mapID, dificultadfinal, helicopter);
		
		
		// send counter maps
		var mapscreated = PlayerPrefs.GetInt ("mapcreados", 0);
		
		PlayerPrefs.SetInt ("mapcreados", mapscreated + 1);
		
		// flurry
		Metricas.flurry_logCreateLevelEditor (mapID, helicopter);
		
		if(DeadHunter.sendGA){
			string v_id = "" + mapID;
		}
		
		if(servermapsrequest){
		
			servermapsrequest.create_new_local_mission();
		}
		
		
	}
	
	void share_level(){
	
	
	}
	
	
	void close_ui(){
	
		DeadHunter.is_ui_window_opened = false;
		Destroy(gameObject);
	}
}
