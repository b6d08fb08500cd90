/*
 * Keeps the game's locally saved custom missions. Each is a text file under a platform-dependent
 * folder with a semicolon-separated header line, a camera/helicopter line and one line per person.
 * getFilesfromLocalFolder seeds example files once and then builds a summary per file with
 * get_local_mission_info. carga_local_mision_inLoadMission or create_empty_local_mision fills the
 * static LoadMission fields for play or editing. Saving is staged: reset_local_lines, then the
 * local_add_line_* builders, then save_local_mission writes what was staged. Readers pick values
 * by position only, so the label text between values is never checked, and each file method calls
 * checkLocalPath itself before building a path.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class ServerMaps : MonoBehaviour
{
	
	/// <summary>
	/// Base folder ending in "/", set by checkLocalPath; every mission path appends myLocalScenes/
	/// to it.
	/// </summary>
	public static string filepath ;
	
	public static List<mapainfo> server_maps;
	/// <summary>
	/// Parallel lists rebuilt by getFilesfromLocalFolder: entry k of filesFromPath is a file name
	/// without .txt and entry k of local_maps is its summary, which is null when that file failed
	/// to parse.
	/// </summary>
	public static List<string> filesFromPath;
	public static List<mapainfo> local_maps;
	public static mapainfo local_map_selected;
	
	/// <summary>
	/// Summary of one mission file as filled by get_local_mission_info; fields the parser does not
	/// set keep 0, false or null.
	/// </summary>
	public class mapainfo {
		public string id ;
		public string id_user ;
		public string id_fb ;
		public string fb_friendname ;
		/// <summary>
		/// True when the name stored inside the file (header index 1) differs from the name the
		/// file is saved under.
		/// </summary>
		public bool isdownloaded ;
		public bool iscreatedbyuser;
		public string description ;
		public string path ;
		public int region ;
		public int difficult ;
		public int zombies ;
		public int humans ;
		public int helicopter ;
		public int superzombies; // numero de rutas de zombies mayores de 20
		public List<int> superzombies_included = new List<int>();
		public bool hasZombiesBlocked; // si en el mapa aparece algun zombie bloqueado
		public bool istestedOK ; // indica si el archivo se ha probado
		/// <summary>
		/// Set only by get_local_mission_info; a file that is neither the player's own nor
		/// downloaded keeps 0.
		/// </summary>
		public int tagtype; // 0 - own created; 1 - wow, my friend created this; 2 - someone created this //// 3 - defecto
	}
	
	// FICHEROS EN ESTE SERVIDOR
	public static string local_line1;
	/// <summary>
	/// Together with local_lines_zombies these hold exactly what save_local_mission writes, in that
	/// order: header, second line, then person lines.
	/// </summary>
	public static string local_line2;
	/// <summary>
	/// Null until reset_local_lines runs, so that call must come before local_add_line_zombie.
	/// </summary>
	public static List<string> local_lines_zombies;
	/// <summary>
	/// Set, always to true, only by create_empty_local_mision in this class.
	/// </summary>
	public static bool newemptymission;
	
	/// <summary>
	/// Refreshed on every get_local_mission_info call and checked against each superzombie body id
	/// to set hasZombiesBlocked.
	/// </summary>
	public static List<int> superzombies_permitted;
	/// <summary>
	/// Parallel lists from Load_ZombiesFile: entry k of list_zombies_names belongs to the id at
	/// entry k of list_zombies_id.
	/// </summary>
	public static List<int> list_zombies_id;
	public static List<string> list_zombies_names;
	
	/// <summary>
	/// iOS and Android use persistentDataPath, the Windows player its data folder, and every other
	/// platform, the editor included, the Resources folder under dataPath.
	/// </summary>
	public static void checkLocalPath() {
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			filepath = Application.persistentDataPath + "/"; // los archivos extra se guardan aqui
		} 
		else if (Application.platform == RuntimePlatform.WindowsPlayer) 
		{
			filepath = Application.dataPath + "/";
		}
		else {
			filepath = Application.dataPath + "/Resources/";
		}
		
	}
	
	/// <summary>
	/// Rebuilds both lists from scratch on each call. A file that fails to parse still adds its
	/// name and a null summary, so callers must skip null entries.
	/// </summary>
	public static void getFilesfromLocalFolder() {
		checkLocalPath();
		filesFromPath = new List<string>();
		filesFromPath.Clear();
		local_maps = new List<mapainfo>();
		
		string myfilepath = filepath;
		myfilepath = myfilepath + "myLocalScenes/";
		DirectoryInfo dir = new DirectoryInfo(myfilepath);
		if (!Directory.Exists(myfilepath))
		{
			Debug.Log("creado directorio:"+myfilepath);
			Directory.CreateDirectory(myfilepath);
		}
		
		// Runs only after the folder exists because save_local_mission writes into it without
		// creating it; once the PlayerPrefs flag is set it does nothing.
		addtemplateLocalMissions();
		
		if (!Directory.Exists(myfilepath))
		{
			Debug.Log("no hay directorio!!");
			return;
		}
		
		// Get a list of all the .txt files in the directory
		FileInfo[] fileInfo = dir.GetFiles("*.txt");
		if (fileInfo.Length == 0) {
			Debug.Log("no hay ficheros!!");
			return;
		}
		foreach (FileInfo file in fileInfo) 
		{
			string name = Path.GetFileNameWithoutExtension(file.Name);
			filesFromPath.Add(name);
			local_maps.Add(get_local_mission_info(name));
		}
		
		// la vuelta se la damos para que se muestren al reves (empezando por arriba)
		filesFromPath.Reverse();
		local_maps.Reverse();
	}
	
	/// <summary>
	/// Reads only three things: header fields by index, the helicopter value from the second line
	/// and the body id from each later line. Any exception, such as a missing file, a short line or
	/// a non-numeric field, is caught and the result is null.
	/// </summary>
	public static mapainfo get_local_mission_info(string manualfilename) {
		
		try {
			
			checkLocalPath();
			mapainfo new_entrymap = new mapainfo();
			superzombies_permitted = new List<int>();
			superzombies_permitted = list_zombies_permitted();
			
			// id_user is compared with the first five characters of the device id; an id of five
			// characters or fewer is used whole.
			string my_user_id = SystemInfo.deviceUniqueIdentifier;
			if (my_user_id.Length>5) {
				my_user_id = my_user_id.Substring(0,5);
			}
			
			// A mission counts as tested when a PlayerPrefs key made of the file name plus
			// "_tested" exists; the stored value is never read.
			new_entrymap.istestedOK = PlayerPrefs.HasKey (manualfilename+"_tested");
			
			// cargamos el fichero de texto
			string myfilepath = filepath ;
			myfilepath = myfilepath + "myLocalScenes/"+manualfilename+".txt";
			
			StreamReader reader = new StreamReader (myfilepath);
			
			using (StreamReader sr = reader) 
			{
				int i = 0;
				string line;
				while ((line = sr.ReadLine()) != null)  
				{
					
					string[] tempstr1;
					// Values sit at odd indices with labels between them. In ztemplate3's header,
					// index 1 is "ztemplate3", 3 is "example", 9 is "50" and 17 is "0". A ';'
					// inside the description would shift every later index.
					tempstr1 = line.Split( ";"[0] ); // caracter por el que se separa
					
					switch (i) 
					{
					case 0:
						new_entrymap.id = string.Empty;
						new_entrymap.id_user =  tempstr1[3];
						// A header whose user is "example" counts as the player's own; the
						// template files depend on this to reach tagtype 3.
						if (new_entrymap.id_user == my_user_id || new_entrymap.id_user == "example") {
							new_entrymap.iscreatedbyuser = true;
						}
						else {
							new_entrymap.iscreatedbyuser = false;
						}
						new_entrymap.description = tempstr1[5];
						new_entrymap.path = manualfilename;
						string isdownloaded = tempstr1[1];
						
						// Matching inner and saved names mean a local file; any mismatch marks it
						// downloaded.
						if (isdownloaded == manualfilename) {
							new_entrymap.isdownloaded = false;
						}
						else {
							new_entrymap.isdownloaded = true;
						}
						
						// A non-numeric value in any of these four fields throws, so the whole
						// summary becomes null.
						new_entrymap.region = int.Parse (tempstr1 [7]);
						new_entrymap.difficult = int.Parse (tempstr1 [9]);
						new_entrymap.zombies = int.Parse (tempstr1 [11]);
						new_entrymap.humans = int.Parse (tempstr1 [13]);
						
						
						if (tempstr1.Length>16) {
							new_entrymap.id_fb = tempstr1[17];
						}
						else {
							new_entrymap.id_fb = "0";
						}
						
						
						// FILE TAGS
						// 0 - own created; 1 - wow, my friend created this; 2 - someone created this
						if (new_entrymap.iscreatedbyuser) {
							new_entrymap.tagtype = 0; // myfile
							if (new_entrymap.id_user == "example") {
								new_entrymap.tagtype = 3; // examples
							}
						}
						if (new_entrymap.isdownloaded) { // solo descargadas
							new_entrymap.tagtype = 2;
							new_entrymap.fb_friendname = string.Empty;
							// A friend tag needs a facebook id other than "0" and a loaded friend
							// list; the name comes from userListNames at the same index the id has
							// in userListIDs.
							if ((new_entrymap.id_fb!="0") && (FBParameters.userListIDs!=null) && (FBParameters.userListIDs.Contains (new_entrymap.id_fb))) {
								new_entrymap.tagtype = 1;
								int pos = FBParameters.userListIDs.IndexOf (new_entrymap.id_fb);
								if (pos<=FBParameters.userListNames.Count) {
									new_entrymap.fb_friendname = FBParameters.userListNames [pos];
								}
							}
						}
						
						break;
					case 1:
						// Index 9 of the second line is the value after the "helicopter" label,
						// for example 3 in ztemplate2.
						new_entrymap.helicopter = int.Parse (tempstr1 [9]);
						break;
					default:
						// Index 17 of a person line is the body id. Bodies above 20 are
						// superzombies: ztemplate1's second person has body 21, so the map is
						// flagged blocked unless 21 is in superzombies_permitted.
						int iz = int.Parse (tempstr1 [17]);
						if (iz>20) {
							new_entrymap.superzombies ++;
							new_entrymap.superzombies_included.Add (iz);
							if (!superzombies_permitted.Contains(iz)) {
								new_entrymap.hasZombiesBlocked = true;
							}
						}
						break;
					}
					i++;
				}
			}
			reader.Close();
			
			return new_entrymap;
		}
		catch (System.Exception) {
			Debug.Log("error al cargar la mission");
			return null; 
		}
	}
	
	/// <summary>
	/// Loads a saved file into LoadMission for play by first resetting every field and list and
	/// then overwriting them from the file. Nothing is caught, so a missing file or a bad field
	/// throws to the caller after LoadMission has already been partly reset.
	/// </summary>
	public static void carga_local_mision_inLoadMission (string manualfilename, int numregion) {
		checkLocalPath();
		
		string myfilepath = filepath ;
		myfilepath = myfilepath + "myLocalScenes/"+manualfilename+".txt";
		Debug.Log("carga local:"+myfilepath);
		StreamReader reader = new StreamReader (myfilepath);
		
		
		// The reset comes before reading so that values from an earlier mission never survive in
		// fields this file leaves unset.
		LoadMission.number_mission = 1;
		LoadMission.localuserid = string.Empty;
		LoadMission.localfilename = string.Empty;
		
		LoadMission.mission_map = 0;
		LoadMission.mission_id = 0;
		LoadMission.mission_type = 0;
		LoadMission.mission_daytext = string.Empty;
		LoadMission.mission_description = string.Empty;
		LoadMission.mission_reward = 0;
		LoadMission.mission_recomended_power = 0;
		LoadMission.mission_recomended_stability = 0;
		LoadMission.mission_recomended_zoom = 0;
		LoadMission.mission_recomended_capacity = 0;
		LoadMission.mission_zombies_objetive = 0;
		LoadMission.mission_recomended_infrared = 0;
		LoadMission.human_died_permitted = 0;
		LoadMission.unblock_next_type = 0;
		LoadMission.unblock_next_map = 0;
		
		LoadMission.initialposXoffset = 0;
		LoadMission.initialrotation = Vector3.zero;
		LoadMission.aumento_rank = 0;
		LoadMission.mission_recomended_obligatorio = 0;
		LoadMission.helicopter = 0;
		LoadMission.helicopterTime = 0;
		LoadMission.CarPathId = 0;
		
		LoadMission.person_initial_position = new List<int>();
		LoadMission.person_objetive_position = new List<int>();
		LoadMission.waypoint_intermedio_1 = new List<int>();
		LoadMission.waypoint_intermedio_2 = new List<int>();
		LoadMission.waypoint_intermedio_3 = new List<int>();
		LoadMission.person_initial_rotation = new List<float>();
		LoadMission.person_type_human = new List<int>();
		LoadMission.person_initial_animation_id = new List<int>();
		LoadMission.person_cuerpo = new List<int>();
		LoadMission.is_objetive = new List<int>();
		LoadMission.initial_speed = new List<float>();
		LoadMission.start_to_up = new List<float>();
		LoadMission.start_to_walk = new List<float>();
		LoadMission.waittimes0 = new List<float>();
		LoadMission.waittimes1 = new List<float>();
		LoadMission.waittimes2 = new List<float>();
		
		LoadMission.armamento_especifico = false;
		LoadMission.SpawnPlayerID = 0;
		LoadMission.temporal_arma_cedida_id = 0;
		LoadMission.temporal_level_power_arma_cedida = 0;
		LoadMission.temporal_level_capacity_arma_cedida = 0;
		LoadMission.temporal_level_stability_arma_cedida = 0;
		LoadMission.temporal_level_zoom_arma_cedida = 0;
		
		
		using (StreamReader sr = reader) 
		{
			int i = 0;
			string line;
			while ((line = sr.ReadLine()) != null)  
			{
				
				string[] tempstr = line.Split( ";"[0] ); // caracter por el que se separa
				
				switch (i) 
				{
				case 0:
					// internalfilename keeps the name stored inside the file and localfilename the
					// name it was opened under; for downloaded files the two differ.
					LoadMission.internalfilename = tempstr[1];
					LoadMission.localfilename = manualfilename;
					LoadMission.localuserid = tempstr[3];
					// The header's difficulty at index 9 becomes the recommended power, the value
					// modefrommission turns into a label.
					LoadMission.mission_map = int.Parse (tempstr [7]);
					// Id 1, type 5 and day text "1" are fixed for every local mission and are not
					// read from the file.
					LoadMission.mission_id = 1;
					LoadMission.mission_type = 5;
					LoadMission.mission_daytext = "1";
					LoadMission.mission_description = tempstr [5];
					LoadMission.mission_reward = 0;
					LoadMission.mission_recomended_power = float.Parse (tempstr [9]);
					LoadMission.mission_recomended_stability = 0;
					LoadMission.mission_recomended_zoom = 0;
					LoadMission.mission_recomended_capacity = 0;
					LoadMission.mission_recomended_infrared = 0;
					LoadMission.aumento_rank = 0;
					LoadMission.mission_recomended_obligatorio = 0;
					LoadMission.mission_zombies_objetive = int.Parse (tempstr [11]);
					LoadMission.human_died_permitted = int.Parse (tempstr [13]);
					LoadMission.unblock_next_type = 0;
					LoadMission.unblock_next_map = 0;
					
					// Regions 1 to 5 choose a scene. Any other value leaves scenename as it was,
					// because the reset above does not touch it.
					switch (LoadMission.mission_map) {
					case 1:
						LoadMission.scenename = "room";
						break;
					case 2:
						LoadMission.scenename = "room2";
						break;
					case 3:
						LoadMission.scenename = "room3";
						break;
					case 4:
						LoadMission.scenename = "room4";
						break;
					case 5:
						LoadMission.scenename = "room5";
						break;
					}
					
					LoadMission.weather = tempstr[15];
					
					break;
				case 1:
					// Reads the camera X offset, a rotation built from indices 3 to 5, the spawn
					// id, the helicopter and its time. For ztemplate1 this gives offset 4.4,
					// rotation (0, 115.1, 0) and spawn 4.
					LoadMission.initialposXoffset = float.Parse(tempstr[1]);
					LoadMission.initialrotation = new Vector3(float.Parse (tempstr[3]), float.Parse (tempstr[4]), float.Parse (tempstr[5]));
					LoadMission.SpawnPlayerID = int.Parse(tempstr[7]);
					LoadMission.helicopter = int.Parse(tempstr[9]);
					LoadMission.helicopterTime = int.Parse(tempstr[11]);
					break;
				default:
					
					// Each person line appends one entry to every list, so index k across all of
					// them describes the k-th person. The three waypoints sit at indices 5 to 7
					// and the three waits at 25 to 27, with no labels between them.
					LoadMission.person_initial_position.Add(int.Parse (tempstr [1]));
					LoadMission.person_objetive_position.Add(int.Parse (tempstr [3]));
					LoadMission.waypoint_intermedio_1.Add(int.Parse (tempstr [5])); // puntero intermedio 1
					LoadMission.waypoint_intermedio_2.Add(int.Parse (tempstr [6])); // puntero intermedio 2
					LoadMission.waypoint_intermedio_3.Add(int.Parse (tempstr [7])); // puntero intermedio 3
					LoadMission.person_initial_rotation.Add(float.Parse (tempstr [9]));
					LoadMission.person_type_human.Add(int.Parse (tempstr [11]));
					LoadMission.is_objetive.Add(int.Parse (tempstr [13]));
					LoadMission.person_initial_animation_id.Add(int.Parse (tempstr [15]));
					LoadMission.person_cuerpo.Add(int.Parse (tempstr [17]));
					LoadMission.initial_speed.Add(float.Parse (tempstr [19]));
					LoadMission.start_to_up.Add(float.Parse (tempstr [21]));
					LoadMission.start_to_walk.Add(float.Parse (tempstr [23]));
					LoadMission.waittimes0.Add(float.Parse (tempstr [25]));
					LoadMission.waittimes1.Add(float.Parse (tempstr [26]));
					LoadMission.waittimes2.Add(float.Parse (tempstr [27]));
					
					
					break;
				}
				
				i++;
			}
		}
		reader.Close();
	}
	
	/// <summary>
	/// Prepares LoadMission for a new mission in the editor without touching any file: it applies
	/// the same reset as loading, then the given name, user, region, difficulty and helicopter
	/// flag, with rotation (25, 0, 0) and sunny weather. The person lists stay empty.
	/// helicopterTime, CarPathId and internalfilename are not reset here, so they keep whatever an
	/// earlier load left.
	/// </summary>
	public static void create_empty_local_mision (string filename, string userID, string missiondescription, int numregion, int difficultad, int boolhelicoptero) {
		
		newemptymission = true;
		
		// defaults
		LoadMission.number_mission = 1;
		LoadMission.mission_map = 0;
		LoadMission.mission_id = 0;
		LoadMission.mission_type = 0;
		LoadMission.mission_daytext = string.Empty;
		LoadMission.mission_description = string.Empty;
		LoadMission.mission_reward = 0;
		LoadMission.mission_recomended_power = 0;
		LoadMission.mission_recomended_stability = 0;
		LoadMission.mission_recomended_zoom = 0;
		LoadMission.mission_recomended_capacity = 0;
		LoadMission.mission_zombies_objetive = 0;
		LoadMission.mission_recomended_infrared = 0;
		LoadMission.human_died_permitted = 0;
		LoadMission.unblock_next_type = 0;
		LoadMission.unblock_next_map = 0;
		
		LoadMission.initialposXoffset = 0;
		LoadMission.initialrotation = new Vector3(25f, 0f, 0f);
		LoadMission.aumento_rank = 0;
		LoadMission.mission_recomended_obligatorio = 0;
		LoadMission.helicopter = boolhelicoptero;
		
		LoadMission.person_initial_position = new List<int>();
		LoadMission.person_objetive_position = new List<int>();
		LoadMission.waypoint_intermedio_1 = new List<int>();
		LoadMission.waypoint_intermedio_2 = new List<int>();
		LoadMission.waypoint_intermedio_3 = new List<int>();
		LoadMission.person_initial_rotation = new List<float>();
		LoadMission.person_type_human = new List<int>();
		LoadMission.person_initial_animation_id = new List<int>();
		LoadMission.person_cuerpo = new List<int>();
		LoadMission.is_objetive = new List<int>();
		LoadMission.initial_speed = new List<float>();
		LoadMission.start_to_up = new List<float>();
		LoadMission.start_to_walk = new List<float>();
		LoadMission.waittimes0 = new List<float>();
		LoadMission.waittimes1 = new List<float>();
		LoadMission.waittimes2 = new List<float>();
		
		// no se usa en local, pero por no dejarlo a null;
		LoadMission.armamento_especifico = false;
		LoadMission.SpawnPlayerID = 0;
		LoadMission.temporal_arma_cedida_id = 0;
		LoadMission.temporal_level_power_arma_cedida = 0;
		LoadMission.temporal_level_capacity_arma_cedida = 0;
		LoadMission.temporal_level_stability_arma_cedida = 0;
		LoadMission.temporal_level_zoom_arma_cedida = 0;
		
		
		LoadMission.localfilename = filename;
		LoadMission.localuserid = userID;
		
		LoadMission.mission_map = numregion;
		LoadMission.mission_type = 5;
		LoadMission.mission_daytext = "1";
		LoadMission.mission_description = missiondescription;
		LoadMission.mission_reward = 0;
		// Difficulty lands in the same field the loader fills from header index 9.
		LoadMission.mission_recomended_power = difficultad;
		LoadMission.mission_recomended_stability = 0;
		LoadMission.mission_recomended_zoom = 0;
		LoadMission.mission_recomended_capacity = 0;
		LoadMission.mission_recomended_infrared = 0;
		LoadMission.aumento_rank = 0;
		LoadMission.mission_recomended_obligatorio = 0;
		LoadMission.unblock_next_type = 0;
		LoadMission.unblock_next_map = 0;
		
		switch (LoadMission.mission_map) {
		case 1:
			LoadMission.scenename = "room";
			break;
		case 2:
			LoadMission.scenename = "room2";
			break;
		case 3:
			LoadMission.scenename = "room3";
			break;
		case 4:
			LoadMission.scenename = "room4";
			break;
		case 5:
			LoadMission.scenename = "room5";
			break;
		}
		
		LoadMission.weather = "sunny";
	}
	
	/// <summary>
	/// Empties the staging area; call it before building each new file.
	/// </summary>
	public static void reset_local_lines() {
		local_lines_zombies = new List<string>();
		local_lines_zombies.Clear();
		local_line1 = string.Empty;
		local_line2 = string.Empty;
	}
	
	/// <summary>
	/// Writes three example missions only while the PlayerPrefs flag set at the end is absent. If a
	/// save throws first, the flag stays unset and the next call writes them all again. Their
	/// id_user "example" and inner names equal to their file names make them tagtype 3 and not
	/// downloaded.
	/// </summary>
	public static void addtemplateLocalMissions() {
		
		if (!PlayerPrefs.HasKey("addedLocalTemplates")) {
			string my_user_id = SystemInfo.deviceUniqueIdentifier;
			if (my_user_id.Length>5) {
				my_user_id = my_user_id.Substring(0,5);
			}
			reset_local_lines();
			// Labels here differ from those produced by local_add_line_*, which does not matter
			// because the readers only use positions.
			local_line1 = "filename;ztemplate3;id_user;example;description;"+LoadLanguage.gettext("Example 1")+";region;1;difficult;50;zombies;3;humans_permitted;1;weather;rain;fbid;0;controlversion;1";
			local_line2 = "posOffset;6;rotation;20;15;0;posplayerid;0;helicopter;0;helicoptime;0";
			local_lines_zombies.Add("initialpositionid;178;objetiveposition;95;intermedio_points;186;0;0;initial_rotation;194;typehuman;2;isobjetive;1;initial_animation;0;body;8;initial_speed;0.6;startUp;0;starttowalk;0.1;waittimes;0;0;0");
			local_lines_zombies.Add("initialpositionid;95;objetiveposition;0;intermedio_points;0;0;0;initial_rotation;135;typehuman;0;isobjetive;0;initial_animation;0;body;3;initial_speed;0;startUp;0;starttowalk;0;waittimes;0;0;0");
			local_lines_zombies.Add("initialpositionid;25;objetiveposition;95;intermedio_points;40;96;0;initial_rotation;173;typehuman;3;isobjetive;1;initial_animation;0;body;4;initial_speed;0.7;startUp;3;starttowalk;0.6;waittimes;0;0;0");
			local_lines_zombies.Add("initialpositionid;41;objetiveposition;95;intermedio_points;42;0;0;initial_rotation;265;typehuman;4;isobjetive;1;initial_animation;0;body;5;initial_speed;0.5;startUp;3.5;starttowalk;3.6;waittimes;0;0;0");
			// Each save writes whatever is staged, so reset_local_lines must run before building
			// the next template.
			save_local_mission ("ztemplate3");
			
			reset_local_lines();
			local_line1 = "filename;ztemplate2;id_user;example;description;"+LoadLanguage.gettext("Example 2")+";region;1;difficult;50;zombies;5;humans_permitted;1;weather;rain;fbid;0;controlversion;1";
			local_line2 = "posOffset;0;rotation;30;0;0;posplayerid;0;helicopter;3;helicoptime;30";
			local_lines_zombies.Add("initialpositionid;84;objetiveposition;85;intermedio_points;245;83;246;initial_rotation;103;typehuman;3;isobjetive;1;initial_animation;0;body;5;initial_speed;0.5;startUp;5.5;starttowalk;4.1;waittimes;0;0;0");
			local_lines_zombies.Add("initialpositionid;85;objetiveposition;0;intermedio_points;0;0;0;initial_rotation;180;typehuman;0;isobjetive;0;initial_animation;0;body;6;initial_speed;0;startUp;0;starttowalk;0;waittimes;0;0;0");
			local_lines_zombies.Add("initialpositionid;193;objetiveposition;240;intermedio_points;19;40;261;initial_rotation;151;typehuman;2;isobjetive;1;initial_animation;0;body;7;initial_speed;0.9;startUp;0;starttowalk;0.1;waittimes;0;0;0");
			local_lines_zombies.Add("initialpositionid;228;objetiveposition;240;intermedio_points;140;40;261;initial_rotation;101;typehuman;0;isobjetive;0;initial_animation;0;body;6;initial_speed;2;startUp;0;starttowalk;4.1;waittimes;0;0;0");
			local_lines_zombies.Add("initialpositionid;68;objetiveposition;0;intermedio_points;0;0;0;initial_rotation;180;typehuman;2;isobjetive;1;initial_animation;0;body;3;initial_speed;0;startUp;0;starttowalk;0;waittimes;0;0;0");
			local_lines_zombies.Add("initialpositionid;237;objetiveposition;29;intermedio_points;30;238;0;initial_rotation;126;typehuman;2;isobjetive;1;initial_animation;0;body;4;initial_speed;0.5;startUp;0;starttowalk;0.1;waittimes;0;0;0");
			local_lines_zombies.Add("initialpositionid;225;objetiveposition;240;intermedio_points;26;40;261;initial_rotation;96;typehuman;4;isobjetive;1;initial_animation;0;body;8;initial_speed;1;startUp;20;starttowalk;3.6;waittimes;0;0;0");
			save_local_mission ("ztemplate2");
			
			reset_local_lines();
			local_line1 = "filename;ztemplate1;id_user;example;description;"+LoadLanguage.gettext("Example 3")+";region;1;difficult;50;zombies;1;humans_permitted;4;weather;rain;fbid;0;controlversion;1";
			local_line2 = "posOffset;4.4;rotation;0;115.1;0;posplayerid;4;helicopter;0;helicoptime;0";
			local_lines_zombies.Add("initialpositionid;40;objetiveposition;111;intermedio_points;0;0;0;initial_rotation;343;typehuman;0;isobjetive;0;initial_animation;0;body;4;initial_speed;1.2;startUp;0;starttowalk;18.1;waittimes;0;0;0");
			local_lines_zombies.Add("initialpositionid;21;objetiveposition;25;intermedio_points;40;108;111;initial_rotation;270;typehuman;2;isobjetive;1;initial_animation;0;body;21;initial_speed;2.0;startUp;0;starttowalk;0.1;waittimes;0;0;0");
			local_lines_zombies.Add("initialpositionid;260;objetiveposition;108;intermedio_points;109;0;0;initial_rotation;257;typehuman;0;isobjetive;0;initial_animation;0;body;7;initial_speed;2;startUp;0;starttowalk;0.1;waittimes;0;0;0");
			local_lines_zombies.Add("initialpositionid;25;objetiveposition;0;intermedio_points;0;0;0;initial_rotation;0;typehuman;0;isobjetive;0;initial_animation;0;body;2;initial_speed;0;startUp;0;starttowalk;0;waittimes;0;0;0");
			local_lines_zombies.Add("initialpositionid;111;objetiveposition;25;intermedio_points;0;0;0;initial_rotation;359;typehuman;0;isobjetive;0;initial_animation;0;body;3;initial_speed;0.5;startUp;0;starttowalk;31.1;waittimes;0;0;0");
			save_local_mission ("ztemplate1");
			
			PlayerPrefs.SetInt("addedLocalTemplates",1);
		}
	}
	
	/// <summary>
	/// Puts values at indices 1, 3, 5 … 19, the positions both readers use; the shortened labels
	/// are never checked.
	/// </summary>
	public static void local_add_line_1(string filename, string id_user, string description, int region, int difficult, int zombies, int humans_permitted, string weather, string fbid, int controlversion)
	{
		local_line1 = "file;"+filename+";id_user;"+id_user+";desc;"+description+";region;"+region+";diff;"+difficult+";zomb;"+zombies+";hum;"+humans_permitted+";wea;"+weather+";fbid;"+fbid+";cv;"+controlversion;
	}
	
	/// <summary>
	/// Rotation components land at indices 3 to 5 and the helicopter at 9, as the readers expect.
	/// </summary>
	public static void local_add_line_2(float posOffset, Vector3 rotation, int posplayerid, int helicopter, int helicoptertime)
	{
		local_line2 = "Offset;"+posOffset+";rot;"+rotation.x+";"+rotation.y+";"+rotation.z+";pid;"+posplayerid+";hel;"+helicopter+";heltime;"+helicoptertime;
	}
	
	/// <summary>
	/// Appends one person line with waypoints at indices 5 to 7, body at 17 and waits at 25 to 27.
	/// The list must first be created by reset_local_lines.
	/// </summary>
	public static void local_add_line_zombie(int initialpositionid, int objetive, int i1, int i2, int i3, float irotation, int typehuman, int isobj, int ianimation, int body, float initial_speed, float startup, float starttowalk, float wait1, float wait2, float wait3)
	{
		string localadd = "from;"+initialpositionid+";to;"+objetive+";ips;"+i1+";"+i2+";"+i3+";rot;"+irotation+";type;"+typehuman+";isobj;"+isobj+";ani;"+ianimation+";body;"+body+";speed;"+initial_speed+";Up;"+startup+";walk;"+starttowalk+";wait;"+wait1+";"+wait2+";"+wait3;
		
		local_lines_zombies.Add (localadd);
	}
	
	/// <summary>
	/// Writes the header, the second line, then the person lines, replacing any file of that name.
	/// The last person line gets no line terminator; with no person lines the file ends after the
	/// second line. The myLocalScenes folder is not created here, so it must already exist.
	/// </summary>
	public static void save_local_mission(string filename)
	{
		checkLocalPath();
		string myfilepath = filepath +"myLocalScenes/" + filename + ".txt";
		Debug.Log ("GUARDANDO ARCHIVO LOCAL:"+myfilepath);
		if (File.Exists (myfilepath)) {
			Debug.Log ("el archivo ya existe!, se sobreescribirá");
		}
		StreamWriter writer = new StreamWriter (myfilepath);
		writer.WriteLine (local_line1);
		writer.WriteLine (local_line2);
		for (int i = 0; i < local_lines_zombies.Count; i++)
		{
			if (i<local_lines_zombies.Count-1) {
				writer.WriteLine (local_lines_zombies [i]);
			}
			else {
				writer.Write (local_lines_zombies [i]);
			}
		}
		writer.Close();
	}
	
	/// <summary>
	/// Only the difficulties 50, 100, 150 and 200 have labels; any other value returns an empty
	/// string.
	/// </summary>
	public static string modefrommission(int power) {
		string mode = string.Empty;
		switch (power) {
		case 50:
			mode = LoadLanguage.gettext("EASY");
			break;
		case 100:
			mode = LoadLanguage.gettext("MEDIUM");
			break;
		case 150:
			mode = LoadLanguage.gettext("HARD");
			break;
		case 200:
			mode = LoadLanguage.gettext("EXTREME");
			break;
		}
		return mode;
	}
	
	/// <summary>
	/// A missing file is simply left alone.
	/// </summary>
	public static void delete_local_mission (string filename)
	{
		checkLocalPath();
		string myfilepath = filepath +"myLocalScenes/" + filename + ".txt";
		if (File.Exists(myfilepath)) {
			File.Delete(myfilepath);
		}
	}
	
	/// <summary>
	/// Returns the superzombie body ids the player may use. An editorplus preference of "Z" unlocks
	/// all 18; otherwise each of five groups adds ids according to its saved unlock level.
	/// </summary>
	public static List<int> list_zombies_permitted () {
		
		//combinacion que quiero //21 //25 //22 //24 //26 //29 //28 //30 //23 //32 //33 //36 //35 //31 //37 //38 //27 //34
		string editorplus = PlayerPrefs.GetString("editorplus","A");
		if (editorplus == "Z") { // player Z en todos los dias
			List <int> combinacionZombie = new List<int>();combinacionZombie.Add(21);combinacionZombie.Add(25);combinacionZombie.Add(22);combinacionZombie.Add(24);combinacionZombie.Add(26);combinacionZombie.Add(29);combinacionZombie.Add(28);combinacionZombie.Add(30);combinacionZombie.Add(23);combinacionZombie.Add(32);combinacionZombie.Add(33);combinacionZombie.Add(36);combinacionZombie.Add(35);combinacionZombie.Add(31);combinacionZombie.Add(37);combinacionZombie.Add(38);combinacionZombie.Add(27);combinacionZombie.Add(34);//18
			return combinacionZombie;
		}
		else {
			int[] options1 = new int[4]{21,25,22,24}; // de 1 a 4
			int[] options2 = new int[4]{26,29,28,30}; // de 5 a 8
			int[] options3 = new int[4]{23,32,33,36}; // de 9 a 12
			int[] options4 = new int[4]{35,31,37,38}; // de 13 a 16
			// Group 5 repeats 34, so level 99 adds it three times; get_local_mission_info only
			// calls Contains, so the repeats change nothing there.
			int[] options5 = new int[4]{27,34,34,34}; // 16 y superiores, el 34 aparecera lo que de de si
			
			// ahora debemos comprobar hasta qué nivel ha alcanzado cada uno, para saber que combination permitimos y la variable es "last_zombie_day_unblocked_"+LoadMission.mission_map permite desde el 1 hasta el 4, y si es mayor que 4 es porque alcanzó el 99
			List<int> combinacion = new List<int>();
			// Group i reads last_zombie_day_unblocked_i: level 2 adds the first id, 3 the first
			// two, 4 the first three and 99 all four, while any other level adds none. For
			// example, group 2 at level 3 adds 26 and 29.
			for (int i = 1; i<6;i++) {
				
				int value = SaveLoadData.loadInt("last_zombie_day_unblocked_"+i, 0); // day 0 values
				int[] varargs = new int[4];
				switch (i) {
				case 1: varargs = options1; break;
				case 2: varargs = options2; break;
				case 3: varargs = options3; break;
				case 4: varargs = options4; break;
				case 5: varargs = options5; break;
				}
				switch (value) {
				case 2: combinacion.Add(varargs[0]);break;
				case 3: combinacion.Add(varargs[0]); combinacion.Add(varargs[1]); break;
				case 4: combinacion.Add(varargs[0]); combinacion.Add(varargs[1]); combinacion.Add(varargs[2]); break;
				default: 
					if (value == 99) {
						combinacion.Add(varargs[0]); combinacion.Add(varargs[1]); combinacion.Add(varargs[2]); combinacion.Add(varargs[3]);
					}
					break;
				}
			}
			Debug.Log("superzombies permitted:"+combinacion);
			string mozs = string.Empty;
			foreach (int o in combinacion) {
				mozs = mozs + o + " // ";
			}
			
			Debug.Log("superzombies permitted:"+mozs);
			return combinacion;
		}
	}
	
	/// <summary>
	/// Reads the bundled zombiesroom text asset, one "id;name" pair per line, into two lists that
	/// are recreated on each call. If the asset is absent, Resources.Load returns null and reading
	/// its bytes throws; a line without a numeric first field or without a second field also
	/// throws.
	/// </summary>
	public static void Load_ZombiesFile()
	{
		string externalfilezombies = "zombiesroom";
		Debug.Log("LOAD zombies ");
		
		TextAsset asset = (TextAsset)Resources.Load(externalfilezombies, typeof(TextAsset));
		System.IO.Stream s = new System.IO.MemoryStream (asset.bytes); // el uint8array esta en bytes
		System.IO.StreamReader reader = new StreamReader (s);
		
		list_zombies_id = new List<int>();
		list_zombies_names = new List<string>();
		
		using (StreamReader sr = new StreamReader(s)) 
		{
			string line;
			while ((line = sr.ReadLine()) != null)  
			{
				
				string[] tempstr = line.Split( ";"[0] ); // caracter por el que se separa
				
				list_zombies_id.Add( int.Parse (tempstr[0]));
				list_zombies_names.Add( tempstr[1] );
			}
		}
		
		reader.Close();
		Debug.Log("zombies listado total:"+list_zombies_id.Count);
		
	}
}
