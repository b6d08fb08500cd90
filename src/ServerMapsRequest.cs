/*
 * Drives the local level browser. Start prepares a scene loader, rescans the local mission folder,
 * builds one list item per stored map and shows either the tutorial or the main panel. Selecting a
 * map fills the description panel and decides which button set (local, downloaded or example) or
 * lock notice to show. It goes by region unlocks, permitted superzombies and an unlock-all flag.
 * Play, edit and create set the DeadHunter mode flags, load the mission into LoadMission and
 * change scene through the loader, or through Unity's async loader when no loader exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System;
using System.Text;

public class ServerMapsRequest : MonoBehaviour
{
		private ui_loading_scene myloader;
		/// <summary>
		/// -1 means no tag filter; 0 to 3 index into tagsbase.
		/// </summary>
		public int tagFiltered=-1;

		public tk2dUIScrollableArea scrollableArea;

		public GameObject mission_template;
		public GameObject mission_create;

		public Transform content_list;
		/// <summary>
		/// These three lists are rebuilt together by loadMissions and share indices: entry i of
		/// each belongs to the same shown map.
		/// </summary>
		public List<ServerMaps.mapainfo> local_mapainfos;
		public List<localmission_info> localmission_infos;
		public List<GameObject> mission_objs;
		

		public ServerMaps.mapainfo local_mapainfo_selected;//mapa seleccionado
		public GameObject description_mission;

		public tk2dSprite selectedlevel_regionicon;
		public tk2dTextMesh selectedlevel_name;
		public tk2dTextMesh selectedlevel_region;
		public tk2dTextMesh selectedlevel_description;
		public tk2dTextMesh selectedlevel_mode;
		public GameObject selectedlevel_helicoptero;
		public GameObject reward_obj;
		public tk2dTextMesh reward_text;
		public GameObject ui_completed_obj;

		public GameObject btns_local;
		public GameObject btns_external;

		public GameObject ui_locked;
		public GameObject ui_locked_superzombie;

		public GameObject btn_example;


		private AsyncOperation async;
		private bool pressplay;
		/// <summary>
		/// True only when the saved "editorplus" string is "Z". It bypasses both the region lock
		/// and the superzombie lock in select_local_map.
		/// </summary>
		private bool unlockall;


		public tk2dBaseSprite[] tagsbase;

		public GameObject tutorial_obj;
		public GameObject main_obj;

		public tk2dTextMesh lockedzombies_text;

		void Start(){
				DeadHunter.ultima_pantalla_visitada="EditorMenu Screen";

		  	DeadHunter.is_ui_window_opened=false;
				// Reuses a loader already in the scene, or creates one from Resources, so later
				// scene changes can go through it.
				myloader=GameObject.FindObjectOfType<ui_loading_scene>();
				if(!myloader){
							GameObject myloader2=(GameObject)Instantiate(Resources.Load("Prefabs/UI_LOADING_SCENE"));
							myloader=myloader2.GetComponent<ui_loading_scene>();
				}

				String editorplus=PlayerPrefs.GetString("editorplus","A");
				if(editorplus=="Z"){
						unlockall=true;
				}

				// Order matters: region names must be loaded before select_local_map reads
				// maps_titles, and the folder must be scanned before loadMissions reads
				// local_maps.
				SaveMissions.checkpath();
				LoadMission.load_regions_names();
				ServerMaps.getFilesfromLocalFolder();
				loadMissions();

				if(DeadHunter.downloadFromURL && DeadHunter.URLLevel!=string.Empty){
						open_download_ui();
				}

				// When returning from a test, the tested map is selected, TestScene is cleared so
				// this runs once, and the share window opens.
				if(DeadHunter.TestScene!=string.Empty){
						for(int i=0;i<local_mapainfos.Count;i++){
								if(local_mapainfos[i].path==DeadHunter.TestScene){
										select_local_map(local_mapainfos[i]);
										DeadHunter.TestScene=string.Empty;
										share_local_mission();
										break;
								}
						}
				}

				// hidetutEditor equal to 1 shows the main panel; any other value, including the
				// default 0, shows the tutorial.
				bool mytutorial=(PlayerPrefs.GetInt("hidetutEditor",0)==1);
				if(mytutorial){
						main_obj.SetActive(true);
						tutorial_obj.SetActive(false);
				}else{
						main_obj.SetActive(false);
						tutorial_obj.SetActive(true);
				}


				ServerMaps.Load_ZombiesFile();
		}

		void show_tutorial(){
				string ln_name=LoadLanguage.gettext("TUTORIAL");
				string mydeviceid=SystemInfo.deviceUniqueIdentifier;
				if(mydeviceid.Length>5){
						mydeviceid=mydeviceid.Substring(0,5);
				}
				// The saved counter is incremented on every call and padded to three digits, then
				// joined with up to five characters of the device id. For example, counter 7 with
				// an id starting "ABCDEFG" gives "007ABCDE"; from 100 on there is no padding.
				int localcountering=PlayerPrefs.GetInt("localcountermap",0);
				localcountering++;
				PlayerPrefs.SetInt("localcountermap",localcountering);

				string index=localcountering + string.Empty;
				if(localcountering<10){
						index="00"+localcountering;
				}else if(localcountering<100){
						index="0"+localcountering;
				}
				string mypath=index + string.Empty+mydeviceid;
				ServerMaps.create_empty_local_mision(mypath,mydeviceid,ln_name,1,50,0);
				// The empty mission is created first and then the editor scene is opened for it.
				create_new_local_mission();
		}

		void filterByTag_0(){
				filterByTag(0);
		}

		void filterByTag_1(){
				filterByTag(1);
		}

		void filterByTag_2(){
				filterByTag(2);
		}

		void filterByTag_3(){
				filterByTag(3);
		}


		/// <summary>
		/// Pressing the active tag again clears the filter. For example, with filter 2, pressing 2
		/// sets -1, while pressing 1 sets 1. tagsbase needs at least four entries for
		/// filterByTag_3.
		/// </summary>
		public void filterByTag(int tagSelected){
				if(tagFiltered!=tagSelected){
						tagFiltered=tagSelected;
				}else{
						tagFiltered=-1;
				}

				// All tag sprites are dimmed first, then only the active one is drawn at full
				// colour.
				foreach(tk2dBaseSprite tagselem in tagsbase){
						tagselem.color=new Color32(0,0,0,132);
				}
				if(tagFiltered!=-1){
						tagsbase[tagFiltered].color=new Color32(255,255,255,255);
				}

				//filtro del mapa destruir las imagenes
				foreach(GameObject localmissiononobj in mission_objs){
						Destroy(localmissiononobj);
				}
				Debug.Log("Filter by:"+tagFiltered);
				loadMissions();
		}



		private void loadMissions(){
				description_mission.SetActive(false);
				int fake_index=0;
				local_mapainfos=new List<ServerMaps.mapainfo>();
				localmission_infos=new List<localmission_info>();
				mission_objs=new List<GameObject>();

				foreach(ServerMaps.mapainfo imap in ServerMaps.local_maps){
						// Null map entries are skipped and take no slot in the list.
						if(imap!=null){
								//filtro de tags
								Debug.Log("mapa local filter:"+imap.tagtype);
								if(tagFiltered==-1 || imap.tagtype==tagFiltered){
										// The template stays inactive after the first build, so
										// each clone is activated explicitly. Items sit 35 units
										// apart on x, counted only over maps that pass the filter.
										GameObject obj=Instantiate(mission_template, mission_template.transform.position+new Vector3(35*fake_index,0,0), Quaternion.identity) as GameObject;
										obj.SetActive(true);
										localmission_info mi=obj.GetComponent<localmission_info>();
										mi.mymapainfo=imap;
										mi.update_info();
										obj.transform.parent=content_list;
										local_mapainfos.Add(imap);
										localmission_infos.Add(mi);
										mission_objs.Add(obj);
										fake_index++;
								}
						}
				}
				mission_template.SetActive(false);

				// Scroll length is 50 per shown item plus 70, so 4 items give 270; the scroll
				// position resets to the start.
				scrollableArea.ContentLength=fake_index*50+70;
				scrollableArea.SetScrollPercentWithoutEvent(0);
		}

		public void select_local_map(ServerMaps.mapainfo mymapa){
				local_mapainfo_selected=mymapa;
				ServerMaps.local_map_selected=mymapa;
				// Every list item is cleared of selection and redrawn before the new map is shown.
				foreach(localmission_info obj in localmission_infos){
						obj.isselected=false;
						obj.update_info();
				}

				description_mission.SetActive(true);
				selectedlevel_name.text=mymapa.description;
				selectedlevel_name.Commit();

				string myiconname="btn_editmissions_"+mymapa.region;
				int spriteid=selectedlevel_regionicon.GetSpriteIdByName(myiconname);
				selectedlevel_regionicon.spriteId=spriteid;

				// Regions are numbered from 1, so region N uses maps_titles[N-1].
				selectedlevel_region.text=LoadMission.maps_titles[mymapa.region-1]+string.Empty;
				selectedlevel_region.Commit();

				string myzombies_reached=(mymapa.zombies!=1?mymapa.zombies+" "+ LoadLanguage.gettext("zombies"):LoadLanguage.gettext("one zombie"));
				string myhumans_reached=(mymapa.humans!=1?mymapa.humans+" "+ LoadLanguage.gettext("humans die"):LoadLanguage.gettext("a human dies"));
				selectedlevel_description.text=LoadLanguage.gettext("Kill") + " "+ myzombies_reached +" "+ string.Empty + " "+ string.Empty + string.Empty;
				selectedlevel_description.Commit();

				selectedlevel_mode.text=	ServerMaps.modefrommission(mymapa.difficult);
				selectedlevel_mode.Commit();

				//search helicopter
				Debug.Log("helicoptr:"+mymapa.helicopter);
				if(mymapa.helicopter>0){
						 selectedlevel_helicoptero.SetActive(true);
				}else{
						selectedlevel_helicoptero.SetActive(false);
				}


				if(mymapa.istestedOK){
						ui_completed_obj.SetActive(true);
						reward_obj.SetActive(false);
				}else{
						ui_completed_obj.SetActive(false);
						if(!mymapa.iscreatedbyuser){
								reward_obj.SetActive(true);
								// The reward shows the map's difficult value, and only for maps
								// neither tested OK nor created by the user.
								reward_text.text=mymapa.difficult + string.Empty;
								reward_text.Commit();
						}else{
								reward_obj.SetActive(false);
						}
				}

				Debug.Log("region unlocked "+mymapa.region+" --> "+SaveLoadData.loadInt("region_unlocked_"+mymapa.region, 0));
				// Region 1 is never locked. Other regions stay locked until region_unlocked_N is
				// non-zero, unless unlockall is set. A locked map hides all three button sets.
				if(SaveLoadData.loadInt("region_unlocked_"+mymapa.region, 0)==0 && mymapa.region!=1 && !unlockall){
						ui_locked.SetActive(true);
						btns_local.SetActive(false);
						btns_external.SetActive(false);
						ui_locked_superzombie.SetActive(false);

						btn_example.SetActive(false);


				}else{
						ui_locked.SetActive(false);
						//ZOMBIES BLOQUED
						if(mymapa.hasZombiesBlocked && !unlockall){
								string alllockedzs=string.Empty;
								// Collects the names of included superzombies that are not in
								// superzombies_permitted; any such zombie blocks play and hides
								// every button set.
								foreach(int superzombie in mymapa.superzombies_included){
										if(!ServerMaps.superzombies_permitted.Contains(superzombie)){
												int pos=ServerMaps.list_zombies_id.IndexOf(superzombie);
												// A zombie missing from the list (-1) has no name to show.
												if(pos!=-1){
														string superzombiename=ServerMaps.list_zombies_names[pos];
														alllockedzs=alllockedzs+superzombiename+" ";
														Debug.Log("zombies bloqueados:"+superzombiename);//nombre
												}
										}
								}
								lockedzombies_text.text=LoadLanguage.gettext("CONTAINS A SUPERZOMBIE LOCKED")+":"+alllockedzs;
								lockedzombies_text.Commit();
								ui_locked_superzombie.SetActive(true);
								btns_local.SetActive(false);
								btns_external.SetActive(false);

								btn_example.SetActive(false);
						}else{
								ui_locked_superzombie.SetActive(false);
								// Downloaded maps get the external buttons, maps whose id_user is
								// "example" get only the example button, and all others get the
								// local buttons.
								if(mymapa.isdownloaded){
										btns_local.SetActive(false);
										btns_external.SetActive(true);

										btn_example.SetActive(false);
								}else{
										if(mymapa.id_user!="example"){
												btns_local.SetActive(true);
												btns_external.SetActive(false);

												btn_example.SetActive(false);
										}else{
												btns_local.SetActive(false);
												btns_external.SetActive(false);

												btn_example.SetActive(true);
										}
								}
						}
				}
		}

		void Update(){

		}

		void open_create_ui() {
			GameObject win=(GameObject)Instantiate(Resources.Load("Prefabs/ui_create_level"));
		}
		void open_download_ui() {
			GameObject win=(GameObject)Instantiate(Resources.Load("Prefabs/ui_download_level"));
		}

		
		public void create_new_local_mission() {
			// Opens the editor scene already named in LoadMission.scenename without loading a
			// mission file.
			DeadHunter.MODE_LEVEL_LOCAL_EDITOR=true;
			DeadHunter.MODE_TEST_LOCALMISSION=false;
				Debug.Log("create new local mission in:"+LoadMission.scenename);
				if(myloader){
						myloader.LoadScene(LoadMission.scenename);
				}else{
						async=Application.LoadLevelAsync(LoadMission.scenename);
				}
		}
		public void edit_local_mission() {
				if(local_mapainfo_selected==null){
						return;
				}
				// Editing sets the local-editor flag and clears the test flag; play_local_mission
				// sets the opposite pair.
				DeadHunter.MODE_LEVEL_LOCAL_EDITOR=true;
				DeadHunter.MODE_TEST_LOCALMISSION=false;

				ServerMaps.carga_local_mision_inLoadMission(local_mapainfo_selected.path,local_mapainfo_selected.region);
				if(myloader){
						myloader.LoadScene(LoadMission.scenename);
				}else{
						async=Application.LoadLevelAsync(LoadMission.scenename);
				}
		}

		public void play_external_mission() {
				HeartsControl myhearts= FindObjectOfType<HeartsControl>().GetComponent<HeartsControl>();
				// Playing costs one heart. pressplay is not reset in this class, so later presses
				// do nothing until the scene changes; presstoplay on HeartsControl blocks the same
				// way. With no hearts the energy offer opens instead.
				if(!myhearts.presstoplay){
						if(myhearts.actual_hearts>0){
								if(!pressplay){
										pressplay=true;
										myhearts.presstoplay=true;
										myhearts.delete_heart();
										Invoke("play_local_mission",0.1f);
										// The open-window flag set here also makes go_back do
										// nothing until the scene changes.
										DeadHunter.is_ui_window_opened=true;
								}
						}else{
								myhearts.show_more_energy();
						}
				}
		}

		public void play_local_mission() {
				if(local_mapainfo_selected==null){
						return;
				}

				DeadHunter.MODE_TEST_LOCALMISSION=true;
				DeadHunter.MODE_LEVEL_LOCAL_EDITOR=false;

				ServerMaps.carga_local_mision_inLoadMission(local_mapainfo_selected.path,local_mapainfo_selected.region);
				if(myloader){
						myloader.LoadScene(LoadMission.scenename);
				}else{
						async=Application.LoadLevelAsync(LoadMission.scenename);
				}
		}

		public void share_local_mission(){
				GameObject win=(GameObject)Instantiate(Resources.Load("Prefabs/ui_share_level"));
		}
		public void delete_local_mission(ServerMaps.mapainfo mymapa){
				ServerMaps.delete_local_mission(mymapa.path);
				Debug.Log("archivo borrado");

				// After the file is deleted, the folder is rescanned and the list rebuilt in the
				// same order as in Start.
				mission_template.SetActive(true);

				//filtro del mapa destruir las imagenes
				foreach(localmission_info obj in localmission_infos){
						Destroy(obj.gameObject);
				}


				SaveMissions.checkpath();
				LoadMission.load_regions_names();

				ServerMaps.getFilesfromLocalFolder();
				loadMissions();
		}


		IEnumerator Load()
		{
				yield return async;
		}


		public void go_back(){
				if(DeadHunter.is_ui_window_opened){
						return;
				}
		  SceneManager.LoadScene("missions");
		}
}
