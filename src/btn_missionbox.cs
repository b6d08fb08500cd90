/*
 * Drives one mission button in the mission list. Update runs every frame to hide or show the mode
 * unlock overlays and to toggle the button's BoxCollider. update_button refreshes the
 * daily-mission counter, the secondary-mission label, the colors and texts for the blocked,
 * selected, completed or plain state, and the sprite. Persistent state lives in SaveLoadData keys
 * built from the region number and in static fields on DeadHunter and LoadMission, which this
 * class both reads and writes.
 */
using UnityEngine;
using System;

public class btn_missionbox : MonoBehaviour {

	public GameObject modeUnlock1;
	public GameObject modeUnlock2;
	
	public bool button_blocked;
	public bool button_selected;
	public int number_region;
	public int type_mission;
	public int number_mission;
	public int number_total_missions;
	public tk2dSpriteCollectionData tk2dcollectiondata;
	public tk2dSprite btn_box_sprite;
	public tk2dSprite btn_box_highlighted_sprite;
	public GameObject btn_description;
	public tk2dTextMesh text_description;
	public tk2dTextMesh tipo_misionsecundaria;
	public tk2dTextMesh btn_actual_mission_number;
	public GameObject blocked_object;
	public GameObject selected_object;
	public int[] sprite_id;
	/// <summary>
	/// Alpha used for the dimmed text of a completed mission.
	/// </summary>
	private byte alphavalue=70;
	public Color32 color_blocked=new Color32(255, 255, 255, 90);
	public Color32 color_selected=new Color32(255, 255, 255, 255);
	public Color32 color_not_selected=new Color32(197, 197, 197, 255);
	public Color32 color_text_not_selected=new Color32(255, 255, 255, 70);
	public bool change_sprite_zombie;//  en los botones de la region 3
	public int[] sprite_id_zombies;
	public tk2dTextMesh zombienametext;//  en los botones de la region 3
	public tk2dTextMesh contador_tiempo;

	/// <summary>
	/// Start of the daily wait in seconds since 1970, compared against the current time in
	/// updatingTime.
	/// </summary>
	private int last_date;
	public int horas_last_played;
	public bool couldplay=false;
	public int tipo_de_mision_secundaria;
	
	void Start () {
	
	}



	/// <summary>
	/// The overlay blocks input: while it is shown the collider is disabled, so the button cannot
	/// be clicked. It is shown only for ggType 1 to 3 when the matching PlayerPrefs key is 0. An
	/// active blocked_object or any other ggType hides it.
	/// </summary>
	void Update () 
	{
		//hide and unblock mode buttons
		if(modeUnlock1) //if instance exist
		{
			if(blocked_object.activeSelf) 
			{ //if level is available
				modeUnlock1.SetActive(false);
				GetComponent<BoxCollider>().enabled = true;
			}
			else if(AdsManager.ggType==1 || AdsManager.ggType==2 || AdsManager.ggType==3) 
			{  
				if(PlayerPrefs.GetInt(AdsManager.modeUnlockString1)==0)  //find playerpref to see if level unlocked
				{
					modeUnlock1.SetActive(true);
					GetComponent<BoxCollider>().enabled = false;
				}
				else //if level has been unlocked
				{
					GetComponent<BoxCollider>().enabled = true;
					modeUnlock1.SetActive(false);
				}
			}
			else //if user bought game
			{
				GetComponent<BoxCollider>().enabled = true;
				modeUnlock1.SetActive(false);
			}
		}
		
		//same code :: they are 2 playerprefs to check if more than one level is active
		if(modeUnlock2)
		{
			// Same rules as modeUnlock1 but keyed on modeUnlockString2, so each overlay is
			// unlocked independently.
			if(blocked_object.activeSelf)
			{//if level is avaiable
				modeUnlock2.SetActive(false);
				GetComponent<BoxCollider>().enabled = true;
			}
			else if(AdsManager.ggType==1 || AdsManager.ggType==2 || AdsManager.ggType==3)
			{//if not purchased
				if(PlayerPrefs.GetInt(AdsManager.modeUnlockString2)==0)
				{  //find preferences for level unlocks
					modeUnlock2.SetActive(true);
					GetComponent<BoxCollider>().enabled = false;
				}
				else
				{
					modeUnlock2.SetActive(false);
					GetComponent<BoxCollider>().enabled = true;
				}	
			}
			else
			{//if user bought game
				GetComponent<BoxCollider>().enabled = true;
				modeUnlock2.SetActive(false);
			}
		}
	}
	
	
	/// <summary>
	/// Forwards a click on overlay 1 or 2 to the matching AdsManager handler; any other value does
	/// nothing.
	/// </summary>
	public void showModeUnlock(int i)
	{
		if(i==1)
		{
                AdsManager.instance.mode1ButtonClick();
		}
		else if(i==2)
		{
                AdsManager.instance.mode2ButtonClick();
		}
	}
	
	
	
