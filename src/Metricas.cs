/*
 * Records the metrics of a single mission in shared static fields and keeps a small key-value
 * statistics store on disk. Gameplay code clears the fields with resetall and then fills them, and
 * the send and add methods read them back. The send methods turn the mission fields into a mission
 * identifier and a dictionary of attributes, and the other log methods build similar dictionaries
 * from saved game state. The add_* methods append lines to a local semicolon-separated text file
 * by rewriting it in full. The statistics store Datos is filled by estadisticas_load_from_file,
 * changed in memory by the saveInt methods, and written back only by estadisticas_save_to_file.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class Metricas :  MonoBehaviour {
	public static bool flurry_session_initiated = false;
	
	/// <summary>
	/// Per-mission counters shared by all the static methods below; resetall zeroes them, and
	/// add_datos_to_file writes them out in its fixed column order.
	/// </summary>
	public static int played_region;
    public static int played_type_mission;
    public static int played_mission_number;
    /// <summary>
    /// Holds a result code that nivel_completado_to_string turns into text: 0 start, 1 success, 2
    /// and 3 the two human outcomes, 4 left without completing.
    /// </summary>
    public static int played_mission_completada;
	/// <summary>
	/// resetall does not clear played_tiempo_inicial or played_tiempo_final, so both keep their
	/// last values across missions.
	/// </summary>
	public static float played_tiempo_inicial;
	public static float played_tiempo_final;
	public static float played_tiempousado;
	/// <summary>
	/// These weapon ids are used directly as indexes into WeaponsManager.arma_name by the log
	/// methods, so they must be valid indexes there or those methods throw.
	/// </summary>
	public static int played_arma_primaria_usada;
	public static int played_arma_secundaria_usada;
	public static int played_balas_primarias_gastadas;
	public static int played_balas_secundarias_gastadas;
	public static int played_disparos_alcanzados_primaria;
	public static int played_disparos_alcanzados_secundaria;
	public static int played_zombies_matados_primaria;
	public static int played_zombies_matados_secundaria;
	public static int played_monedas_ganadas;
	public static int played_headshots_primaria;
	public static int played_headshots_secundaria;
	public static float played_potencia_arma_primaria;
	public static float played_potencia_recomendada;
	public static float played_estabilidad_arma_primaria;
	public static float played_estabilidad_recomendada;
	public static float played_zoom_arma_primaria;
	public static float played_zoom_recomendada;
	public static float played_capacidad_arma_primaria;
	public static float played_capacidad_recomendada;
    public static int played_spankys_consumidos;
    public static int played_bulletshollows_consumidos;
    public static int played_dogs_consumidos;
    public static int played_radar_consumidos;

    public static int played_secretbox_encontrados;
    public static int played_secretbox_abierto;
    public static int played_secretbox_contenido;
    public static int played_secretbox_tipo;


    /// <summary>
    /// Statistics store: every value is kept as the decimal text of an int, because
    /// estadisticas_loadInt and estadisticas_saveIntIncremental read values back with int.Parse.
    /// </summary>
    public static Dictionary<string, string> Datos = new Dictionary<string, string>();
    public static bool estadisticas_fileloaded = false;

    /// <summary>
    /// Stays empty until checkpath runs. The add_* methods do not call checkpath, so until it runs
    /// their paths are plain file names resolved against the process working directory.
    /// </summary>
    public static string filepath="";
	public static string myfilename = "metricas.txt";
    public static string estadisticas_filename = "estadisticas.txt";


    /// <summary>
    /// Builds the folder prefix, with a trailing slash, for both metric files. Mobile players use
    /// the writable persistent data path. Every other platform uses a DataPlayer folder next to the
    /// data folder. Nothing here creates that folder.
    /// </summary>
    public static void checkpath() {
        if (Application.platform == RuntimePlatform.IPhonePlayer
                       || Application.platform == RuntimePlatform.Android) {
            filepath = Application.persistentDataPath + "/";
        } else if (Application.platform == RuntimePlatform.WindowsPlayer) {
            filepath = Application.dataPath + "/../DataPlayer/";
        } else {
            filepath = Application.dataPath + "/../DataPlayer/";
        }
    }
	
	/// <summary>
	/// Zeroes the mission counters before a new mission so that values from the last mission do not
	/// leak into the next row or log.
	/// </summary>
	public static void resetall() {
		played_region = 0;
		played_type_mission=0;
		played_mission_number=0;
		played_mission_completada=0;
	
		played_tiempousado=0;
		played_arma_primaria_usada=0;
		played_arma_secundaria_usada=0;
		played_balas_primarias_gastadas=0;
		played_balas_secundarias_gastadas=0;
		played_zombies_matados_primaria=0;
		played_zombies_matados_secundaria=0;
		played_disparos_alcanzados_primaria=0;
		played_disparos_alcanzados_secundaria=0;
		played_monedas_ganadas=0;
		played_headshots_primaria=0;
		played_headshots_secundaria=0;
		played_potencia_arma_primaria=0;
		played_potencia_recomendada=0;
		played_estabilidad_arma_primaria=0;
		played_estabilidad_recomendada=0;
		played_zoom_arma_primaria=0;
		played_zoom_recomendada=0;
		played_capacidad_arma_primaria=0;
		played_capacidad_recomendada=0;
        played_spankys_consumidos = 0;
        played_bulletshollows_consumidos = 0;
        played_secretbox_encontrados = 0;
        played_secretbox_abierto = 0;
        played_secretbox_contenido = 0;
        played_secretbox_tipo = 0;

        played_dogs_consumidos = 0;
        played_radar_consumidos = 0;
    }

	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Counts the lines of the given text, not of a file. StringReader.ReadLine returns null only
	/// at the end, so "a\nb" gives 2, "a\n" gives 1 and "" gives 0.
	/// </summary>
	private static int CountLinesInFile(string f)
	{
		int count = 0;
		using (StringReader r = new StringReader(f))
		{
			while (r.ReadLine() != null) { count++; }
		}
		return count;
	}
	/// <summary>
	/// Call this after the mission ends, once played_mission_completada and the usage counters are
	/// final, because it reads them all at that point.
	/// </summary>
	public static void sendMissionToFlurry() {
		string mission_id = formatMission(played_region,played_type_mission,played_mission_number);
		
		flurry_logJugada(mission_id, played_mission_completada,played_tiempousado,played_arma_primaria_usada,played_arma_secundaria_usada,played_potencia_arma_primaria,played_potencia_recomendada,played_dogs_consumidos, played_radar_consumidos);
		
	}
    /// <summary>
    /// Sends the state at mission start. It passes only the mission id and the weapon data, and
    /// flurry_logInicioJugada reads the starting consumable counts from saved data itself.
    /// </summary>
    public static void sendInitialMissionToFlurry()
    {
        string mission_id = formatMission(played_region, played_type_mission, played_mission_number);

        flurry_logInicioJugada(mission_id, played_arma_primaria_usada, played_arma_secundaria_usada, played_potencia_arma_primaria, played_potencia_recomendada);

    }

    /// <summary>
    /// Builds an id of the form mission.region.type.number. The number is padded to two digits when
    /// below 10, and the internal type code is remapped to a reporting code. For example, region 2,
    /// type 1, mission 7 gives "mission.2.1.07". Region 2, type 4, mission 12 gives
    /// "mission.2.2.12". Type 5 gives "mission.2.5.local" whatever the number. A type outside 1 to
    /// 5 leaves the middle part empty, as in "mission.2..07".
    /// </summary>
    public static string formatMission(int Nregion, int Ntype, int Nmission) {
		
		string numero_mision = Nmission + "";
		if (Nmission < 10) {
			numero_mision = "0" + Nmission;
		}
		string tipomision = "";
		switch (Ntype) {
		case 1: //campaña
			tipomision = "1";
			break;
		case 2: //misiones secundarias
			tipomision = "4";
			break;
		case 3: //armas del dia
			tipomision = "3";
			break;
		case 4: //diario
			tipomision = "2";
			break;
		case 5: //local editor
			tipomision = "5";
			numero_mision = "local";
			break;
		}
		return "mission."+Nregion+"."+tipomision+"."+ numero_mision;
	}


	/// <summary>
	/// Returns at once when local metric logging is off. Otherwise it adds one row for the current
	/// mission to metricas.txt. The file is first read whole into memory, and then rewritten as the
	/// old text plus the new row.
	/// </summary>
	public static void add_datos_to_file() {
        if (!DeadHunter.REGISTRY_METRICAS_LOCALLY) {
            return;
        }

		string jugada = "mission."+played_region+"."+played_type_mission+"."+played_mission_number;
		
		string htmlcode = null; //cargado de html

		// Existence is checked before the read, so the header decision below reflects whether the
		// file was there before this call.
		bool fileexists = File.Exists(filepath+myfilename);

		try{
			StreamReader reader = new StreamReader(filepath+myfilename);
	        htmlcode = reader.ReadToEnd();
	        reader.Close();
		}catch(System.Exception e) {
			Debug.Log ("Archivo inicial no existe");
		}
		
		
        // Opening the writer overwrites the file. Earlier rows survive only because they were read
        // into htmlcode above, so the read must stay before this line.
        StreamWriter writer = new StreamWriter(filepath+myfilename); 

        // Thirty semicolon-separated values in the same order as the header names below. A field
        // added here needs a matching header name at the same position.
        string numlinea = played_region+";"+played_type_mission+";"+played_mission_number
        +";"+played_mission_completada
        +";"+played_tiempousado
        +";"+played_arma_primaria_usada
        +";"+played_arma_secundaria_usada
        +";"+played_balas_primarias_gastadas
        +";"+played_balas_secundarias_gastadas
        +";"+played_disparos_alcanzados_primaria
        +";"+played_disparos_alcanzados_secundaria
        +";"+played_zombies_matados_primaria
        +";"+played_zombies_matados_secundaria
        +";"+played_monedas_ganadas
        +";"+played_headshots_primaria
        +";"+played_headshots_secundaria
        +";"+played_potencia_arma_primaria
        +";"+played_potencia_recomendada
        +";"+played_estabilidad_arma_primaria
        +";"+played_estabilidad_recomendada
        +";"+played_zoom_arma_primaria
        +";"+played_zoom_recomendada
        +";"+played_capacidad_arma_primaria
        +";"+played_capacidad_recomendada
        + ";" + played_spankys_consumidos
        + ";" + played_bulletshollows_consumidos
        + ";" + played_secretbox_encontrados
        + ";" + played_secretbox_abierto
        + ";" + played_secretbox_contenido
        + ";" + played_secretbox_tipo;
        
		
		writer.Write(htmlcode); 
		// The header is written only when the file did not exist before, which puts it on the
		// first line. An existing file that lacks a header never gets one.
		if (!fileexists) {
			
			string cabecera = "region;type_mission;mission_number;mission_completada;tiempousado;" +
                "arma_primaria_usada;arma_secundaria_usada;balas_primarias_gastadas;balas_secundarias_gastadas;" +
                "disparos_alcanzados_primaria;disparos_alcanzados_secundaria;zombies_matados_primaria;" +
                "zombies_matados_secundaria;monedas_ganadas;headshots_primaria;headshots_secundaria;" +
                "potencia_arma_primaria;potencia_recomendada;estabilidad_arma_primaria;estabilidad_recomendada;" +
                "zoom_arma_primaria;zoom_recomendada;capacidad_arma_primaria;capacidad_recomendada;" +
                "spankys_consumidos;bulletshollows_consumidos;" +
                "secretboxs_encontrados;secretbox_abierto;secretbox_contenido;secretbox_tipo";
            writer.WriteLine(cabecera);
		}
		
        writer.WriteLine(numlinea);
		writer.Close();
		
		Debug.Log("linea añadida a: "+myfilename);
	}


    /// <summary>
    /// Same read-then-rewrite pattern as add_datos_to_file, with no header. It adds a labelled pair
    /// line to the same file as the mission rows. For example, ("rifle","zoom",3,500) appends
    /// "arma;rifle;mejora;zoom;nivel;3;coste;500".
    /// </summary>
    public static void add_mejora_to_file(string arma_name,string arma_mejora,int mejora_level,int mejora_coste) {
        if (!DeadHunter.REGISTRY_METRICAS_LOCALLY) {
            return;
        }

        string htmlcode = null; //cargado de html
        bool fileexists = File.Exists(filepath + myfilename);

        try {
            StreamReader reader = new StreamReader(filepath + myfilename);
            htmlcode = reader.ReadToEnd();
            reader.Close();
        } catch (System.Exception e) {
            Debug.Log("Archivo inicial no existe");
        }


        StreamWriter writer = new StreamWriter(filepath + myfilename);

        string numlinea = "arma;"+ arma_name
            + ";mejora;" + arma_mejora
            + ";nivel;" + mejora_level
            + ";coste;" + mejora_coste;
 
        writer.Write(htmlcode);
        

        writer.WriteLine(numlinea);
        writer.Close();

        Debug.Log("linea mejora añadida a: " + myfilename);
    }
    /// <summary>
    /// Appends the fixed marker line "FULL REFILL ENERGY" to the metrics file, using the same
    /// read-then-rewrite steps and with no header.
    /// </summary>
    public static void add_refill_energy_to_file() {
        if (!DeadHunter.REGISTRY_METRICAS_LOCALLY) {
            return;
        }

        string htmlcode = null; //cargado de html
        bool fileexists = File.Exists(filepath + myfilename);

        try {
            StreamReader reader = new StreamReader(filepath + myfilename);
            htmlcode = reader.ReadToEnd();
            reader.Close();
        } catch (System.Exception e) {
            Debug.Log("Archivo inicial no existe");
        }


        StreamWriter writer = new StreamWriter(filepath + myfilename);

        string numlinea = "FULL REFILL ENERGY";

        writer.Write(htmlcode);


        writer.WriteLine(numlinea);
        writer.Close();

        Debug.Log("linea refill energy añadida a: " + myfilename);
    }
    /// <summary>
    /// Appends a purchase line to the metrics file with the same steps. For example, ("pistol",200)
    /// gives "arma_comprada;pistol;coste;200".
    /// </summary>
    public static void add_compra_arma_to_file(string arma_name, int arma_coste) {
        if (!DeadHunter.REGISTRY_METRICAS_LOCALLY) {
            return;
        }

        string htmlcode = null; //cargado de html
        bool fileexists = File.Exists(filepath + myfilename);

        try {
            StreamReader reader = new StreamReader(filepath + myfilename);
            htmlcode = reader.ReadToEnd();
            reader.Close();
        } catch (System.Exception e) {
            Debug.Log("Archivo inicial no existe");
        }


        StreamWriter writer = new StreamWriter(filepath + myfilename);

        string numlinea = "arma_comprada;" + arma_name
            + ";coste;" + arma_coste;

        writer.Write(htmlcode);


        writer.WriteLine(numlinea);
        writer.Close();

        Debug.Log("linea arma comprada añadida a: " + myfilename);
    }

    public static void flurry_start_session() {
	}
	
	public static void flurry_logEvent(string evento,bool isTimed) {
	}
	
    /// <summary>
    /// Builds the start-of-mission attribute set. Weapon ids become names through
    /// WeaponsManager.arma_name. The potency gap is the weapon's value minus the recommended one,
    /// so 80 against 100 gives "-20". Starting consumable counts come from saved data with a
    /// default of 0. Each key is added once, because Dictionary.Add throws on a repeated key.
    /// </summary>
    public static void flurry_logInicioJugada(string mission_id, int id_armaprimaria,int id_arma_secundaria, float potencia_arma_primaria,float potencia_recomendada) {
		Dictionary<string,string> attrib = new Dictionary<string,string>();
        attrib.Add("mision", mission_id);
        attrib.Add("arma_primaria", WeaponsManager.arma_name[id_armaprimaria]);
		attrib.Add ("diferencia_potencia_jugador", (potencia_arma_primaria-potencia_recomendada)+"");
        attrib.Add("arma_secundaria", WeaponsManager.arma_name[id_arma_secundaria]);
        attrib.Add("spankys_iniciales", SaveLoadData.loadInt("spankys",0)+"");
        attrib.Add("hollowbullets_iniciales", SaveLoadData.loadInt("bullets_hollow", 0) + "");
        attrib.Add("dogs_iniciales", SaveLoadData.loadInt("dogs_received", 0) + "");
        attrib.Add("radarcells_iniciales", SaveLoadData.loadInt("radarcells", 0) + "");
        attrib.Add("comprasIAPs", PlayerPrefs.GetInt("comprasIAP",0) + "");

        Debug.Log ("mision.start: " + mission_id);
        // When the extreme mode flag is set, the event name gets the prefix "extreme.", which
        // gives "extreme.mision.start".
        string evento = "mision.start";
        if (DeadHunter.MODE_EXTREME) {
            evento = "extreme."+evento;
        }

    }
    /// <summary>
    /// Builds the end-of-mission attribute set. The result code is turned into text, and the
    /// session count is read from PlayerPrefs. Spanky and hollow-bullet usage come straight from
    /// the static counters, while dog and radar usage come from the parameters the caller passes.
    /// </summary>
    public static void flurry_logJugada(string mission_id, int nivel_completado, float tiempo_usado, int id_armaprimaria, int id_arma_secundaria, float potencia_arma_primaria, float potencia_recomendada,int dogsusados, int radarusados) {
		Dictionary<string,string> attrib = new Dictionary<string,string>();
		attrib.Add ("mision", mission_id);
		attrib.Add("resultado", nivel_completado_to_string(nivel_completado));
        attrib.Add("sesion_de_juego", PlayerPrefs.GetInt("sesiones") + "");
        attrib.Add("arma_primaria", WeaponsManager.arma_name[id_armaprimaria]);
		attrib.Add ("diferencia_potencia_jugador", (potencia_arma_primaria-potencia_recomendada)+"");
        attrib.Add("spankys_usados", played_spankys_consumidos + "");
        attrib.Add("hollowbullets_usados", played_bulletshollows_consumidos + "");
        attrib.Add("dogs_usados", dogsusados + "");
        attrib.Add("radar_usados", radarusados + "");
        attrib.Add("comprasIAPs", PlayerPrefs.GetInt("comprasIAP",0) + "");

        string evento = "mision.start";
		if (DeadHunter.MODE_EXTREME) {
			evento = "extreme."+evento;
		}
	}
	
	/// <summary>
	/// Joins the last-played map, type and number with no separators, unlike formatMission, so 2, 1
	/// and 7 give "217". Energy comes from the encrypted prefs, and usuarioPago is "Yes" only when
	/// the saved value is exactly 1.
	/// </summary>
	public static void flurry_logScene(string scenename) {
		string mission_id = "" + LoadMission.last_map_played + LoadMission.last_type_mission_played + LoadMission.last_number_mission_played;

		Dictionary<string,string> attrib = new Dictionary<string,string>();
		attrib.Add ("mision", mission_id);
        attrib.Add("completado", nivel_completado_to_string(LoadMission.last_mission_completado_played));
        attrib.Add("arma_primaria", WeaponsManager.arma_name[WeaponsManager.id_arma_primaria]);
        attrib.Add("sesion_de_juego", PlayerPrefs.GetInt("sesiones") + "");
        attrib.Add("spankys", SaveLoadData.loadInt("spankys", 0) + "");
        attrib.Add("hollowbullets", SaveLoadData.loadInt("bullets_hollow", 0) + "");
        attrib.Add("dogs", SaveLoadData.loadInt("dogs_received",0)+"");
        attrib.Add("radar", SaveLoadData.loadInt("radarcells", 0) + "");
        attrib.Add("energia", EncryptedPlayerPrefs.GetInt("actual_hearts") + "");

        int pagoAcumulado = SaveLoadData.loadInt("usuarioPago", 0);
        if (pagoAcumulado == 1) {
            attrib.Add("usuarioPago", "Yes");
        } else {
            attrib.Add("usuarioPago", "No");
        }
    }

    /// <summary>
    /// Reads the last unlocked day of each of three mission lines, with keys suffixed by the region
    /// text and a default of 0. It packs them together with the equipped weapons, the session count
    /// and the purchase count.
    /// </summary>
    public static void flurry_logRegionCompletada(string region) {

        int day = SaveLoadData.loadInt("last_diary_day_unblocked_"+region, 0);
        int day2 = SaveLoadData.loadInt("last_special_day_unblocked_" + region, 0);
        int day3 = SaveLoadData.loadInt("last_daily_day_unblocked_" + region, 0);

        Dictionary<string, string> attrib = new Dictionary<string, string>();
        attrib.Add("mapa_completado", region);
        attrib.Add("last_campaign_mission", day.ToString());
        attrib.Add("last_secundary_mission", day2.ToString());
        attrib.Add("last_weapondaily_mission", day3.ToString());
        attrib.Add("arma_primaria", WeaponsManager.arma_name[WeaponsManager.id_arma_primaria]);
        attrib.Add("arma_secundaria", WeaponsManager.arma_name[WeaponsManager.id_arma_secundaria]);
        attrib.Add("sesion_de_juego", PlayerPrefs.GetInt("sesiones") + "");
        attrib.Add("comprasIAPs", PlayerPrefs.GetInt("comprasIAP",0) + "");
    }

    /// <summary>
    /// Attribute set for a daily reward: the reward day plus the session, equipped weapons and
    /// purchase counters.
    /// </summary>
    public static void flurry_logDailyReward(int dia) {

        Dictionary<string, string> attrib = new Dictionary<string, string>();
        attrib.Add("dia", dia.ToString());
        attrib.Add("sesion_de_juego", PlayerPrefs.GetInt("sesiones") + "");
        attrib.Add("arma_primaria", WeaponsManager.arma_name[WeaponsManager.id_arma_primaria]);
        attrib.Add("arma_secundaria", WeaponsManager.arma_name[WeaponsManager.id_arma_secundaria]);
        attrib.Add("comprasIAPs", PlayerPrefs.GetInt("comprasIAP",0) + "");
    }

    /// <summary>
    /// Attribute set for creating an editor level. region and usehelicopter are stored as their
    /// decimal text, next to the saved count of locally created maps and the last screen visited.
    /// </summary>
    public static void flurry_logCreateLevelEditor(int region, int usehelicopter) {

        Dictionary<string, string> attrib = new Dictionary<string, string>();
        attrib.Add("region", region.ToString());
        attrib.Add("usaHelicoptero", usehelicopter.ToString());
        attrib.Add("nivelescreados",PlayerPrefs.GetInt("localcountermap",0) + "");
        attrib.Add("arma_primaria", WeaponsManager.arma_name[WeaponsManager.id_arma_primaria]);
        attrib.Add("arma_secundaria", WeaponsManager.arma_name[WeaponsManager.id_arma_secundaria]);
        attrib.Add("sesion_de_juego", PlayerPrefs.GetInt("sesiones") + "");
        attrib.Add("ultima_pantalla", DeadHunter.ultima_pantalla_visitada);
        attrib.Add("comprasIAPs", PlayerPrefs.GetInt("comprasIAP",0) + "");
    }

    /// <summary>
    /// Attribute set for a downloaded editor level. It is keyed by the given code and counts
    /// downloads from the mapdescargados preference.
    /// </summary>
    public static void flurry_logDownloadLevelEditor(string filedownloaded) {

        Dictionary<string, string> attrib = new Dictionary<string, string>();
        attrib.Add("code", filedownloaded);
        attrib.Add("nivelesdescargados", PlayerPrefs.GetInt("mapdescargados", 0) + "");
        attrib.Add("arma_primaria", WeaponsManager.arma_name[WeaponsManager.id_arma_primaria]);
        attrib.Add("arma_secundaria", WeaponsManager.arma_name[WeaponsManager.id_arma_secundaria]);
        attrib.Add("sesion_de_juego", PlayerPrefs.GetInt("sesiones") + "");
        attrib.Add("ultima_pantalla", DeadHunter.ultima_pantalla_visitada);
        attrib.Add("comprasIAPs", PlayerPrefs.GetInt("comprasIAP",0) + "");
    }

    /// <summary>
    /// Attribute set for sharing an editor level. It mirrors the download set but counts locally
    /// created maps instead.
    /// </summary>
    public static void flurry_logShareLevelEditor(string filedownloaded) {

        Dictionary<string, string> attrib = new Dictionary<string, string>();
        attrib.Add("code", filedownloaded);
        attrib.Add("nivelescreados", PlayerPrefs.GetInt("localcountermap", 0) + "");
        attrib.Add("arma_primaria", WeaponsManager.arma_name[WeaponsManager.id_arma_primaria]);
        attrib.Add("arma_secundaria", WeaponsManager.arma_name[WeaponsManager.id_arma_secundaria]);
        attrib.Add("sesion_de_juego", PlayerPrefs.GetInt("sesiones") + "");
        attrib.Add("ultima_pantalla", DeadHunter.ultima_pantalla_visitada);
        attrib.Add("comprasIAPs", PlayerPrefs.GetInt("comprasIAP",0) + "");
    }
    /// <summary>
    /// Attribute set for a failed encrypted-value check. It holds the given variable, value, naming
    /// and app version, plus the same paying-user flag as flurry_logScene.
    /// </summary>
    public static void flurry_logErrorEncrypted(string variable, string valor, string nomenclatura, string versionapp) {

        Dictionary<string, string> attrib = new Dictionary<string, string>();
        attrib.Add("variable", variable);
        attrib.Add("valor", valor);
        attrib.Add("version", versionapp);
        attrib.Add("nomenclatura", nomenclatura);

        int pagoAcumulado = SaveLoadData.loadInt("usuarioPago", 0);
        if (pagoAcumulado == 1) {
            attrib.Add("usuarioPago", "Yes");
        } else {
            attrib.Add("usuarioPago", "No");
        }
    }

    /// <summary>
    /// Attribute set for a one-time offer outcome. All four offer fields are passed through as
    /// given, with context from the session and the last screen.
    /// </summary>
    public static void flurry_logOfertaOneTime(string armaofertada, string descuento, string resultadooferta, string iapcomprado) {

        Dictionary<string, string> attrib = new Dictionary<string, string>();
        attrib.Add("armaofertada", armaofertada);
        attrib.Add("resultadooferta", resultadooferta);
        attrib.Add("descuentoaplicado", descuento);
        attrib.Add("iapcomprado", iapcomprado);

        attrib.Add("sesion_de_juego", PlayerPrefs.GetInt("sesiones") + "");
        attrib.Add("ultima_pantalla", DeadHunter.ultima_pantalla_visitada);
        attrib.Add("comprasIAPs", PlayerPrefs.GetInt("comprasIAP",0) + "");

    }

    public static void flurry_logCompraOferta(string identificador) {
    }

    /// <summary>
    /// Attribute set for an in-app purchase. The mission id is rebuilt with formatMission from the
    /// last-played mission. The gold, banknote and energy balances are read at the moment of the
    /// call.
    /// </summary>
    public static void flurry_logCompraIAP(string identificador, string ultimapantalla) {
        string mission_id = formatMission(LoadMission.last_map_played, LoadMission.last_type_mission_played, LoadMission.last_number_mission_played);
        
        
        Dictionary<string, string> attrib = new Dictionary<string, string>();
        attrib.Add("identificador", identificador);
        attrib.Add("mision", mission_id);
        attrib.Add("ultima_pantalla", ultimapantalla);
        attrib.Add("sesion_de_juego", PlayerPrefs.GetInt("sesiones") + "");
        attrib.Add("comprasIAPs", PlayerPrefs.GetInt("comprasIAP",0) + "");
        attrib.Add("arma_primaria", WeaponsManager.arma_name[WeaponsManager.id_arma_primaria]);
        
        attrib.Add("gold", SaveLoadData.loadInt("gold", 0) + "");
        attrib.Add("billetes", SaveLoadData.loadInt("money", 0) + "");

        attrib.Add("energia", EncryptedPlayerPrefs.GetInt("actual_hearts") + "");
    }
    /// <summary>
    /// Attribute set for unlocking a map with gold. The unlocked map id is stored as its decimal
    /// text, alongside the last mission and the current balances.
    /// </summary>
    public static void flurry_logUnlockMapGold(int mapadesbloqueado) {
        string mission_id = formatMission(LoadMission.last_map_played, LoadMission.last_type_mission_played, LoadMission.last_number_mission_played);


        Dictionary<string, string> attrib = new Dictionary<string, string>();
        attrib.Add("mapa_unlocked", mapadesbloqueado.ToString());
        attrib.Add("ultimamisionjugada", mission_id);
        attrib.Add("arma_primaria", WeaponsManager.arma_name[WeaponsManager.id_arma_primaria]);
        attrib.Add("gold", SaveLoadData.loadInt("gold", 0) + "");
        attrib.Add("billetes", SaveLoadData.loadInt("money", 0) + "");
        attrib.Add("energia", EncryptedPlayerPrefs.GetInt("actual_hearts") + "");

        attrib.Add("sesion_de_juego", PlayerPrefs.GetInt("sesiones") + "");
        attrib.Add("ultima_pantalla", DeadHunter.ultima_pantalla_visitada);
        attrib.Add("comprasIAPs", PlayerPrefs.GetInt("comprasIAP",0) + "");
    }


    /// <summary>
    /// Attribute set for an energy refill. It includes the result text of the last mission so the
    /// refill can be tied to how that mission ended.
    /// </summary>
    public static void flurry_logRefillEnergy() {
        string mission_id = formatMission(LoadMission.last_map_played, LoadMission.last_type_mission_played, LoadMission.last_number_mission_played);


        Dictionary<string, string> attrib = new Dictionary<string, string>();
        attrib.Add("mision", mission_id);
        attrib.Add("completado", nivel_completado_to_string(LoadMission.last_mission_completado_played));
        attrib.Add("arma_primaria", WeaponsManager.arma_name[WeaponsManager.id_arma_primaria]);
        attrib.Add("gold", SaveLoadData.loadInt("gold", 0) + "");
        attrib.Add("billetes", SaveLoadData.loadInt("money", 0) + "");
        attrib.Add("energia", EncryptedPlayerPrefs.GetInt("actual_hearts") + "");
        attrib.Add("sesion_de_juego", PlayerPrefs.GetInt("sesiones") + "");
        attrib.Add("ultima_pantalla", DeadHunter.ultima_pantalla_visitada);
        attrib.Add("comprasIAPs", PlayerPrefs.GetInt("comprasIAP",0) + "");
    }

    /// <summary>
    /// Attribute set for a weapon purchase. FB is "true" only when the fblogged preference is
    /// exactly 1, and "false" otherwise, including when the preference is missing.
    /// </summary>
    public static void flurry_logCompraArma(string arma_comprada, int tipoarma) {
        string mission_id = formatMission(LoadMission.last_map_played, LoadMission.last_type_mission_played, LoadMission.last_number_mission_played);


        Dictionary<string, string> attrib = new Dictionary<string, string>();
        attrib.Add("arma_comprada", arma_comprada);
        attrib.Add("ultima_mision_jugada", mission_id);
        attrib.Add("sesion_de_juego", PlayerPrefs.GetInt("sesiones") + "");
        attrib.Add("comprasIAPs", PlayerPrefs.GetInt("comprasIAP",0) + "");
        attrib.Add("gold", SaveLoadData.loadInt("gold", 0) + "");
        attrib.Add("billetes", SaveLoadData.loadInt("money", 0) + "");
        string fbconectado = "false";
        if (PlayerPrefs.GetInt("fblogged") == 1) {
            fbconectado = "true";
        }
        attrib.Add("FB", fbconectado);
    }
    /// <summary>
    /// Attribute set for a weapon upgrade. The upgrade name and level arrive as text and are stored
    /// unchanged.
    /// </summary>
    public static void flurry_logMejoraArma(string arma_comprada, string mejora, string nivel) {
        string mission_id = formatMission(LoadMission.last_map_played, LoadMission.last_type_mission_played, LoadMission.last_number_mission_played);


        Dictionary<string, string> attrib = new Dictionary<string, string>();
        attrib.Add("arma_mejorar", arma_comprada);
        attrib.Add("mejora", mejora);
        attrib.Add("nivel", nivel);

        attrib.Add("mision", mission_id);
        attrib.Add("completado", nivel_completado_to_string(LoadMission.last_mission_completado_played));
        attrib.Add("gold", SaveLoadData.loadInt("gold", 0) + "");
        attrib.Add("billetes", SaveLoadData.loadInt("money", 0) + "");
        attrib.Add("sesion_de_juego", PlayerPrefs.GetInt("sesiones") + "");
        attrib.Add("ultima_pantalla", DeadHunter.ultima_pantalla_visitada);
        attrib.Add("comprasIAPs", PlayerPrefs.GetInt("comprasIAP",0) + "");
    }

    /// <summary>
    /// Same as flurry_logMejoraArma plus the amount of gold spent, passed in as text.
    /// </summary>
    public static void flurry_logMejoraArmaNow(string arma_comprada, string mejora, string nivel, string orogastado) {
        string mission_id = formatMission(LoadMission.last_map_played, LoadMission.last_type_mission_played, LoadMission.last_number_mission_played);


        Dictionary<string, string> attrib = new Dictionary<string, string>();
        attrib.Add("arma_mejorar", arma_comprada);
        attrib.Add("mejora", mejora);
        attrib.Add("nivel", nivel);
        attrib.Add("orogastado", orogastado);

        attrib.Add("mision", mission_id);
        attrib.Add("completado", nivel_completado_to_string(LoadMission.last_mission_completado_played));
        attrib.Add("gold", SaveLoadData.loadInt("gold", 0) + "");
        attrib.Add("billetes", SaveLoadData.loadInt("money", 0) + "");
        attrib.Add("sesion_de_juego", PlayerPrefs.GetInt("sesiones") + "");
        attrib.Add("ultima_pantalla", DeadHunter.ultima_pantalla_visitada);
        attrib.Add("comprasIAPs", PlayerPrefs.GetInt("comprasIAP",0) + "");
    }

    public static void flurry_logErrorBackup() {

    }
	
	public static void flurry_endTimedEvent(string evento) {
	}
	
	/// <summary>
	/// Turns a result code into its label. Codes outside 0 to 4 give an empty string rather than
	/// throwing.
	/// </summary>
	public static string nivel_completado_to_string(int idestado) {
		string resultado = "";
		switch (idestado) {
		case 0:
			resultado = "comienza";
			break;
		case 1:
			resultado = "completado_con_exito";
			break;
		case 2:
			resultado = "humano_disparado";
			break;
		case 3:
			resultado = "humano_mordidos";
			break;
		case 4:
			resultado = "sale_sin_completar";
			break;
		
		}
		return resultado;
	}







    /// <summary>
    /// Loads the statistics file, stored as "key;value=key;value=". The text is split on "=" and
    /// then on ";", and only pieces with exactly two parts are kept. For example,
    /// "zombies_killed;12=" splits into "zombies_killed;12" and "", and only the first becomes an
    /// entry. A key that appears twice makes Add throw. A key or value containing ";" or "=" does
    /// not survive the round trip.
    /// </summary>
    public static void estadisticas_load_from_file() {
        checkpath();
        string FILEPATH = filepath + estadisticas_filename;

        // With no file, Datos keeps whatever it held before and estadisticas_fileloaded is left
        // unchanged.
        if (!File.Exists(FILEPATH)) {
            return;
        }

        // LOAD
        StreamReader reader = new StreamReader(FILEPATH);
        // The store is replaced rather than merged, so in-memory entries that were never saved are
        // lost once the file is read.
        Datos = new Dictionary<string, string>();
        // separador: "=", ";" 
        string htmlcode = reader.ReadToEnd();
        if (htmlcode.Length > 0) {
            string[] separator = { "=" };
            string[] elements = htmlcode.Split(separator, System.StringSplitOptions.None);
            foreach (string element in elements) {
                string[] separating = { ";" };
                string[] elemento = element.Split(separating, System.StringSplitOptions.None);
                if (elemento.Length == 2) {
                    Datos.Add(elemento[0], elemento[1]);
                }
            }
        }
        reader.Close();

        estadisticas_fileloaded = true;
        Debug.Log("Estadisticas Load from file");
    }

    /// <summary>
    /// Resets the store to the single entry zombies_killed = 0 and writes it at once, which
    /// overwrites the file.
    /// </summary>
    public static void estadisticas_resetall() {
        Datos = new Dictionary<string, string>();
        Datos.Add("zombies_killed", "0");
        estadisticas_save_to_file();
    }

    /// <summary>
    /// Rewrites the whole statistics file as "key;value=" for each entry, in dictionary order,
    /// which is the format estadisticas_load_from_file parses. Any exception, including a missing
    /// folder, is caught and only logged.
    /// </summary>
    public static void estadisticas_save_to_file() {
        try {
            checkpath();
            // SAVE
		    string FILEPATH_SAVE = filepath + estadisticas_filename;
            Debug.Log("path estadisticas: " + FILEPATH_SAVE);
		    StreamWriter writer = new StreamWriter (FILEPATH_SAVE); 
		    
		    string guardardatos = "";
		    foreach(string key in Datos.Keys) {
			    string textoAGuardar = key+";"+Datos[key]+"=";
			    guardardatos += textoAGuardar;
		    }
            Debug.Log("saveEstadisticas: " + FILEPATH_SAVE);

		    writer.Write(guardardatos); 
		    writer.Close();
	    } catch(System.Exception ex) {
		    Debug.Log ("Archivo estadisticas.txt no se puede guardar");
        }
    }

    /// <summary>
    /// Checks the in-memory store only. It does not load the file first.
    /// </summary>
    public static bool estadisticas_exist(string key) {
        return Datos.ContainsKey(key);
    }

    /// <summary>
    /// Returns the stored value parsed as an int, or defaultvalue when the key is absent. A stored
    /// value that is not an integer makes int.Parse throw.
    /// </summary>
    public static int estadisticas_loadInt(string key, int defaultvalue) {
        // Only the folder path is set here. Datos is not loaded, so the file must be loaded
        // beforehand for saved values to be seen.
        if (filepath == "") {
            checkpath();
        }
        if (Datos.ContainsKey(key)) {
            return int.Parse(Datos[key]);
        }

        return defaultvalue;
    }

    /// <summary>
    /// Changes only the in-memory store. estadisticas_save_to_file must run afterwards to keep the
    /// value on disk.
    /// </summary>
    public static void estadisticas_saveInt(string key, int value) {
        if (filepath == "") {
            checkpath();
        }
        if (Datos.ContainsKey(key)) {
            Datos[key] = value + "";
        } else {
            string datosadd = "" + value;
            Datos.Add(key, datosadd);

        }
    }

    /// <summary>
    /// Adds value to the stored number, or stores value when the key is new. For example, a stored
    /// "5" plus 3 becomes "8", and a missing key plus 3 becomes "3". Like estadisticas_saveInt, it
    /// changes memory only.
    /// </summary>
    public static void estadisticas_saveIntIncremental(string key, int value) {
        if (filepath == "") {
            checkpath();
        }
        if (Datos.ContainsKey(key)) {
            int valuestored = int.Parse(Datos[key]);
            valuestored += value;
            Datos[key] = valuestored + "";
        } else {
            string datosadd = "" + value;
            Datos.Add(key, datosadd);

        }
    }

}
