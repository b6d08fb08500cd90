/*
 * Shows the pre-mission briefing screen and hands control to gameplay when it closes. Awake swaps
 * the zombie camera for a broken-screen object on mission type 3. Start hides the gameplay UI and
 * player cameras, fills the title, description and reward texts from the static LoadMission state,
 * and enables the start button. startGame then cancels the camera-roaming timer, and half a second
 * later startGame2 restores both cameras, calls AutoFireCS.startgame and destroys this object.
 */
using UnityEngine;

public class UIGameInitialControl : MonoBehaviour
{
	public AutoFireCS autofire;
	private createmutantes	creamutantes;
	public GameObject CameraUI;
	public Camera CameraPlayer;
	public Transform camerarenderreference;
	public tk2dTextMesh description_mission_text;
	public tk2dTextMesh description_mission_text2;
	public tk2dTextMesh reward_mission_text;

	public RenderTexture myrt;

	private Transform		zombieseleccionado;
	public tk2dBaseSprite button_start;
	public BoxCollider button_start_collider;

	public GameObject cameraZombie;
	public GameObject BrokenScreen;

	public tk2dTextMesh title_region;

	public GameObject reward_obj;
	public GameObject record_obj;
	public bool isrecordvideo= false;
	public GameObject recordvideo_ON;
	public GameObject recordvideo_OFF;

	public tk2dSprite weather_sprite;

	private void Awake()
	{
		// Awake runs before Start, so on mission type 3 the broken-screen object has already
		// replaced the zombie camera when Start fills in the texts.
		if(LoadMission.mission_type == 3)
		{
			cameraZombie.SetActive(false);
			BrokenScreen.SetActive(true);
		}
	}

	// Use this for initialization
	void Start () {
		// These lookups expect the scene to hold an AutoFireCS, a createmutantes, a CameraGUI and
		// a CameraPlayer; the two cameras are switched off here and switched back on only in
		// startGame2.
		autofire = FindObjectOfType<AutoFireCS>().GetComponent<AutoFireCS>();
		creamutantes = FindObjectOfType<createmutantes>().GetComponent<createmutantes>();
		CameraUI =GameObject.Find("CameraGUI");
		CameraPlayer = GameObject.Find("CameraPlayer").GetComponent<Camera>();
		CameraUI.SetActive(false);
		CameraPlayer.enabled = false;

		string t_title ="";
		string t_description ="";
		int tipo =  LoadMission.mission_type;
		int mision_secundaria=0;

		// Builds the title and description for each mission type; a type outside 1 to 4 leaves
		// both as empty strings.
		switch(tipo)
		{
		case 1:


			t_title=LoadLanguage.gettext("DAY") + " " + LoadMission.number_mission;

			// More than one permitted human death selects the misiontext2 text instead of a kill
			// count. Otherwise an objective of 5 gives the KILL text, 5 and the ZOMBIESS text,
			// while exactly 1 uses the ONE ZOMBIE text.
			if(LoadMission.human_died_permitted >1){
				t_description = LoadLanguage.gettext("misiontext2");
			}
			else{
				if(LoadMission.mission_zombies_objetive !=1)
					t_description = LoadLanguage.gettext("KILL")+ " " + LoadMission.mission_zombies_objetive + " "  + LoadLanguage.gettext("ZOMBIESS");
				else
					t_description = LoadLanguage.gettext("KILL")+ " " + LoadLanguage.gettext("ONE ZOMBIE");
			}

			// TIEMPO
			weather_sprite.gameObject.SetActive(true);

			// Each known weather value maps to a fixed sprite id; any other value hides the
			// weather icon.
			switch (LoadMission.weather)
			{
			case "sunny":
				weather_sprite.spriteId=1;
				break;
			case "rain":
				weather_sprite.spriteId=0;
				break;
			case "night":
				weather_sprite.spriteId=2;
				break;
			default:
				weather_sprite.gameObject.SetActive(false);
				break;
			}





			break;
		case 2:
			t_title=LoadLanguage.gettext("SUPERZOMBIE'S DAY") + ": "+ ZombiesNames.NombreDelZombie(LoadMission.mission_id_superzombie);

			// A superzombie id of 0 still goes through the name lookup for the title but leaves
			// the description empty.
			if(LoadMission.mission_id_superzombie!=0)
				t_description = LoadLanguage.gettext("misiontext1");
			else
				t_description = "";
			break;
		case 3:

			mision_secundaria = LoadMission.tipo3_mision_secundaria(LoadMission.mission_map, tipo,LoadMission.number_mission);

			// A secondary mission id outside 0 to 3 leaves the title empty.
			switch(mision_secundaria)
			{
			case 0:
				t_title=LoadLanguage.gettext("WHERE ARE THE ZOMBIES");
				break;
			case 1:
				t_title=LoadLanguage.gettext("HELICOPTER");
				break;
			case 2:
				t_title=LoadLanguage.gettext("PARTY ZOMBIE");
				break;
			case 3:
				t_title=LoadLanguage.gettext("SPEEDY ZOMBIE");
				break;
			}

			if(LoadMission.mission_zombies_objetive !=1)
				t_description = LoadLanguage.gettext("KILL")+ " " + LoadMission.mission_zombies_objetive + " "  + LoadLanguage.gettext("ZOMBIESS");
			else
				t_description = LoadLanguage.gettext("KILL")+ " " + LoadLanguage.gettext("ONE ZOMBIE");

			break;
		case 4:

			// Weapon data is loaded only when not yet loaded, so arma_name is filled before it is
			// indexed by the mission's weapon id.
			if(!WeaponsManager.weapons_loaded)
				WeaponsManager.Load_armas();

			t_title=LoadLanguage.gettext("DAILY MISSION");
			t_description = WeaponsManager.arma_name[LoadMission.temporal_arma_cedida_id];
			break;
		}


		// Commit follows each text change so the tk2d text mesh is rebuilt with the new string.
		description_mission_text.text =t_title + "";
		description_mission_text.Commit();

		description_mission_text2.text =t_description + "";
		description_mission_text2.Commit();

		reward_mission_text.text = "" + LoadMission.mission_reward + "";
		reward_mission_text.Commit();


		// Expects at least one objective zombie, because index 0 is read when the count is 0 or 1.
		// With more, Random.Range excludes its upper bound, so any index from 0 to Count-1 can be
		// picked.
		if(creamutantes.zombiesObjetive.Count>1)
			zombieseleccionado = creamutantes.zombiesObjetive[Random.Range(0,creamutantes.zombiesObjetive.Count)].transform;
		else
			zombieseleccionado = creamutantes.zombiesObjetive[0].transform;


		// The button is dimmed to 0.2 alpha and made unclickable here, but activeButton at the end
		// of Start restores white and the collider, so it ends up clickable.
		button_start.color = new Color(1,1,1,0.2f);
		button_start_collider.enabled = false;


		title_region.text = LoadMission.actual_map_title;
		title_region.Commit();

		// MODO MISION LOCAL MUY IMPORTANTE
		if(DeadHunter.MODE_TEST_LOCALMISSION && ServerMaps.local_map_selected!=null)
		{
			title_region.text= ServerMaps.local_map_selected.description.ToUpper();
			title_region.Commit();

			if(!ServerMaps.local_map_selected.istestedOK && !ServerMaps.local_map_selected.iscreatedbyuser){
				reward_mission_text.text = "" + ServerMaps.local_map_selected.difficult + "";
				reward_mission_text.Commit();
			}else{
				reward_obj.SetActive(false);
			}

		}
		activeButton();

		// The record option stays visible only when DeadHunter.show_everyplay is set.
		if(!DeadHunter.show_everyplay)
			record_obj.SetActive(false);
	}