	/// <summary>
	/// Order matters here. The daily block can clear button_selected before the state branches
	/// below pick colors, and the sprite section at the end may rewrite number_mission.
	/// </summary>
	public void update_button()
	{
		if(type_mission==4) //missiones daily en la region workshop
			{
				if(!button_blocked)
				{
	                // Reads the saved unlock flag for this region's daily mission; only the value
	                // 1 counts as playable.
	                couldplay=SaveLoadData.loadInt("couldplay_daily_"+number_region)==1;
					
					int partidas_jugadas_5_ult_tiempos=SaveLoadData.loadInt("partidasjugadas_"+LoadMission.mission_map);
					int last_partidasjugadas_hizo_intento=SaveLoadData.loadInt("last_partidasjugadas_"+LoadMission.mission_map);
					// Missions still to play before the daily unlocks. For example, a multiple of
					// 5 with 12 games played and 9 at the last attempt leaves 5-(12-9) = 2.
					int partidas_multiplo_daily=DeadHunter.partidas_multiplo_daily_weapons-(partidas_jugadas_5_ult_tiempos-last_partidasjugadas_hizo_intento);
	
					
					// Once unlocked the flag is saved, so the button stays playable on later calls
					// even if the count changes.
					if(partidas_multiplo_daily<=0 && !couldplay)
					{
						couldplay=true;
						SaveLoadData.saveInt("couldplay_daily_"+number_region,1);	
					}
					if(!couldplay) 
					{
						// A locked daily cannot stay selected, so it falls through to the
						// completed or plain branch below.
						button_selected=false;
						contador_tiempo.text=LoadLanguage.gettext("Available in")+" "+partidas_multiplo_daily+" "+LoadLanguage.gettext("missions");
	                    contador_tiempo.Commit();
					}
					else
					{
						contador_tiempo.text=LoadLanguage.gettext("Available Now");
	                    contador_tiempo.Commit();
					}
				}
				else
				{
					contador_tiempo.text=string.Empty;
	                contador_tiempo.Commit();
				}
			}// missiones daily en la region workshop
			
			// The label comes from the secondary type that LoadMission returns; values outside 0
			// to 3 leave the previous text in place.
			if(type_mission==3 && !button_blocked) //  información secundaria del boton en la lista de misiones
			{
				tipo_de_mision_secundaria=LoadMission.tipo3_mision_secundaria(number_region,3,number_mission);
				Debug.Log("tiop miosino secundaria:"+tipo_de_mision_secundaria);
                switch (tipo_de_mision_secundaria)
                {
					 case 0:
                        text_description.text = LoadLanguage.gettext("WHERE ARE THE ZOMBIES");
                        text_description.Commit();
                        break;
                    case 1:
                        text_description.text = LoadLanguage.gettext("HELICOPTER");
                        text_description.Commit();
                        break;

                    case 2:
                        text_description.text = LoadLanguage.gettext("PARTY ZOMBIE");
                        text_description.Commit();
                        break;

                    case 3:
                       

                        text_description.text = LoadLanguage.gettext("SPEEDY ZOMBIE");
                        text_description.Commit();
                        break;
                    
                }
			}

		// Branches are checked in priority order: blocked, then selected, then completed
		// (number_mission equals DeadHunter.nivel_id_completado), then any other available button.
		if(button_blocked)
		{ //establecer color de los botones, según tengan blocked, selected, o no
			selected_object.SetActive(false);
			btn_box_sprite.color=color_blocked;
			blocked_object.SetActive(true);
			btn_description.SetActive(false);
			btn_actual_mission_number.text=string.Empty;
			btn_actual_mission_number.Commit();
		}
		else if(button_selected)
		{
			selected_object.SetActive(true);
			btn_box_sprite.color=color_selected;
			blocked_object.SetActive(false);
			btn_description.SetActive(true);
			
			text_description.color=new Color32(255, 255, 255, 255);
			text_description.textureGradient=7;
			btn_actual_mission_number.color=new Color32(255, 255, 255, 255);
			btn_actual_mission_number.text=number_mission.ToString()+"/"+number_total_missions.ToString();
			btn_actual_mission_number.Commit();
			if(tipo_misionsecundaria)// toda la region excepto la misión de workshop, donde no existe
			{
				tipo_misionsecundaria.color=new Color32(255, 255, 255, 255);
				tipo_misionsecundaria.textureGradient=7;
			}
			
		}
		else if(number_mission==DeadHunter.nivel_id_completado)
		{//si el boton ya se ha jugado y completado, poner color texto dim, 
			selected_object.SetActive(false);
			btn_box_sprite.color=color_not_selected;
			blocked_object.SetActive(false);
			btn_description.SetActive(true);
			
			text_description.color=new Color32(255, 255, 255, alphavalue);
			text_description.textureGradient=5;	
			btn_actual_mission_number.color=new Color32(255, 255, 255, alphavalue);
			btn_actual_mission_number.text=LoadLanguage.gettext("COMPLETED");
			btn_actual_mission_number.Commit();
			
		}
		else
		{//cualquier boton disponible no seleccionado
			selected_object.SetActive(false);
			btn_box_sprite.color=color_not_selected;
			blocked_object.SetActive(false);	
			btn_description.SetActive(true);
			
			text_description.color=new Color32(255, 255, 255, 255);
			text_description.textureGradient=5;
			
			
			btn_actual_mission_number.color=new Color32(220, 220, 220, 200);
			btn_actual_mission_number.text=(number_mission).ToString()+"/"+(number_total_missions).ToString();
			btn_actual_mission_number.Commit();
			if(tipo_misionsecundaria)// toda la region excepto la misión de workshop, donde no existe
			{
				tipo_misionsecundaria.color=new Color32(255, 255, 255, 255);
				tipo_misionsecundaria.textureGradient=5; //coloca los colores de este textmesh con tk2dTextMeshTextLegible
			}
		}
		
		// Committed once here, after whichever branch ran has set its color.
		text_description.Commit();

		// Child text meshes copy the description color, so a completed button's alpha of 70 also
		// dims them.
		tk2dTextMesh[] texts_legible=text_description.GetComponentsInChildren<tk2dTextMesh>();
		foreach(tk2dTextMesh text_legible in texts_legible)
		{
			text_legible.color=text_description.color;
		}

		
		// cambiar sprites segun se seleccione:
		tk2dcollectiondata=btn_box_sprite.Collection;
		if(!change_sprite_zombie)
		{
			// The sprite name is built from region and mission type, so region 2 with type 3 gives
			// btn_missions_2_3. The same id goes to both the normal and the highlighted sprite.
			string sprite_name="btn_missions_"+number_region+"_"+type_mission;
			int spriteIndex = tk2dcollectiondata.GetSpriteIdByName(sprite_name);		
			btn_box_sprite.spriteId=spriteIndex;
			btn_box_highlighted_sprite.spriteId=spriteIndex;
		}//if(!change_sprite_zombie)
		else //solo en la region 3, las misiones de zombies especiales
		{
			if(number_mission!=0 && LoadMission.special_zombies_ID.Count>0) 
			{
				Debug.Log("boton zombie:  "+number_mission+" -  "+LoadMission.special_zombies_ID.Count);
				// A number_mission of 99 is replaced by the list count, so with four IDs it
				// becomes 4 and reads index 3 below. number_mission keeps the new value
				// afterwards.
				if(number_mission == 99)
				{
					number_mission = LoadMission.special_zombies_ID.Count;
				}
				// Mission numbers are 1-based against the ID list. The chosen ID also sets the
				// zombie allowed in the room and the name text.
				string sprite_name="btn_missions_z_"+LoadMission.special_zombies_ID[number_mission-1];
				DeadHunter.zombie_permitted_inRoom=LoadMission.special_zombies_ID[number_mission-1];
				int spriteIndex = btn_box_sprite.GetSpriteIdByName(sprite_name);		
				btn_box_sprite.spriteId=spriteIndex;
				btn_box_highlighted_sprite.spriteId=spriteIndex;
				zombienametext.text=ZombiesNames.NombreDelZombie(LoadMission.special_zombies_ID[number_mission-1]);
				zombienametext.Commit();
			}
			else if(LoadMission.special_zombies_ID.Count>0)
			{
				// Mission 0 shows the first special zombie's sprite without changing the room
				// zombie or the name.
				string sprite_name="btn_missions_z_"+LoadMission.special_zombies_ID[0];
				int spriteIndex = btn_box_sprite.GetSpriteIdByName(sprite_name);		
				btn_box_sprite.spriteId=spriteIndex;
				btn_box_highlighted_sprite.spriteId=spriteIndex;
			}
		}//else //solo en la region 3, las misiones de zombies especiales
	}
	
	
	/// <summary>
	/// Counts down to the next daily slot as hours:minutes:seconds. Once elapsed time passes
	/// DeadHunter.secondsNextDaily, it saves the current time, marks the daily playable and
	/// refreshes the button.
	/// </summary>
	void updatingTime () {
		long tiempo_transcurrido=0;
		long currentTimedays=convert_seconds(DateTime.Now);
		tiempo_transcurrido=currentTimedays-last_date;
		
		
		long tiempo_transcurrido_para_proximo=DeadHunter.secondsNextDaily-(currentTimedays-last_date);
		// For example, 3725 seconds left gives 1 hour, 2 minutes and 5 seconds, shown as 1:2:05
		// because only the seconds are zero-padded.
		int tiempo_transcurrido_horas_tofly=(int)tiempo_transcurrido_para_proximo/3600;
		int tiempo_transcurrido_minutos_tofly=((int)tiempo_transcurrido_para_proximo%3600)/60;
		int tiempo_transcurrido_segundos_tofly=((int)tiempo_transcurrido_para_proximo%3600)%60;
		
		string segundos_tiempo_transcurrido_tofly_string;
		if(tiempo_transcurrido_segundos_tofly<=9) {segundos_tiempo_transcurrido_tofly_string="0"+tiempo_transcurrido_segundos_tofly;}
		else {segundos_tiempo_transcurrido_tofly_string=string.Empty+tiempo_transcurrido_segundos_tofly;}
		
		if(tiempo_transcurrido_minutos_tofly<=0) {tiempo_transcurrido_minutos_tofly=0;}
		
		contador_tiempo.text=LoadLanguage.gettext("Available in")+" "+(string.Empty+tiempo_transcurrido_horas_tofly)+":"+(string.Empty+tiempo_transcurrido_minutos_tofly)
		+":"+segundos_tiempo_transcurrido_tofly_string;
		
		
		contador_tiempo.Commit();
		
		
		if(tiempo_transcurrido>DeadHunter.secondsNextDaily)
		{ //guardar nueva hora
			SaveLoadData.saveInt("last_daily_"+number_region,(int)ConvertTime.convert_seconds(DateTime.Now));
			SaveLoadData.saveInt("couldplay_daily_"+number_region,1);
			update_button();
		}
	}//updatingTime

	/// <summary>
	/// Whole seconds since 1970-01-01, built from the TimeSpan parts; fractions of a second are
	/// dropped.
	/// </summary>
	long convert_seconds(DateTime mytime)
	{   
		DateTime myDTsec=new DateTime(1970, 1, 1, 0, 0, 0, 0);
		TimeSpan ts1=mytime-myDTsec;  
		return (ts1.Days*86400)+(ts1.Hours*3600)+(ts1.Minutes*60)+ts1.Seconds;
	}		
}
