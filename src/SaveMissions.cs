/*
 * Builds mission files from semicolon-separated key;value rows and writes statistics rows under a
 * platform-dependent root folder. Callers run checkpath to set filepath, reset_Values to start an
 * empty mission, the add_line methods to fill line1, line2, line3 and lines_zombies, and then
 * save_mission. All of this state is static, so every instance shares it. The statistics exports
 * read mission values that LoadMission.carga_mision left in LoadMission's statics, and each
 * appends one row by reading the whole target file and rewriting it with the new line added.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class SaveMissions : MonoBehaviour {

	public string myfilename;
	public static string filepath;
	public static string line1;
	public static string line2;
	public static string line3;
	/// <summary>
	/// One row per enemy, filled by add_line_zombie. It must be created by reset_Values before the
	/// first add.
	/// </summary>
	public static List<string> lines_zombies;
	/// <summary>
	/// Names (not full paths) of the .txt files found by the last getFilesfromFolder call.
	/// </summary>
	public static List<string> filesFromPath;

	
	void Start () {
	}
	
	void Update () {
	}

	/// <summary>
	/// Must run before add_line_zombie, since that method adds to lines_zombies without creating
	/// it.
	/// </summary>
	public static void reset_Values() {
		SaveMissions.lines_zombies = new List<string>();
		SaveMissions.lines_zombies.Clear();
		SaveMissions.line1 = String.Empty;
		SaveMissions.line2 = String.Empty;
		SaveMissions.line3 = String.Empty;
		}

	/// <summary>
	/// Every branch ends with a slash, so file names are appended directly. Mobile players use
	/// persistent storage, Windows players the data folder, and everything else the Resources
	/// folder under it.
	/// </summary>
	public static void checkpath() {
		
		if (Application.platform == RuntimePlatform.IPhonePlayer ||Application.platform == RuntimePlatform.Android) {
			
			filepath = Application.persistentDataPath + "/";
		} else if (Application.platform== RuntimePlatform.WindowsPlayer) {
		
			filepath=Application.dataPath + "/";
		} else {
		
			filepath=Application.dataPath + "/Resources/";
		}

	}

/// <summary>
/// Sets filepath itself, then replaces filesFromPath. For example, map 2 and tipo 3 list filepath +
/// "scenes/2/3". With onlyread false a missing folder is created. With onlyread true it returns and
/// leaves the list empty.
/// </summary>
public static void getFilesfromFolder(int map, int tipo, bool onlyread){
		
		
		checkpath();
		 		SaveMissions.filesFromPath = new List<string>();
				SaveMissions.filesFromPath.Clear();
		
												string path =SaveMissions.filepath;
		if(map!=0){
			path+= "scenes/" + map;
		}
		if(tipo!=0){
				path += "/" + tipo;
			}

				DirectoryInfo di = new DirectoryInfo(path);
			if(!Directory.Exists(path) && !onlyread){
				Debug.Log("creado directorio:" + path);
				Directory.CreateDirectory(path);
			}
							//if folder exist,take file
			if(!Directory.Exists(path)){
				Debug.Log("no hay directorio!!");
				return;
			}
			    FileInfo[] TXTFiles = di.GetFiles("*.txt"); 
		
			if(TXTFiles.Length==0){
				Debug.Log ("no hay ficheros!!");
				return;
			}
		 foreach (FileInfo file in TXTFiles) { //iterate all files

			Debug.Log("file " + file.Name);
		    SaveMissions.filesFromPath.Add(file.Name);
		 }
	}

	/// <summary>
	/// Reads the whole file, then rewrites it with the old text plus the new line. If reading
	/// throws, existingStrings stays null, nothing is written before the line, and the file is
	/// created.
	/// </summary>
	public static void add_line_to_file(string filename, string stringdata) {
		
		string existingStrings = null;
		try{
			using (StreamReader streamReader = new StreamReader(filepath + filename)){
				existingStrings = streamReader.ReadToEnd();
					streamReader.Close();
			}
		}catch(Exception){
			Debug.Log("Archivo inicial no existe");
		}
		using(StreamWriter writer = new StreamWriter(filepath + filename)){
			writer.Write(existingStrings);
			writer.WriteLine(stringdata);
			writer.Close();
		}
		Debug.Log("linea añadida a " + filename);	
	}

	/// <summary>
	/// Builds the header row. For region 1, type 2 and mission 5 it begins
	/// "id;1;type;2;5;mission_1_2_5_description;reward;…", and the numbers are formatted by
	/// ordinary string concatenation.
	/// </summary>
	public static void add_line_1(int region, int type, int mission_number,int reward,float rec_power, float rec_stability, float rec_zoom, float rec_capacity, float rec_infrared, float rank, int rec_obligatorio) {
		line1 = "id;" + 
			region+ 
				";type;" + type + 
				";" + mission_number + 
				";mission_"+region+"_"+type+"_"+mission_number+"_description" + 
				";reward;" + reward +
				";rec_power;" + rec_power +
				";rec_stability;" + rec_stability +
				";rec_zoom;" + rec_zoom +
				";rec_capacity;" + rec_capacity +
				";rec_infrared;" + rec_infrared +
				";rank;" + rank +
				";rec_obligatorio;" + rec_obligatorio
					;

	}

	/// <summary>
	/// The three overloads share the same leading fields. Each longer form appends the helicopter
	/// pair and then the car id.
	/// </summary>
	public static void add_line_2(int zombies_objective, int humans_permitted, int unlock_nexttype, int unlock_nextmap, string scenename, string weather) {
		line2 = "zombies_objetive;" + zombies_objective +
				";humans_permitted;" + humans_permitted +
				";unlock_nexttype;" + unlock_nexttype +
				";unlocknxtmap;" + unlock_nextmap +
				";scenename;" + scenename +
				";weather;" + weather;
	}

	public static void add_line_2(int zombies_objective, int humans_permitted, int unlock_nexttype, int unlock_nextmap, string scenename, string weather, int helicopter, int helicopterTime) {
		line2 = "zombies_objetive;" + zombies_objective +
				";humans_permitted;" + humans_permitted +
				";unlock_nexttype;" + unlock_nexttype +
				";unlocknxtmap;" + unlock_nextmap +
				";scenename;" + scenename +
				";weather;" + weather+
				";helicopter;"+helicopter+
				";helicopterTime;"+helicopterTime;
	}

	public static void add_line_2(int zombies_objective, int humans_permitted, int unlock_nexttype, int unlock_nextmap, string scenename, string weather, int helicopter, int helicopterTime, int carPathid) {
		line2 = "zombies_objetive;" + zombies_objective +
			";humans_permitted;" + humans_permitted +
			";unlock_nexttype;" + unlock_nexttype +
			";unlocknxtmap;" + unlock_nextmap +
			";scenename;" + scenename +
			";weather;" + weather+
				";helicopter;"+helicopter+
				";helicopterTime;"+helicopterTime+
				";car;"+carPathid;
	}

	/// <summary>
	/// The rotation is stored as three separate fields after its key.
	/// </summary>
	public static void add_line_3(float posOffset, Vector3 rotation, int posplayerid) {
		line3 = "posOffset;" + posOffset +
				";rotation;" + rotation.x + ";" + rotation.y + ";" + rotation.z +
				";posplayerid;" + posplayerid;
	}

	public static void add_line_3_arma(float posOffset, Vector3 rotation, int posplayerid, int idarma, int powerstatus, int capacitystatus, int stabilitystatus, int zoomstatus) {
		line3 = "posOffset;" + posOffset +
				";rotation;" + rotation.x + ";" + rotation.y + ";" + rotation.z +
				";posplayerid;" + posplayerid +
				";armacedida;" + idarma +
				";powerstatus;" + powerstatus +
				";capacitystatus;" + capacitystatus +
				";stabilistatus;" + stabilitystatus +
				";zoomstatus;" + zoomstatus;
	}
	
	/// <summary>
	/// Requires lines_zombies to exist, so reset_Values must have run.
	/// </summary>
	public static void add_line_zombie(int initialpositionid, int objetive, int i1, int i2, int i3, float irotation, int typehuman, int isobj, int ianimation, int body, float initial_speed, float startup, float starttowalk, float wait1, float wait2, float wait3) {
		string line = "initialpositionid;" + initialpositionid +
					";objetiveposition;" + objetive +
					";intermedio_points;" + i1 + ";" + i2 + ";" + i3 +
					";initial_rotation;" + irotation +
					";typehuman;" + typehuman +
					";isobjetive;" + isobj+
					";initial_animation;"+ianimation+
					";body;"+body+
					";initial_speed;"+initial_speed+
					";startUp;"+startup+
					";starttowalk;"+starttowalk+
					";waittimes;"+wait1+";"+wait2+";"+wait3;
		lines_zombies.Add(line);
	}

	/// <summary>
	/// Overwrites any existing file. line1 to line3 each end with a newline, zombie rows are
	/// separated by newlines, and the last row has no trailing newline.
	/// </summary>
	public static void save_mission(string filename) {

		if(existfile(filename)){
			Debug.Log("el archivo ya existe, se sobreescribirá");
		}

		StreamWriter writer = new StreamWriter(filepath + filename);

		writer.WriteLine(line1);
		writer.WriteLine(line2);
		writer.WriteLine(line3);
		//lineas zombies
		for(int i=0;i<lines_zombies.Count;i++){
			if(i<(lines_zombies.Count-1)){
				writer.WriteLine(lines_zombies[i]);
			}else{
				writer.Write(lines_zombies[i]);
			}
		}
		writer.Close();
	}

	public static void export_estadisticas(){

		// Walks maps 1 to 4 and types 1 to 4, creating any missing folder, because onlyread is
		// false.
		for(int m=1;m<5;m++){
			for (int t=1;t<5;t++){
				getFilesfromFolder(m,t,false);

				if(SaveMissions.filesFromPath.Count>0){
					Debug.Log("EXISTEN " + SaveMissions.filesFromPath.Count + " FICHEROS");
				for(int i=0;i<SaveMissions.filesFromPath.Count;i++){
				
						// Loading comes first because the export reads the mission values this
						// call leaves in LoadMission.
						LoadMission.carga_mision(filesFromPath[i],m, t, 0);
						export_missions_estadisticas_weapons(SaveMissions.filesFromPath[i]);
					}
				}
			}
		}

	}

	public static void export_missions_estadisticas(string manualfilename) {
		string cabecera = "region;type;mission;reward;rewardZombie;headshots;acumulado;humans;zombies;power;stability;zoom;capacity";
		// Ten per objective zombie, so an objective of 8 gives 80.
		int rewardZombie = 10 * LoadMission.mission_zombies_objetive;
		int headshotsmoney = DeadHunter.money_for_headshot * LoadMission.mission_zombies_objetive;
		int timeday=1;
		// If the day text does not parse, TryParse sets timeday to 0, not 1.
		int.TryParse(LoadMission.mission_daytext,out timeday);
		string namefile = "stadisticas_"+LoadMission.mission_map+"_"+LoadMission.mission_type+".txt";
		// The empty field after headshots lines up with the "acumulado" header column.
		string line1 = LoadMission.mission_map + ";" + LoadMission.mission_type + ";" + timeday + ";" + LoadMission.mission_reward +";"+ rewardZombie+ ";" + 
			headshotsmoney+ ";" +";" +
			LoadMission.human_died_permitted+";"+LoadMission.mission_zombies_objetive+";"+LoadMission.mission_recomended_power+";"+
			LoadMission.mission_recomended_stability+";"+LoadMission.mission_recomended_zoom+";"+LoadMission.mission_recomended_capacity;
		
		bool creacabecera = false;
		// The header is written only when the file did not exist before this row.
		if (!existfile(namefile)){
			creacabecera =true;
		}
		
		string existingStrings = null;
		try{
			using (StreamReader streamReader = new StreamReader(filepath + namefile)){
				existingStrings = streamReader.ReadToEnd();
				streamReader.Close();
			}
		}catch(Exception){
			Debug.Log("Archivo inicial no existe");
		}
		using(StreamWriter writer = new StreamWriter(filepath + namefile)){
			writer.Write(existingStrings);
			if(creacabecera)writer.WriteLine(cabecera);
			writer.WriteLine(line1);
			writer.Close();
		}
		
	}

	public static void export_missions_estadisticas(string manualfilename, List<float>distances, List<float>times) {
		// Sorts the caller's list in place. Times are then written ascending, each followed by a
		// semicolon, so the row ends with one.
		times.Sort();
		string cabecera = "region;type;mission;reward;rewardZombie;rank;headshots;acumulado;humans;zombies;times;times;times;times;times;times;times;times;times;times;times;times;times;times;times;times;times;times;times;times";
		int rewardZombie = 10 * LoadMission.mission_zombies_objetive;
		int headshotsmoney = DeadHunter.money_for_headshot * LoadMission.mission_zombies_objetive;
		int timeday=1;
		int.TryParse(LoadMission.mission_daytext,out timeday);
		string namefile = "stadisticas_"+LoadMission.mission_map+"_"+LoadMission.mission_type+".txt";
		string line1 = LoadMission.mission_map + ";" + 
			LoadMission.mission_type + ";" + 
			timeday + ";" + 
			LoadMission.mission_reward +";"+ 
			rewardZombie+ ";" + 
			LoadMission.aumento_rank+";" +
			headshotsmoney+ ";" +
			";"+
			LoadMission.human_died_permitted+";"+LoadMission.mission_zombies_objetive+";";

		foreach (float dist in times) {
			float d = dist ;
			line1+= d +";";
		}
		
		
		bool creacabecera = false;
		if (!existfile(namefile)){
			creacabecera =true;
		}
		
		string existingStrings = null;
		try{
			using (StreamReader streamReader = new StreamReader(filepath + namefile)){
				existingStrings = streamReader.ReadToEnd();
				streamReader.Close();
			}
		}catch(Exception){
			Debug.Log("Archivo inicial no existe");
		}
		using(StreamWriter writer = new StreamWriter(filepath + namefile)){
			writer.Write(existingStrings);
			if(creacabecera)writer.WriteLine(cabecera);
			writer.WriteLine(line1);
			writer.Close();
		}
		
	}

	/// <summary>
	/// Writes one weapon-requirement row per mission into the same stadisticas_map_type file the
	/// other exports use.
	/// </summary>
	public static void export_missions_estadisticas_weapons(string manualfilename) {
		string cabecera = "region;type;mission;reward;rewardZombie;headshots;humans;zombies;potencia;estabilidad;zoom;capacidad;ARMA;PotMin;StabMin;ZoomMin;CapMin";
		int rewardZombie = 10 * LoadMission.mission_zombies_objetive;
		int headshotsmoney = DeadHunter.money_for_headshot * LoadMission.mission_zombies_objetive;
		int timeday=1;
		int.TryParse(LoadMission.mission_daytext,out timeday);
		string namefile = "stadisticas_"+LoadMission.mission_map+"_"+LoadMission.mission_type+".txt";
		string line1 = LoadMission.mission_map + ";" + LoadMission.mission_type + ";" + timeday + ";" + LoadMission.mission_reward +";"+ rewardZombie+ ";" + 
			headshotsmoney+ ";" +
			LoadMission.human_died_permitted+";"+LoadMission.mission_zombies_objetive+";";
		line1 += LoadMission.mission_recomended_power + ";";
		if(LoadMission.mission_recomended_stability!=0f)
			line1 += LoadMission.mission_recomended_stability + ";"; 
		else line1 += "0;";

		// The zoom column is transformed rather than copied. With a maximum of 10 and a
		// recommended 4 it writes (10-4)*0.5 = 3. Zero recommendations are written as "0".
		if(LoadMission.mission_recomended_zoom!=0f) 
			line1 += (DeadHunter.zoom_max_value - LoadMission.mission_recomended_zoom) * (0.5f) + ";"; 
		else line1 += "0;";
		
		if(LoadMission.mission_recomended_capacity!=0)
			line1 += LoadMission.mission_recomended_capacity + ";"; 
		else line1 += "0;";

		int armasugerida = WeaponsManager.idweapon_minimum_requeriments( LoadMission.mission_recomended_power,
						LoadMission.mission_recomended_stability,
					LoadMission.mission_recomended_capacity,
					LoadMission.mission_recomended_zoom);
		// The suggested weapon's name is found by the index of its id in id_arma, which is then
		// used to index arma_name.
		line1 +=WeaponsManager.arma_name[WeaponsManager.id_arma.IndexOf(armasugerida)]+";";
		// Sets the selected and primary weapon globally, so the status_*_needed calls below
		// measure against the suggested weapon, and the selection stays changed afterward.
		WeaponsManager.id_arma_selected = armasugerida;
		WeaponsManager.id_arma_primaria = armasugerida;
		line1 +=WeaponsManager.status_power_needed()+";";
		line1 +=WeaponsManager.status_stability_needed()+";";
		line1 +=WeaponsManager.status_zoom_needed()+";";
		line1 +=WeaponsManager.status_capacidad_needed()+";";
		bool creacabecera = false;
		if (!existfile(namefile)){
			creacabecera =true;
		}
		
		string existingStrings = null;
		try{
			using (StreamReader streamReader = new StreamReader(filepath + namefile)){
				existingStrings = streamReader.ReadToEnd();
				streamReader.Close();
			}
		}catch(Exception){
			Debug.Log("Archivo inicial no existe");
		}
		using(StreamWriter writer = new StreamWriter(filepath + namefile)){
			writer.Write(existingStrings);
			if(creacabecera)writer.WriteLine(cabecera);
			writer.WriteLine(line1);
			writer.Close();
		}
		
	}

	public static bool existfile_inResources(string filename) {
		//comprobar si existe el fichero,
		TextAsset datafile= (TextAsset)Resources.Load("modules/" +  filename, typeof(TextAsset));
		return (datafile!=null);
	}

	/// <summary>
	/// Relative to filepath, so checkpath must have set it.
	/// </summary>
	public static bool existfile(string filename) {
		return (File.Exists(filepath + filename));
	}

		/// <summary>
		/// Takes a full path, not one relative to filepath, and counts lines by reading to the end.
		/// </summary>
		static int  CountLinesInFile(string f)
		{
			int count = 0;
			using (StreamReader r = new StreamReader(f))
			{
				while (r.ReadLine() != null) { count++; }
			}
			return count;
		}

	/// <summary>
	/// Copies each bundled mission asset for every region, types 1 to 4 and missions 1 to 80 into
	/// filepath under the same scenes/m/t path, adding ".txt".
	/// </summary>
	public static void copyResourcesToDocuments(){
		Debug.Log("copiando ficheros de REsources a Documents!");
		for(int m=1;m <= DeadHunter.numero_regiones;m++){
			for(int t=1;t<5;t++){
				for(int n =1;n<81;n++){
					
					string levelname = "scenes/"+m+"/"+t+"/mission_"+m+"_"+t+"_"+n;
					TextAsset datafile= (TextAsset)Resources.Load(levelname, typeof(TextAsset));
					
					if(datafile!=null){
						string pathfin = SaveMissions.filepath + levelname + ".txt"; 
						
						// Files already present are never overwritten, so edits made on the device
						// survive repeated calls.
						if(!File.Exists(pathfin)){
							// Each level of scenes/m/t is created in turn before writing.
							string pathscene = SaveMissions.filepath+"scenes";
							if(!Directory.Exists(pathscene)){
								Directory.CreateDirectory(pathscene);
								
							}
							string pathscenereg = SaveMissions.filepath+"scenes/"+m;
							if(!Directory.Exists(pathscenereg)){
								Directory.CreateDirectory(pathscenereg);
								
							}
							
							string pathsceneregtype = SaveMissions.filepath+"scenes/"+m+"/"+t;
							if(!Directory.Exists(pathsceneregtype)){
								Directory.CreateDirectory(pathsceneregtype);
								
							}
							Debug.Log("Escribe en?:"+pathfin);
							System.IO.File.WriteAllText(pathfin, datafile.text);
						}
					}
				}
			}
				
		}
								
	}
	
	
}