	/// <summary>
	/// Flips isrecordvideo and keeps exactly one of the ON and OFF indicator objects active to
	/// match it.
	/// </summary>
	void press_record()
	{
		if(isrecordvideo)
		{
			recordvideo_OFF.SetActive(true);
			recordvideo_ON.SetActive(false);

			isrecordvideo = false;
		}
		else
		{
			recordvideo_OFF.SetActive(false);
			recordvideo_ON.SetActive(true);
			isrecordvideo = true;
		}
	}

	void activeButton()
	{
		button_start.color = Color.white;
		button_start_collider.enabled = true;
	}
	
	/// <summary>
	/// Moves the render reference to a random objective zombie, then reschedules itself after 1.5
	/// to 3.5 seconds until startGame cancels it.
	/// </summary>
	void update_cam()
	{
		camerarenderreference.position = creamutantes.zombiesObjetive[Random.Range(0,creamutantes.zombiesObjetive.Count)].transform.position;
		Invoke("update_cam", Random.Range(1.5f,3.5f));

	}

	void Update()
	{
	}

	/// <summary>
	/// The camera timer is cancelled first so it cannot move the render reference once the briefing
	/// ends. Both branches wait 0.5 s before startGame2; the CameraBlack branch also sends it
	/// activar, without requiring a receiver.
	/// </summary>
	void startGame()
	{
		CancelInvoke("update_cam");

		float t_wait =0.5f;

		GameObject CameraBlack =GameObject.Find("CameraBlack");

		if(CameraBlack !=null)
		{
			CameraBlack.SendMessage("activar", SendMessageOptions.DontRequireReceiver);
			Invoke("startGame2", t_wait);
		}
		else
		{
			Invoke("startGame2", t_wait);
		}
	}

	void startGame2()
	{

		// Undoes the camera switch-off from Start before gameplay begins.
		CameraUI.SetActive(true);
		CameraPlayer.enabled = true;


		autofire.startgame();

		Destroy(gameObject);
	}



}
