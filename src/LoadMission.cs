/*
 * Keeps, in static fields, the mission list of one region and the parsed content of one mission,
 * and saves the player's unlock progress. busca_misiones_existentes scans mission numbers 0 to 60
 * of a region for each of four mission types and reads the saved progress. carga_mision then reads
 * one semicolon-separated mission text into the mission fields and the per-person lists.
 * unlock_next_mission uses the scanned lists, together with mission_type and unblock_next_type
 * from the last loaded mission, to save the next unlocked mission. Mission text comes from an
 * asset bundle, Resources or files under SaveMissions.filepath, depending on DeadHunter flags. All
 * state is static and shared, so the scan has to run for a region before unlock_next_mission walks
 * its lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class LoadMission : MonoBehaviour
{
	/// <summary>
	/// One entry per line of the region names text asset. It is filled by load_regions_names and
	/// keeps its previous value when that asset is missing.
	/// </summary>
	public static List<string> maps_titles;

	/// <summary>
	/// Region numbers from 0 to 9 that pass existeregion. They are rebuilt by
	/// check_available_regions.
	/// </summary>
	public static List<int> available_regions;

	/// <summary>
	/// Mission numbers of type 1 found for mission_map by busca_misiones_existentes. They are in
	/// ascending order because the scan counts upward, and unlock_next_mission walks them in that
	/// order.
	/// </summary>
	public static List<int> ids_type_mission_1;

	/// <summary>
	/// Types 2, 3 and 4 use the same scheme as type 1, each with its own list.
	/// </summary>
	public static List<int> ids_type_mission_2;

	public static List<int> ids_type_mission_3;

	public static List<int> ids_type_mission_4;

	public static int last_map_played = 0;

	public static int last_type_mission_played = 0;

	public static int last_number_mission_played = 0;

	public static int last_mission_completado_played = 0;

	/// <summary>
	/// Read from saved data per region, with 1 when nothing is saved.
	/// </summary>
	public static int last_type_mission_selected;

	public static int last_mission_number_selected = 0;

	/// <summary>
	/// Holds a mission number, not a list position. unlock_next_mission turns it into a position
	/// with IndexOf.
	/// </summary>
	public static int last_mission_1_unblocked = 0;

	public static int last_mission_2_unblocked;

	public static int last_mission_3_unblocked;

	public static int last_mission_4_unblocked;

	public static string actual_map_title = string.Empty;

	public static string localfilename = string.Empty;

	public static string internalfilename;

	public static string localuserid;

	public static int mission_map;

	public static int mission_id;

	/// <summary>
	/// Read from the mission header. It picks the branch in unlock_next_mission, and type 3 also
	/// raises the recommended power after parsing.
	/// </summary>
	public static int mission_type;

	public static int number_mission;

	public static string mission_daytext;

	public static string mission_description;

	/// <summary>
	/// Halved and rounded up in the extreme modes for type 1 missions, for example 15 becomes 8.
	/// </summary>
	public static int mission_reward;

	public static float mission_recomended_power;

	public static float mission_recomended_stability;

	public static float mission_recomended_zoom;

	public static int mission_recomended_capacity;

	public static float mission_recomended_infrared;

	public static int mission_recomended_obligatorio;

	public static int mission_recomended_weapon;

	public static int mission_zombies_objetive;

	/// <summary>
	/// The last person body value above 20 found in the mission, or 0 when there is none.
	/// </summary>
	public static int mission_id_superzombie = 0;

	public static int human_died_permitted;

	public static int unblock_next_type;

	public static int unblock_next_map;

	public static string scenename;

	public static string weather;

	public static float initialposXoffset = 0f;

	public static Vector3 initialrotation = new Vector3(0f, 0f, 0f);

	public static int SpawnPlayerID = 0;

	/// <summary>
	/// For each type 2 mission, at most one value is added: the first body field of 20 or more
	/// among its person lines.
	/// </summary>
	public static List<int> special_zombies_ID;

	/// <summary>
	/// This list and the person lists below are parallel. There is one entry per person line, and
	/// index i in each list describes the same person.
	/// </summary>
	public static List<int> person_initial_position;

	public static List<int> person_objetive_position;

	public static List<int> waypoint_intermedio_1;

	public static List<int> waypoint_intermedio_2;

	public static List<int> waypoint_intermedio_3;

	public static List<float> person_initial_rotation;

	public static List<int> person_type_human;

	public static List<int> person_initial_animation_id;

	public static List<int> person_cuerpo;

	public static List<int> is_objetive;

	public static List<float> initial_speed;

	public static List<float> start_to_up;

	public static List<float> start_to_walk;

	public static List<float> waittimes0;

	public static List<float> waittimes1;

	public static List<float> waittimes2;

	public static int helicopter = 0;

	public static int helicopterTime = 0;

	public static int CarPathId = 0;

	/// <summary>
	/// Field 19 of the header multiplied by DeadHunter.multiplicador_rank.
	/// </summary>
	public static float aumento_rank = 0f;

	public static bool armamento_especifico = false;

	public static int temporal_arma_cedida_id = 0;

	public static int temporal_level_power_arma_cedida = 0;

	public static int temporal_level_capacity_arma_cedida = 0;

	public static int temporal_level_stability_arma_cedida = 0;

	public static int temporal_level_zoom_arma_cedida = 0;

	/// <summary>
	/// Start and Update are empty, so the component does nothing per frame and all work goes
	/// through the static members.
	/// </summary>
	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Moves the saved progress of the current mission_type one step forward in that type's list.
	/// At the end of a list, type 1 saves DeadHunter.nivel_id_completado, or wraps to the first
	/// mission in extreme modes. Type 2 also saves nivel_id_completado, while types 3 and 4 wrap to
	/// the first mission. For example, with list [1,2,3,5] and last unlocked 3, IndexOf gives 2,
	/// the next position is 3 and 5 is saved. With last unlocked 5, position 4 equals Count, so the
	/// end branch runs.
	/// </summary>
	public static void unlock_next_mission()
	{
		switch (mission_type)
		{
		case 1:
		{
			// If the stored number is not in the list, IndexOf yields -1, so the next position is
			// 0 and the first listed mission is chosen.
			int thisnumber = ids_type_mission_1.IndexOf(last_mission_1_unblocked);
			int nextnumber = thisnumber + 1;
			if (nextnumber >= ids_type_mission_1.Count)
			{
				nextnumber = DeadHunter.nivel_id_completado;
				if (DeadHunter.MODE_EXTREME || DeadHunter.MODE_EXTREMEv2)
				{
					nextnumber = ids_type_mission_1[0];
				}
			}
			else
			{
				nextnumber = ids_type_mission_1[nextnumber];
			}
			SaveLoadData.saveInt("last_diary_day_unblocked_" + mission_map, nextnumber);
			SaveLoadData.saveInt("last_type_mission_selected" + mission_map, 1);
			SaveLoadData.saveInt("last_mission_number_unblocked", nextnumber);
			break;
		}
		case 2:
		{
			int thisnumber3 = ids_type_mission_2.IndexOf(last_mission_2_unblocked);
			int nextnumber3 = thisnumber3 + 1;
			if (nextnumber3 >= ids_type_mission_2.Count)
			{
				nextnumber3 = DeadHunter.nivel_id_completado;
			}
			else
			{
				nextnumber3 = ids_type_mission_2[nextnumber3];
			}
			SaveLoadData.saveInt("last_zombie_day_unblocked_" + mission_map, nextnumber3);
			SaveLoadData.saveInt("last_type_mission_selected" + mission_map, 2);
			SaveLoadData.saveInt("last_mission_number_unblocked", nextnumber3);
			break;
		}
		case 3:
		{
			int thisnumber4 = ids_type_mission_3.IndexOf(last_mission_3_unblocked);
			int nextnumber4 = thisnumber4 + 1;
			if (nextnumber4 >= ids_type_mission_3.Count)
			{
				nextnumber4 = ids_type_mission_3[0];
				// Counts completed laps through the type 3 list for this region. carga_mision adds
				// 30 recommended power per lap.
				int vueltas = PlayerPrefs.GetInt("vueltas" + mission_map, 0);
				PlayerPrefs.SetInt("vueltas" + mission_map, vueltas + 1);
			}
			else
			{
				nextnumber4 = ids_type_mission_3[nextnumber4];
			}
			SaveLoadData.saveInt("last_special_day_unblocked_" + mission_map, nextnumber4);
			SaveLoadData.saveInt("last_type_mission_selected" + mission_map, 3);
			SaveLoadData.saveInt("last_mission_number_unblocked", nextnumber4);
			break;
		}
		case 4:
		{
			int thisnumber2 = ids_type_mission_4.IndexOf(last_mission_4_unblocked);
			int nextnumber2 = thisnumber2 + 1;
			if (nextnumber2 >= ids_type_mission_4.Count)
			{
				nextnumber2 = ids_type_mission_4[0];
			}
			else
			{
				nextnumber2 = ids_type_mission_4[nextnumber2];
			}
			SaveLoadData.saveInt("last_daily_day_unblocked_" + mission_map, nextnumber2);
			SaveLoadData.saveInt("last_type_mission_selected" + mission_map, 4);
			SaveLoadData.saveInt("last_mission_number_unblocked", nextnumber2);
			break;
		}
		}
		// These checks run after the switch. A new type opens at its mission 1, and if it is the
		// same type as mission_type, this value overwrites the one just saved.
		if (unblock_next_type == 2)
		{
			SaveLoadData.saveInt("last_zombie_day_unblocked_" + mission_map, 1);
		}
		if (unblock_next_type == 3)
		{
			SaveLoadData.saveInt("last_special_day_unblocked_" + mission_map, 1);
		}
		if (unblock_next_type == 4)
		{
			SaveLoadData.saveInt("last_daily_day_unblocked_" + mission_map, 1);
			SaveLoadData.saveInt("couldplay_daily_" + mission_map, 1);
			// The daily type also stores the opening moment in seconds from ConvertTime, together
			// with a flag that it can be played.
			SaveLoadData.saveInt("last_daily_" + mission_map, (int)ConvertTime.convert_seconds(DateTime.Now));
		}
		// activar_mode_extreme calls this method again for every region and leaves mission_type at
		// 1. Clearing unblock_next_type afterwards makes the lines below save type 1 and no new
		// type.
		if (unblock_next_type == 99)
		{
			activar_mode_extreme(ismodeextremev2: false);
			unblock_next_type = 0;
			DeadHunter.show_MODE_EXTREME = true;
		}
		if (unblock_next_type == 999)
		{
			activar_mode_extreme(ismodeextremev2: true);
			unblock_next_type = 0;
			DeadHunter.show_MODE_EXTREME = true;
		}
		// The newly opened type is saved here, or the current type when none opened. When a type
		// did open, the value is overwritten with 1 just below. For example, mission_type 1 with
		// unblock_next_type 3 saves 3, then 1, and new_type_unblocked becomes 3.
		int type_mission_unblocked = ((unblock_next_type == 0) ? mission_type : unblock_next_type);
		SaveLoadData.saveInt("last_type_mission_unblocked", type_mission_unblocked);
		if (unblock_next_type != 0)
		{
			SaveLoadData.saveInt("last_type_mission_unblocked", 1);
		}
		if (unblock_next_type != 0)
		{
			SaveLoadData.saveInt("new_type_unblocked", unblock_next_type);
		}
	}

	/// <summary>
	/// Reads the region names text asset from Resources line by line into a new maps_titles list.
	/// </summary>
	public static void load_regions_names()
	{
		string fileName = "scenes/region_names";
		TextAsset asset = (TextAsset)Resources.Load(fileName, typeof(TextAsset));
		if ((bool)asset)
		{
			maps_titles = new List<string>();
			Stream stream = new MemoryStream(asset.bytes);
			StreamReader readerfile = new StreamReader(stream);
			using (StreamReader reader = new StreamReader(stream))
			{
				string str;
				while ((str = reader.ReadLine()) != null)
				{
					maps_titles.Add(str);
				}
			}
			readerfile.Close();
		}
	}

	/// <summary>
	/// A region counts as existing when its type 1 mission number 1 exists. For region 3 that is
	/// "scenes/3/1/mission_3_1_1", looked up in Resources or as a .txt file under
	/// SaveMissions.filepath, depending on MODE_LEVEL_LOADFROMRESOURCES.
	/// </summary>
	public static bool existeregion(int selectedmap)
	{
		bool exist = false;
		string fileName = "scenes/" + selectedmap + "/1/mission_" + selectedmap + "_" + 1 + "_" + 1;
		if (DeadHunter.MODE_LEVEL_LOADFROMRESOURCES)
		{
			TextAsset asset = (TextAsset)Resources.Load(fileName, typeof(TextAsset));
			if ((bool)asset)
			{
				exist = true;
			}
		}
		else
		{
			string filedir = SaveMissions.filepath + fileName + ".txt";
			exist = File.Exists(filedir);
		}
		return exist;
	}

	public static void check_available_regions()
	{
		available_regions = new List<int>();
		// Only regions 0 to 9 are tested.
		for (int i = 0; i < 10; i++)
		{
			if (existeregion(i))
			{
				available_regions.Add(i);
			}
		}
	}

	/// <summary>
	/// Region 0, or a region without mission 1, returns at once and leaves the lists and
	/// mission_map from the previous scan. Otherwise, for each number from 0 to 60 and each type,
	/// the number is added when that mission exists. For types 1 and 2 in Resources mode, the asset
	/// bundle is tried first.
	/// </summary>
	public static void busca_misiones_existentes(int selectedmap)
	{
		if (selectedmap == 0 || !existeregion(selectedmap))
		{
			return;
		}
		mission_map = selectedmap;
		ids_type_mission_1 = new List<int>();
		ids_type_mission_2 = new List<int>();
		ids_type_mission_3 = new List<int>();
		ids_type_mission_4 = new List<int>();
		special_zombies_ID = new List<int>();
		AssetBundle bundle = AssetBundleManager.getAssetBundle();
		for (int i = 0; i <= 60; i++)
		{
			string filedir = "scenes/" + selectedmap + "/1/mission_" + selectedmap + "_" + 1 + "_" + i;
			if (DeadHunter.MODE_LEVEL_LOADFROMRESOURCES)
			{
				bool isfromasset = true;
				// A hit in the bundle clears isfromasset, so the Resources lookup is skipped and
				// the number is not added twice.
				if ((bool)bundle && DeadHunter.FirstLoadFromAssetBundle)
				{
					string assetname = "mission_" + selectedmap + "_" + 1 + "_" + i;
					TextAsset asset = bundle.LoadAsset(assetname, typeof(TextAsset)) as TextAsset;
					if ((bool)asset)
					{
						Debug.Log("encontrado Asset Bundle Mision:" + assetname);
						ids_type_mission_1.Add(i);
						isfromasset = false;
					}
				}
				if (isfromasset)
				{
					TextAsset tmpasset = (TextAsset)Resources.Load(filedir, typeof(TextAsset));
					if ((bool)tmpasset)
					{
						ids_type_mission_1.Add(i);
					}
				}
			}
			else if (File.Exists(SaveMissions.filepath + filedir + ".txt"))
			{
				ids_type_mission_1.Add(i);
			}
			string filedir2 = "scenes/" + selectedmap + "/2/mission_" + selectedmap + "_" + 2 + "_" + i;
			if (DeadHunter.MODE_LEVEL_LOADFROMRESOURCES)
			{
				bool isfromasset2 = true;
				TextAsset asset2 = new TextAsset();
				if ((bool)bundle && DeadHunter.FirstLoadFromAssetBundle)
				{
					string assetname2 = "mission_" + selectedmap + "_" + 2 + "_" + i;
					asset2 = bundle.LoadAsset(assetname2, typeof(TextAsset)) as TextAsset;
					if ((bool)asset2)
					{
						Debug.Log("encontrado Asset Bundle Mision:" + assetname2);
						ids_type_mission_2.Add(i);
						isfromasset2 = false;
					}
				}
				if (isfromasset2)
				{
					asset2 = (TextAsset)Resources.Load(filedir2, typeof(TextAsset));
					if ((bool)asset2)
					{
						ids_type_mission_2.Add(i);
					}
				}
				// Lines from index 3 on are person lines. Their field 17 is the body value that
				// carga_mision stores in person_cuerpo, and add keeps only the first value of 20
				// or more per mission.
				if ((bool)asset2)
				{
					Stream stream = new MemoryStream(asset2.bytes);
					StreamReader readerfile = new StreamReader(stream);
					using (StreamReader reader = readerfile)
					{
						int line_counter = 0;
						bool add = false;
						string str;
						while ((str = reader.ReadLine()) != null)
						{
							if (line_counter >= 3)
							{
								string[] setting = str.Split(";"[0]);
								int environment_id = int.Parse(setting[17]);
								if (environment_id >= 20 && !add)
								{
									special_zombies_ID.Add(environment_id);
									add = true;
									Debug.Log("special_zombie: " + environment_id);
								}
							}
							line_counter++;
						}
					}
					readerfile.Close();
				}
			}
			else
			{
				string filepath2 = SaveMissions.filepath + filedir2 + ".txt";
				if (File.Exists(filepath2))
				{
					ids_type_mission_2.Add(i);
					StreamReader readerfile2 = new StreamReader(filepath2);
					using (StreamReader reader2 = readerfile2)
					{
						int line_counter2 = 0;
						bool add2 = false;
						string str2;
						while ((str2 = reader2.ReadLine()) != null)
						{
							if (line_counter2 >= 3)
							{
								string[] setting2 = str2.Split(";"[0]);
								int environment_id2 = int.Parse(setting2[17]);
								if (environment_id2 >= 20 && !add2)
								{
									special_zombies_ID.Add(environment_id2);
									Debug.Log("special_zombie: " + environment_id2);
									add2 = true;
								}
							}
							line_counter2++;
						}
					}
					readerfile2.Close();
				}
			}
			string filedir3 = "scenes/" + selectedmap + "/3/mission_" + selectedmap + "_" + 3 + "_" + i;
			if (DeadHunter.MODE_LEVEL_LOADFROMRESOURCES)
			{
				TextAsset asset3 = (TextAsset)Resources.Load(filedir3, typeof(TextAsset));
				if ((bool)asset3)
				{
					ids_type_mission_3.Add(i);
				}
			}
			else if (File.Exists(SaveMissions.filepath + filedir3 + ".txt"))
			{
				ids_type_mission_3.Add(i);
			}
			string filedir4 = "scenes/" + selectedmap + "/4/mission_" + selectedmap + "_" + 4 + "_" + i;
			if (DeadHunter.MODE_LEVEL_LOADFROMRESOURCES)
			{
				TextAsset asset4 = (TextAsset)Resources.Load(filedir4, typeof(TextAsset));
				if ((bool)asset4)
				{
					ids_type_mission_4.Add(i);
				}
			}
			else if (File.Exists(SaveMissions.filepath + filedir4 + ".txt"))
			{
				ids_type_mission_4.Add(i);
			}
		}
		// existeregion confirmed mission 1 of type 1 and the scan looked in the same places, so
		// this list has at least one entry. When nothing is saved, type 1 starts at the first
		// found number and the other types at 0.
		last_mission_1_unblocked = SaveLoadData.loadInt("last_diary_day_unblocked_" + selectedmap, ids_type_mission_1[0]);
		last_mission_2_unblocked = SaveLoadData.loadInt("last_zombie_day_unblocked_" + selectedmap, 0);
		last_mission_3_unblocked = SaveLoadData.loadInt("last_special_day_unblocked_" + selectedmap, 0);
		last_mission_4_unblocked = SaveLoadData.loadInt("last_daily_day_unblocked_" + selectedmap, 0);
		last_type_mission_selected = SaveLoadData.loadInt("last_type_mission_selected" + selectedmap, 1);
		Debug.Log("LOADMISSION new type unbloqueck" + last_type_mission_selected);
	}

	public static int tipo3_mision_secundaria(int region, int typemission, int numberofmision)
	{
		int result = 0;
		string fileName = "scenes/" + region + "/" + typemission + "/mission_" + region + "_" + typemission + "_" + numberofmision;
		Debug.Log("tipo3:" + fileName);
		AssetBundle bundle = AssetBundleManager.getAssetBundle();
		TextAsset asset = new TextAsset();
		asset = null;
		bool isfromasset = true;
		if ((bool)bundle && DeadHunter.FirstLoadFromAssetBundle)
		{
			string assetname = "mission_" + region + "_" + typemission + "_" + numberofmision;
			TextAsset asset2 = bundle.LoadAsset(assetname, typeof(TextAsset)) as TextAsset;
			if ((bool)asset2)
			{
				Debug.Log("tipo3_mision_secundaria, CACHE ASSET BUNDLE:" + assetname);
				asset = asset2;
				isfromasset = false;
			}
		}
		if (isfromasset)
		{
			asset = (TextAsset)Resources.Load(fileName, typeof(TextAsset));
		}
		if ((bool)asset)
		{
			Stream stream = new MemoryStream(asset.bytes);
			StreamReader readerfile = new StreamReader(stream);
			using (StreamReader reader = readerfile)
			{
				int line_counter = 0;
				string str;
				while ((str = reader.ReadLine()) != null)
				{
					string[] setting = str.Split(";"[0]);
					int saveline = line_counter;
					if (saveline == 1)
					{
						int temporal_number_zombie2 = int.Parse(setting[1]);
						Debug.Log("tipo3:zombies:" + temporal_number_zombie2);
						int showhelicopter = 0;
						if (setting.Length > 12)
						{
							showhelicopter = int.Parse(setting[13]);
						}
						Debug.Log("tipo3:showhelicopter:" + showhelicopter);
						if (showhelicopter > 0)
						{
							result = 1;
						}
						else if (temporal_number_zombie2 > 2)
						{
							result = 2;
						}
						else if (temporal_number_zombie2 == 1)
						{
							result = 3;
						}
					}
					line_counter++;
				}
			}
			readerfile.Close();
		}
		return result;
	}

	/// <summary>
	/// Splits the whole text on ';', and line breaks do not separate fields, so field 30 is counted
	/// across lines. The result is true only when that field is "room" to "room5". Empty text,
	/// shorter text and any exception give false.
	/// </summary>
	public static bool checkmission(string texto)
	{
		bool encontrado;
		try
		{
			if (texto.Length > 0)
			{
				string[] setting2 = texto.Split(";"[0]);
				if (setting2.Length > 30)
				{
					if (setting2[30] == "room" || setting2[30] == "room2" || setting2[30] == "room3" || setting2[30] == "room4" || setting2[30] == "room5")
					{
						encontrado = true;
					}
					else
					{
						encontrado = false;
					}
				}
				else
				{
					encontrado = false;
				}
			}
			else
			{
				encontrado = false;
			}
		}
		catch (Exception)
		{
			encontrado = false;
		}
		return encontrado;
	}

	/// <summary>
	/// Loads one mission into the static fields. Any exception is only logged, so the fields can
	/// stay partly filled.
	/// </summary>
	public static void carga_mision(string manualfilename, int region, int typemission, int numberofmision)
	{
		try
		{
			Debug.Log("cargando mission:" + manualfilename + " : " + region + typemission + numberofmision);
			// A zero region, type or number is replaced by 1 before paths are built.
			if (region == 0)
			{
				region = 1;
			}
			if (typemission == 0)
			{
				typemission = 1;
			}
			if (numberofmision == 0)
			{
				numberofmision = 1;
			}
			StreamReader reader;
			// A manual file name is read from the type folder under SaveMissions.filepath.
			// Otherwise the name is built from region, type and number.
			if (manualfilename != string.Empty)
			{
				SaveMissions.checkpath();
				string filedir = SaveMissions.filepath + "scenes/" + region + "/" + typemission + "/" + manualfilename;
				reader = new StreamReader(filedir);
			}
			else
			{
				string myfileName = "scenes/" + region + "/" + typemission + "/mission_" + region + "_" + typemission + "_" + numberofmision;
				// The missions of type 99 (the bonus round, the trailer, the region previews) and those
				// of playing as a zombie are not copied to the documents: they are read from Resources.
				if (DeadHunter.MODE_LEVEL_LOADFROMRESOURCES || typemission == 99 || (DeadHunter.MODE_MULTIPLAYER && DeadHunter.MODE_MULTIPLAYER_ISZOMBIE))
				{
					AssetBundle bundle = AssetBundleManager.getAssetBundle();
					TextAsset asset = new TextAsset();
					bool isfromasset = true;
					if ((bool)bundle && DeadHunter.FirstLoadFromAssetBundle)
					{
						string assetname = "mission_" + region + "_" + typemission + "_" + numberofmision;
						TextAsset asset2 = bundle.LoadAsset(assetname, typeof(TextAsset)) as TextAsset;
						if ((bool)asset2)
						{
							bool encontrado = checkmission(asset2.text);
							Debug.LogWarning("carga_mision FROM CACHE, CHECKED:" + encontrado);
							// A bundle copy is used only when checkmission accepts its text.
							// Otherwise the code falls back to Resources.
							if (encontrado)
							{
								Debug.Log("carga_mision, CACHE ASSET BUNDLE:" + assetname);
								asset = asset2;
								isfromasset = false;
							}
						}
					}
					if (isfromasset)
					{
						asset = (TextAsset)Resources.Load(myfileName, typeof(TextAsset));
						// Multiplayer zombie play reads from a separate beZombie folder keyed by
						// region and number only, and replaces the asset loaded just above.
						if (DeadHunter.MODE_MULTIPLAYER && DeadHunter.MODE_MULTIPLAYER_ISZOMBIE)
						{
							myfileName = "scenes/beZombie/" + region + "/" + "mission_" + numberofmision;
							asset = (TextAsset)Resources.Load(myfileName, typeof(TextAsset));
							Debug.LogWarning("cargandomultiplayer mission:" + myfileName);
						}
						bool encontrado2 = checkmission(asset.text);
					}
					Stream stream = new MemoryStream(asset.bytes);
					reader = new StreamReader(stream);
				}
				else
				{
					reader = new StreamReader(SaveMissions.filepath + myfileName + ".txt");
				}
			}
			// Every field is reset before parsing, so optional fields missing from this mission do
			// not keep values from the previous one.
			number_mission = numberofmision;
			mission_map = region;
			mission_id = 0;
			mission_type = 0;
			mission_daytext = string.Empty;
			mission_description = string.Empty;
			mission_reward = 0;
			mission_recomended_power = 0f;
			mission_recomended_stability = 0f;
			mission_recomended_zoom = 0f;
			mission_recomended_capacity = 0;
			mission_zombies_objetive = 0;
			mission_recomended_infrared = 0f;
			human_died_permitted = 0;
			unblock_next_type = 0;
			unblock_next_map = 0;
			initialposXoffset = 0f;
			initialrotation = default(Vector3);
			SpawnPlayerID = 0;
			helicopter = 0;
			helicopterTime = 0;
			CarPathId = 0;
			aumento_rank = 0f;
			mission_recomended_obligatorio = 0;
			mission_id_superzombie = 0;
			person_initial_position = new List<int>();
			person_objetive_position = new List<int>();
			waypoint_intermedio_1 = new List<int>();
			waypoint_intermedio_2 = new List<int>();
			waypoint_intermedio_3 = new List<int>();
			person_initial_rotation = new List<float>();
			person_type_human = new List<int>();
			person_initial_animation_id = new List<int>();
			person_cuerpo = new List<int>();
			is_objetive = new List<int>();
			initial_speed = new List<float>();
			start_to_up = new List<float>();
			start_to_walk = new List<float>();
			waittimes0 = new List<float>();
			waittimes1 = new List<float>();
			waittimes2 = new List<float>();
			armamento_especifico = false;
			temporal_arma_cedida_id = 0;
			temporal_level_power_arma_cedida = 0;
			temporal_level_capacity_arma_cedida = 0;
			temporal_level_stability_arma_cedida = 0;
			temporal_level_zoom_arma_cedida = 0;
			bool isdificilmode = false;
			using (reader)
			{
				int line_counter = 0;
				string str;
				while ((str = reader.ReadLine()) != null)
				{
					string[] setting = str.Split(";"[0]);
					switch (line_counter)
					{
					case 0:
						// The header's field 1 sets both mission_map and mission_id and replaces
						// the region passed in.
						mission_map = int.Parse(setting[1]);
						mission_id = int.Parse(setting[1]);
						mission_type = int.Parse(setting[3]);
						mission_daytext = setting[4];
						mission_description = setting[5];
						mission_reward = int.Parse(setting[7]);
						// Region 5 follows MODE_EXTREMEv2 and other regions follow MODE_EXTREME.
						// The reward is halved only for type 1 outside local test and editor
						// modes.
						if (mission_map != 5)
						{
							if (DeadHunter.MODE_EXTREME && mission_type == 1 && !DeadHunter.MODE_TEST_LOCALMISSION && !DeadHunter.MODE_LEVEL_LOCAL_EDITOR)
							{
								mission_reward = Mathf.CeilToInt((float)mission_reward * 0.5f);
							}
						}
						else if (DeadHunter.MODE_EXTREMEv2 && mission_type == 1 && !DeadHunter.MODE_TEST_LOCALMISSION && !DeadHunter.MODE_LEVEL_LOCAL_EDITOR)
						{
							mission_reward = Mathf.CeilToInt((float)mission_reward * 0.5f);
						}
						mission_recomended_power = float.Parse(setting[9]);
						mission_recomended_stability = float.Parse(setting[11]);
						mission_recomended_zoom = float.Parse(setting[13]);
						mission_recomended_capacity = int.Parse(setting[15]);
						mission_recomended_infrared = float.Parse(setting[17]);
						aumento_rank = float.Parse(setting[19]) * DeadHunter.multiplicador_rank;
						mission_recomended_obligatorio = int.Parse(setting[21]);
						break;
					case 1:
						mission_zombies_objetive = int.Parse(setting[1]);
						human_died_permitted = int.Parse(setting[3]);
						unblock_next_type = int.Parse(setting[5]);
						unblock_next_map = int.Parse(setting[7]);
						scenename = setting[9];
						weather = setting[11];
						// The helicopter and car fields are optional trailing fields. A
						// helicopterTime that does not parse becomes 0 through TryParse.
						if (setting.Length > 12)
						{
							helicopter = int.Parse(setting[13]);
							Debug.Log("loadmision helicopter");
							if (setting.Length > 14)
							{
								int.TryParse(setting[15], out helicopterTime);
							}
						}
						if (setting.Length > 16)
						{
							CarPathId = int.Parse(setting[17]);
							if (CarPathId != 0)
							{
								Debug.Log("loadmision car in the scene");
							}
						}
						break;
					case 2:
						initialposXoffset = float.Parse(setting[1]);
						initialrotation = new Vector3(float.Parse(setting[3]), float.Parse(setting[4]), float.Parse(setting[5]));
						SpawnPlayerID = int.Parse(setting[7]);
						// More than 9 fields means the mission loans a specific weapon, with its
						// id and four levels in the odd fields from 9 to 17.
						if (setting.Length > 9)
						{
							armamento_especifico = true;
							temporal_arma_cedida_id = int.Parse(setting[9]);
							temporal_level_power_arma_cedida = int.Parse(setting[11]);
							temporal_level_capacity_arma_cedida = int.Parse(setting[13]);
							temporal_level_stability_arma_cedida = int.Parse(setting[15]);
							temporal_level_zoom_arma_cedida = int.Parse(setting[17]);
						}
						break;
					default:
					{
						// Most values sit in odd fields. The three waypoints use fields 5 to 7 and
						// the wait times use fields 25 to 27, which are contiguous.
						person_initial_position.Add(int.Parse(setting[1]));
						person_objetive_position.Add(int.Parse(setting[3]));
						waypoint_intermedio_1.Add(int.Parse(setting[5]));
						waypoint_intermedio_2.Add(int.Parse(setting[6]));
						waypoint_intermedio_3.Add(int.Parse(setting[7]));
						person_initial_rotation.Add(float.Parse(setting[9]));
						person_type_human.Add(int.Parse(setting[11]));
						is_objetive.Add(int.Parse(setting[13]));
						person_initial_animation_id.Add(int.Parse(setting[15]));
						int person_cuerpo2 = int.Parse(setting[17]);
						person_cuerpo.Add(person_cuerpo2);
						if (person_cuerpo2 > 20)
						{
							mission_id_superzombie = person_cuerpo2;
							Debug.Log("superzombie:" + mission_id_superzombie);
						}
						initial_speed.Add(float.Parse(setting[19]));
						start_to_up.Add(float.Parse(setting[21]));
						start_to_walk.Add(float.Parse(setting[23]));
						waittimes0.Add(float.Parse(setting[25]));
						waittimes1.Add(float.Parse(setting[26]));
						waittimes2.Add(float.Parse(setting[27]));
						break;
					}
					}
					// This block runs after every line once a person exists, but it only changes
					// the last entry. Each person is therefore adjusted once, right after its own
					// line.
					if (person_type_human.Count > 0)
					{
						int pos = person_type_human.Count - 1;
						if (mission_map != 5)
						{
							if (DeadHunter.MODE_EXTREME)
							{
								isdificilmode = true;
							}
						}
						else if (DeadHunter.MODE_EXTREMEv2)
						{
							isdificilmode = true;
						}
						if (isdificilmode && !DeadHunter.MODE_TEST_LOCALMISSION && !DeadHunter.MODE_LEVEL_LOCAL_EDITOR && initial_speed[pos] > 0f)
						{
							// In hard mode a positive speed gains 0.25 with a floor of 0.7, so 0.3
							// becomes 0.7 and 0.6 becomes 0.85. A zero or negative speed is left
							// unchanged.
							initial_speed[pos] = Mathf.Max(0.7f, initial_speed[pos] + 0.25f);
						}
						// Body values from 0 to 9 of persons with a non-zero human type are
						// replaced through this table. Value 4 and negative values fall to the
						// default, which depends on whether weather is "sunny".
						if (isdificilmode && person_type_human[pos] != 0 && !DeadHunter.MODE_TEST_LOCALMISSION && !DeadHunter.MODE_LEVEL_LOCAL_EDITOR && person_cuerpo[pos] <= 9)
						{
							switch (person_cuerpo[pos])
							{
							case 0:
								person_cuerpo[pos] = 21;
								break;
							case 1:
								person_cuerpo[pos] = 22;
								break;
							case 2:
								person_cuerpo[pos] = 35;
								break;
							case 3:
								person_cuerpo[pos] = 34;
								break;
							case 5:
								person_cuerpo[pos] = 26;
								break;
							case 6:
								person_cuerpo[pos] = 29;
								break;
							case 7:
								person_cuerpo[pos] = 28;
								break;
							case 8:
								person_cuerpo[pos] = 32;
								break;
							case 9:
								person_cuerpo[pos] = 30;
								break;
							default:
								if (weather != "sunny")
								{
									person_cuerpo[pos] = 36;
								}
								else
								{
									person_cuerpo[pos] = 30;
								}
								break;
							}
						}
					}
					line_counter++;
				}
				// isdificilmode is only set inside the person block, so a mission without person
				// lines gets no extra 100 power.
				if (isdificilmode && !DeadHunter.MODE_TEST_LOCALMISSION && !DeadHunter.MODE_LEVEL_LOCAL_EDITOR)
				{
					mission_recomended_power = 100f + mission_recomended_power;
				}
				// For example, power 10, day text "4" and 2 laps give 10 + 2 + 60 = 72. A day text
				// that does not parse makes TryParse set nummision to 0.
				if (mission_type == 3)
				{
					int vueltas = PlayerPrefs.GetInt("vueltas" + mission_map, 0);
					int nummision = 1;
					int.TryParse(mission_daytext, out nummision);
					mission_recomended_power = mission_recomended_power + 0.5f * (float)nummision + (float)(vueltas * 30);
				}
			}
			reader.Close();
		}
		catch (Exception)
		{
			Debug.Log("error al cargar la mission");
		}
	}

	/// <summary>
	/// Rescans region 1 and resets its type 1 progress. It then calls unlock_next_mission as type 1
	/// for regions 1 to numero_regiones, using region 1's list for every region. Finally it clears
	/// the new type and new region flags, ends the tutorial and saves the extreme mode as 1, or as
	/// 2 for the second variant.
	/// </summary>
	public static void activar_mode_extreme(bool ismodeextremev2)
	{
		SaveMissions.checkpath();
		check_available_regions();
		load_regions_names();
		busca_misiones_existentes(1);
		// No list holds 0 unless a mission numbered 0 exists. In that case IndexOf gives -1 and
		// each region gets the first listed mission.
		last_mission_1_unblocked = 0;
		for (int i = 1; i <= DeadHunter.numero_regiones; i++)
		{
			mission_map = i;
			mission_type = 1;
			// This makes each call save 1 as the unlocked type and as new_type_unblocked, and the
			// lines after the loop clear the new type flag.
			unblock_next_type = 1;
			unlock_next_mission();
			SaveLoadData.saveInt("last_daily_day_unblocked_" + i, 1);
		}
		SaveLoadData.saveInt("new_type_unblocked", 0);
		SaveLoadData.saveInt("new_region_unblocked", 0);
		DeadHunter.tutorial_status = 99;
		SaveLoadData.deleteKey("tutorial_status");
		DeadHunter.MODE_EXTREME = true;
		SaveLoadData.saveInt("mode_extreme", 1, alwaysapply: true);
		if (ismodeextremev2)
		{
			DeadHunter.MODE_EXTREMEv2 = true;
			SaveLoadData.saveInt("mode_extreme", 2, alwaysapply: true);
		}
	}

	/// <summary>
	/// In extreme mode, saves region 4 as unlocked if it is not saved yet.
	/// </summary>
	public static void activar_mapa4_updates()
	{
		if (DeadHunter.MODE_EXTREME && SaveLoadData.loadInt("region_unlocked_4", 0) == 0)
		{
			SaveLoadData.saveInt("region_unlocked_4", 1);
		}
	}
}
