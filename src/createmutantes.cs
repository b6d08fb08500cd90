/*
 * Builds and runs one mission scene. On Start it loads mission data into the static LoadMission
 * tables for the active game mode and gathers the spawn point transforms. It then instantiates one
 * person per table row at its spawn and applies weather-specific lightmaps, materials and ambient
 * audio. Persons are split into zombie and human lists kept index-aligned (PersonControl2 and
 * Transform at the same index), and each human gets a warning marker and an orientation marker at
 * that same index. A repeating detector, started one second after Start, checks human–zombie
 * distances every 0.1 s and places those markers on screen, with a matching pass for dogs. The
 * public methods spread freeze, slow-motion, radar and material changes over every created person,
 * dog and scene animation, and findejuego stops the zombies and the detectors.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Inspector fields supply prefabs, per-weather lightmap, sky and water sets, audio clips, and the
/// scene's Animator and Animation objects. The runtime lists below are rebuilt from scratch by
/// start_paso2.
/// </summary>
public class createmutantes : MonoBehaviour
{
    public GameObject CameraGUIinicial;
    public GameObject CameraBlackPrefab;
    public GameObject camara_ui_initial_action_prefab;
    public GameObject camara_ui_initial_action_obj;
    public AutoFireCS autofirecs;
    public bool updateLightMap;
    public Transform[] spawns;
    int lastspawn = -1;
    GameObject spawnContainer;
    int counter;
    /// <summary>
    /// Holds the person most recently instantiated by generapersons; it is cleared before each
    /// creation.
    /// </summary>
    GameObject newperson;
    /// <summary>
    /// Set once by findejuego. After that, UpdatingDetector runs one last pass and cancels itself,
    /// and radar_human and radar_dog force every warning off.
    /// </summary>
    bool isfindejuego;

    /// <summary>
    /// Map, mission type and mission number passed to carga_mision when the selected map or mission
    /// type is 0.
    /// </summary>
    public int[] nivel_especifico = { 1, 1, 1 };

    /// <summary>
    /// generapersons adds to zombiesPersonControl and zombiestr together, and to humanPersonControl
    /// and humanstr together, so index i of each pair refers to the same person; the distance loops
    /// depend on this.
    /// </summary>
    public List<PersonControl2> zombiesPersonControl;
    public List<PersonControl2> humanPersonControl; //people to control the other humans

    public List<Transform> humanstr;  //list of all humans in this mission
    public List<Transform> zombiestr; //list of all zombies in this mission
    public List<Transform> dogstr; //listado de todos los perros creados en esta mision

    /// <summary>
    /// Every person whose isobjetive is 1, whether zombie or human.
    /// </summary>
    public List<PersonControl2> zombiesObjetive;

    public bool has_animator_objects;
    public Animator[] Animator_objects;
    public bool has_animation_objects;
    public Animation[] Animation_object;

    public GameObject warnings_template;
    /// <summary>
    /// One warning per human at the same index as humanstr. warnings_orientations and
    /// warnings_orientations_w hold the Transform and the warning component of that human's
    /// orientation marker.
    /// </summary>
    public List<warning> human_warnings;
    public GameObject warning_orientation;
    public List<Transform> warnings_orientations;
    public List<warning> warnings_orientations_w;
    public GameObject warning_dog_template;
    /// <summary>
    /// Filled only by create_dog_warning. radar_dog reads it, and both dog orientation lists, at
    /// the same index as dogstr.
    /// </summary>
    public List<warning> dogs_warnings;
    public List<dogControl> dogs_controls;
    public GameObject dog_warning_orientation;
    public List<Transform> dogs_warnings_orientations;
    public List<warning> dogs_warnings_orientations_w;
    /// <summary>
    /// When false, the detectors pass a false activation for every human and dog, so no warning can
    /// switch on.
    /// </summary>
    public bool warnings_activados = true;

    /// <summary>
    /// change_lightmap indexes this array, lightprobes, lightBGColor, lightSkytexture and
    /// WaterTextures with 0 for sunny, 1 for night and 2 for rain.
    /// </summary>
    public Texture2D[] lightmaptexture;
    public LightProbes[] lightprobes;
    /// <summary>
    /// A single-element array that change_lightmap refills and hands to LightmapSettings as the
    /// scene's only lightmap.
    /// </summary>
    LightmapData[] lightmapdata = new LightmapData[1];
    public Material lightBGMaterial;
    public Color[] lightBGColor;
    public Material lightSkyMaterial;
    public Texture[] lightSkytexture;

    public GameObject[] activeAtNight;
    public GameObject[] activeAtRain;
    public GameObject rain;
    public GameObject sunflare;

    public Material WaterMaterial;
    public Texture[] WaterTextures;

    public GameObject boxhelp_prefab;
    public AudioSource myaudio;
    public AudioClip[] clips_action;
    public AudioClip[] clips_normal;
    public AudioClip[] clips_mistery;
    public AudioSource ambientfxsounds;
    public AudioClip clip_sunny;
    public AudioClip clip_night;
    public AudioClip clip_rain;

    /// <summary>
    /// Estimated seconds for each non-human person to reach its target, sorted ascending by the
    /// create_zombies_* methods.
    /// </summary>
    public List<float> zombies_tiempo_objetivo; //tiempo en llegar al objetivo la persona
    public List<float> zombies_tiempo_diferencias;

    /// <summary>
    /// Set when the earliest estimated arrival is under 20 s and there is more than one estimate.
    /// </summary>
    bool primer_zombie_pronto; //si el primer zombie esta a pocos segundos de distancia
    /// <summary>
    /// Number of neighbouring arrival estimates less than 3 s apart; create_zombies_times adds to
    /// it without clearing it first.
    /// </summary>
    int zombies_dificiles;
    float zombies_dificiles_porcentaje;
    /// <summary>
    /// Depth used with the UI camera's ScreenToWorldPoint for warning placement: the crosshair's
    /// local z plus 5, captured in Awake.
    /// </summary>
    float zpos;
    bool activadoinitialhelps;
    /// <summary>
    /// boolfreezeAllAnimations guards the person/dog freeze pair and boolfreezeSceneAnimations
    /// guards the scene freeze pair, so repeated freeze or unfreeze calls are no-ops and the two
    /// can be toggled independently.
    /// </summary>
    bool boolfreezeAllAnimations;
    bool boolfreezeSceneAnimations;
    ParticleSystem myrainparticles;
    public Material arboles_material;
    public GameObject HelicopterMaster;
    public GameObject CarControllerMaster;

    /// <summary>
    /// Set by create_zombies_MAX_time to the largest estimated arrival time.
    /// </summary>
    public float MaxTimeMission; //MAximo tiempo de la mision

    /// <summary>
    /// Estimates each non-human person's arrival time and the spacing between arrivals. The route
    /// runs start spawn, any non-zero intermediate waypoints, then the objective. Its length is
    /// divided by 1.1 times the initial speed, the three wait times and both start delays are
    /// added, and 2.5 s more is added for type 1. Example: legs of 10 m and 12 m at speed 2 give
    /// 22/2.2 = 10 s; waits 1, 0, 0 and delays 2 and 1 make 14 s, or 16.5 s for type 1.
    /// </summary>
    void create_zombies_times()
    {
        zombies_tiempo_objetivo = new List<float>();
        for (int f = 0; f < LoadMission.person_initial_position.Count; f++)
        {
            if (LoadMission.person_type_human[f] != 0)
            {
                List<Vector3> ruta = new List<Vector3>();
                // Spawn id 0 means "none" for waypoints and objective, so spawn 0 can only serve
                // as a starting point.
                ruta.Add(spawns[LoadMission.person_initial_position[f]].position);
                if (LoadMission.waypoint_intermedio_1[f] != 0)
                    ruta.Add(spawns[LoadMission.waypoint_intermedio_1[f]].position);
                if (LoadMission.waypoint_intermedio_2[f] != 0)
                    ruta.Add(spawns[LoadMission.waypoint_intermedio_2[f]].position);
                if (LoadMission.waypoint_intermedio_3[f] != 0)
                    ruta.Add(spawns[LoadMission.waypoint_intermedio_3[f]].position);
                if (LoadMission.person_objetive_position[f] != 0)
                    ruta.Add(spawns[LoadMission.person_objetive_position[f]].position);

                float distancia = 0;
                // A route with only the start point leaves distancia at 0.
                for (int i = 0; i < ruta.Count - 1; i++)
                    distancia = distancia + Vector3.Distance(ruta[i], ruta[i + 1]);

                float tiempo = 0;
                if (LoadMission.initial_speed[f] != 0)
                {
                    tiempo = tiempo + (distancia / (LoadMission.initial_speed[f] * 1.1f));
                    tiempo = tiempo + LoadMission.waittimes0[f] + LoadMission.waittimes1[f] + LoadMission.waittimes2[f] + LoadMission.start_to_up[f] + LoadMission.start_to_walk[f];
                    if (LoadMission.person_type_human[f] == 1)
                        tiempo = tiempo + 2.5f;
                }
                else
                {
                    // A stationary person gets 1000 s, which pushes it to the end of the sorted
                    // list and away from the real arrivals.
                    tiempo = tiempo + 1000;
                }
                zombies_tiempo_objetivo.Add(tiempo);

                Debug.Log("zombie" + f + " distancia: " + distancia + " tiempo: " + tiempo);
            }
        }
        // Sorting makes each difference below the gap between consecutive arrivals. Times 5, 7 and
        // 15 give gaps 2 and 8, so one gap counts as difficult.
        zombies_tiempo_objetivo.Sort();
        zombies_tiempo_diferencias = new List<float>();
        if (zombies_tiempo_objetivo.Count > 1)
        {
            for (int i = 0; i < zombies_tiempo_objetivo.Count - 1; i++)
            {
                float dif = zombies_tiempo_objetivo[i + 1] - zombies_tiempo_objetivo[i];
                zombies_tiempo_diferencias.Add(dif);

                if (dif < 3.0f)
                    zombies_dificiles++;
            }

            if (zombies_tiempo_objetivo[0] < 20)
                primer_zombie_pronto = true;
        }
        // A fraction rather than a percentage: 1 difficult gap among 3 times gives about 0.33.
        zombies_dificiles_porcentaje = (float)zombies_dificiles / (float)zombies_tiempo_objetivo.Count;

        Debug.Log("ZOMBIES DIFICILES:" + zombies_dificiles + " " + zombies_dificiles_porcentaje + "%   Primer_zombie_pronto:" + primer_zombie_pronto);
    }

    /// <summary>
    /// Uses the same route and time estimate as create_zombies_times, but a stationary person
    /// counts as 50 s instead of 1000. After sorting, the last entry is the maximum and becomes
    /// MaxTimeMission.
    /// </summary>
    void create_zombies_MAX_time()
    {
        zombies_tiempo_objetivo = new List<float>();
        for (int f = 0; f < LoadMission.person_initial_position.Count; f++)
        {
            if (LoadMission.person_type_human[f] != 0)
            {
                List<Vector3> ruta = new List<Vector3>();
                ruta.Add(spawns[LoadMission.person_initial_position[f]].position);
                if (LoadMission.waypoint_intermedio_1[f] != 0)
                    ruta.Add(spawns[LoadMission.waypoint_intermedio_1[f]].position);
                if (LoadMission.waypoint_intermedio_2[f] != 0)
                    ruta.Add(spawns[LoadMission.waypoint_intermedio_2[f]].position);
                if (LoadMission.waypoint_intermedio_3[f] != 0)
                    ruta.Add(spawns[LoadMission.waypoint_intermedio_3[f]].position);
                if (LoadMission.person_objetive_position[f] != 0)
                    ruta.Add(spawns[LoadMission.person_objetive_position[f]].position);

                float distancia = 0;
                for (int i = 0; i < ruta.Count - 1; i++)
                    distancia = distancia + Vector3.Distance(ruta[i], ruta[i + 1]);

                float tiempo = 0;
                if (LoadMission.initial_speed[f] != 0)
                {
                    tiempo = tiempo + (distancia / (LoadMission.initial_speed[f] * 1.1f));
                    tiempo = tiempo + LoadMission.waittimes0[f] + LoadMission.waittimes1[f] + LoadMission.waittimes2[f] + LoadMission.start_to_up[f] + LoadMission.start_to_walk[f];
                    if (LoadMission.person_type_human[f] == 1)
                        tiempo = tiempo + 2.5f;
                }
                else
                {
                    tiempo = tiempo + 50.0f;
                }
                zombies_tiempo_objetivo.Add(tiempo);
            }
        }
        zombies_tiempo_objetivo.Sort();
        MaxTimeMission = zombies_tiempo_objetivo[zombies_tiempo_objetivo.Count - 1];
    }

    /// <summary>
    /// Chooses lightmap index 0, 1 or 2 from LoadMission.weather; an unrecognised value keeps index
    /// 0. It then applies the matching lightmap, probes, background colour, sky and water textures,
    /// and tree tint. Rain is switched off first so that a non-rain weather never inherits it.
    /// </summary>
    public void change_lightmap()
    {
        int lightmapselected = 0;

        if (rain && rain.activeSelf)
            rain.SetActive(false);

        switch (LoadMission.weather)
        {
            case "sunny":
                lightmapselected = 0;
                break;
            case "night":       
                // At the lowest quality setting the night and rain extras stay off, but the night
                // or rain lightmap set is still applied below.
                if (DeadHunter.resolucion != DeadHunter.calidad.lowest)
                {
                    foreach (GameObject ob in activeAtNight)
                        ob.SetActive(true);
                }

                lightmapselected = 1;
                sunflare.SetActive(false);
                break;
            case "rain":
                lightmapselected = 2;
                if (DeadHunter.resolucion != DeadHunter.calidad.lowest && rain != null)
                {
                    rain.SetActive(true);
                    foreach(GameObject ob in activeAtRain)
                        ob.SetActive(true);
                }
                sunflare.SetActive(false);
                break;
        }

        // A new LightmapData is built on each call, and the array is then assigned to
        // LightmapSettings.lightmaps so the change takes effect.
        lightmapdata[0] = new LightmapData();
        lightmapdata[0].lightmapColor = lightmaptexture[lightmapselected];
        LightmapSettings.lightProbes = lightprobes[lightmapselected];
        LightmapSettings.lightmaps = lightmapdata;

        lightBGMaterial.color = lightBGColor[lightmapselected];
        lightSkyMaterial.SetTexture("_MainTex", lightSkytexture[lightmapselected]);      

        if (WaterMaterial)
            WaterMaterial.SetTexture("_MainTex", WaterTextures[lightmapselected]);

        if(arboles_material)
        {
            // Trees are tinted darker grey for night and rain (56) than for sunny (116).
            switch (LoadMission.weather)
            {
                case "sunny":
                    arboles_material.SetColor("_Color", new Color32(116, 116, 116, 255));
                    break;
                case "night":
                    arboles_material.SetColor("_Color", new Color32(56, 56, 56, 255));
                    break;
                case "rain":
                    arboles_material.SetColor("_Color", new Color32(56, 56, 56, 255));
                    break;
            }
        }
    }
    Transform objtr;

    /// <summary>
    /// For a valid zombie index, stores its transform, turns on auto-fire and makes the player face
    /// that zombie every 0.1 s through lookupzombie2 until endlookup cancels it. An index at or
    /// past the zombie count does nothing.
    /// </summary>
    public void lookupzombie(int zombienum)
    {
        if (zombienum < zombiestr.Count)
        {
            objtr = zombiestr[zombienum];
            autofirecs.isfiring = true;
            InvokeRepeating("lookupzombie2", 0.1f, 0.1f);
        }
    }

    void lookupzombie2()
    {
        autofirecs.player.LookAt(objtr);
    }

    void endlookup()
    {
        autofirecs.isfiring = false;
        CancelInvoke("lookupzombie2");
    }

    /// <summary>
    /// Records the current screen, then returns early for trailer, scene-preview, editor and
    /// multiplayer-zombie modes, which skip the rest of the setup. In other modes it sets the frame
    /// cap and finds or loads the player-and-cameras object. Mission loading itself runs later, in
    /// Awaking from Start.
    /// </summary>
    void Awake()
    {
       DeadHunter.ultima_pantalla_visitada = "Game Screen";

        if (DeadHunter.MODE_TRAILER || DeadHunter.MODE_SCENEPREVIEW || DeadHunter.MODE_LEVEL_EDITOR || DeadHunter.MODE_LEVEL_LOCAL_EDITOR)
            return;

        if (DeadHunter.MODE_MULTIPLAYER && DeadHunter.MODE_MULTIPLAYER_ISZOMBIE)
             return;


        Application.targetFrameRate = DeadHunter.maxFramesPerSecond;

        if (!DeadHunter.MODE_CUTSCENE && !DeadHunter.MODE_BONUS)
        {
            GameObject CameraBlack2 = (GameObject)Instantiate(CameraGUIinicial);
        }

        GameObject findplayerandcameras = GameObject.Find("PlayerAndCamerasPrefab");
        if (!findplayerandcameras)
        {
            findplayerandcameras = (GameObject)Instantiate(Resources.Load("Prefabs/PlayerAndCamerasPrefab"));
        }

        // Renaming drops Unity's "(Clone)" suffix, so later GameObject.Find calls by this name
        // match the loaded copy.
        findplayerandcameras.name = "PlayerAndCamerasPrefab";

        autofirecs = findplayerandcameras.GetComponentInChildren<AutoFireCS>();
        zpos = autofirecs.gui_mirilla.transform.localPosition.z + 5;

        if (DeadHunter.MODE_CUTSCENE)
        {
            GameObject SceneMODEINTRO = (GameObject)Instantiate(Resources.Load("Prefabs/MODEINTRO"));
        }

        if (DeadHunter.MODE_BONUS)
        {
            GameObject SceneMODEBONUS = (GameObject)Instantiate(Resources.Load("Prefabs/MODEBONUS"));
            // Bonus mode turns off pause, weapon swap, power-ups, radar and the zombie panel. It
            // then returns before the scene animations are frozen.
            if (autofirecs)
            {
                autofirecs.btn_pausa.SetActive(false);
                autofirecs.allow_swap_weapon = false;
                autofirecs.allow_spankys = false;
                autofirecs.allow_hollows = false;
                autofirecs.allow_dogs = false;
                autofirecs.allow_radar = false;
                autofirecs.btn_cambiarweapon.SetActive(false);
                autofirecs.zombies_uipanel_obj.SetActive(false);
                return;
            }
        }

        // Scene animations are rewound and frozen here and stay frozen until activarZombies
        // unfreezes them.
        resetanimationTimeSceneAnimations();
        freezeSceneAnimations();
    }

    /// <summary>
    /// Called from Start, after every Awake, so the player objects found in Awake exist. It resets
    /// game values, drops the menu music and branches on the mode. Each special mode loads its own
    /// mission, builds the scene and returns. The normal path loads the selected or free-mode
    /// mission, places secret boxes, applies weather and then builds the persons.
    /// </summary>
    void Awaking()
    {
        DeadHunter.resetgamevalues();


        DeadHunter.is_ui_window_opened = false;
      

        if (GameObject.Find("MusicMenu"))
            Destroy(GameObject.Find("MusicMenu"));

        // Multiplayer-as-zombie picks a random mission: Random.Range with int bounds excludes the
        // maximum, so region 1 draws 1–8 and region 2 draws 1–4. Other region values load nothing
        // new.
        if (DeadHunter.MODE_MULTIPLAYER && DeadHunter.MODE_MULTIPLAYER_ISZOMBIE)
        {
            switch (DeadHunter.region_multiplayer)
            {
                case 1:
                    LoadMission.carga_mision(string.Empty, 1, 0, Random.Range(1, 9));
                    break;
                case 2:
                    LoadMission.carga_mision(string.Empty, 2, 0, Random.Range(1, 5));
                    break;
            }
            
            recopilate_spawns();
            start_paso2();


            if (updateLightMap)
                change_lightmap();

            GameObject camerablack = (GameObject)Instantiate(CameraBlackPrefab);
            camerablack.name = "CameraBlack";
            if (camerablack)
                camerablack.SendMessage("activarfromblackSLOW", SendMessageOptions.DontRequireReceiver);
            return;
        }
        else
        {
            if (DeadHunter.MODE_BONUS)
            {
                // Bonus mode uses a fixed mission and activates the zombies at once instead of
                // waiting for the usual start.
                LoadMission.carga_mision(string.Empty, 1, 99, 99);
                recopilate_spawns();
                start_paso2();

                if (updateLightMap)
                    change_lightmap();

                activarZombies();

                GameObject camerablack = (GameObject)Instantiate(CameraBlackPrefab);
                camerablack.name = "CameraBlack";
                if (camerablack)
                    camerablack.SendMessage("activarfromblackSLOW", SendMessageOptions.DontRequireReceiver);
                return;
            }


            if (DeadHunter.MODE_TRAILER)
            {
                GameObject musicobj = GameObject.Find("music");
                if (musicobj)
                    musicobj.SetActive(false);

                GameObject SceneMODETRAILER = (GameObject)Instantiate(Resources.Load("Prefabs/MODETRAILER"));

            }

            if (DeadHunter.MODE_SCENEPREVIEW)
            {
                GameObject musicobj = GameObject.Find("music");
                if (musicobj)
                    musicobj.SetActive(false);

                string namescene = "Prefabs/SCENEPREVIEW" + DeadHunter.SCENEPREVIEW;
                GameObject SceneMODETRAILER = (GameObject)Instantiate(Resources.Load(namescene));
            }

            // Editor modes add the editor scene only when no MODE_EDITOR object already exists,
            // which prevents a second copy, and then stop without building persons.
            if (DeadHunter.MODE_LEVEL_EDITOR)
            {
                GameObject obj_editor = GameObject.Find("MODE_EDITOR");
                if (obj_editor == null)
                {
                    Application.LoadLevelAdditive("editor");
                }
                return;
            }

            if (DeadHunter.MODE_LEVEL_LOCAL_EDITOR)
            {
                GameObject obj_editor = GameObject.Find("MODE_EDITOR");
                if (obj_editor == null)
                {
                    Application.LoadLevelAdditive("editorLocal");
                }
                return;
            }

            if (DeadHunter.MODE_TRAILER)
            {
                LoadMission.carga_mision(string.Empty, 1, 99, 1);
                recopilate_spawns();
                start_paso2();

                if (updateLightMap)
                    change_lightmap();

                activarZombies();

                GameObject camerablack = (GameObject)Instantiate(CameraBlackPrefab);
                camerablack.name = "CameraBlack";
                if (camerablack)
                    camerablack.SendMessage("activarfromblackSLOW", SendMessageOptions.DontRequireReceiver);
                return;
            }

            if (DeadHunter.MODE_SCENEPREVIEW)
            {
                LoadMission.carga_mision(string.Empty, DeadHunter.SCENEPREVIEW, 99, 1);
                recopilate_spawns();
                start_paso2();
                if (updateLightMap)
                    change_lightmap();

                activarZombies();

                GameObject camerablack = (GameObject)Instantiate(CameraBlackPrefab);
                camerablack.name = "CameraBlack";
                if (camerablack)
                    camerablack.SendMessage("activarfromblackSLOW", SendMessageOptions.DontRequireReceiver);
                return;
            }

            //destroy editor limits is not editor mode
            GameObject findlimitscamera = GameObject.Find("CameraEditorLimits");
            if (findlimitscamera)
                Destroy(findlimitscamera);

            GameObject newcamerablack = (GameObject)Instantiate(CameraBlackPrefab);
            newcamerablack.name = "CameraBlack";
            if (newcamerablack)
                newcamerablack.SendMessage("activarfromblack", SendMessageOptions.DontRequireReceiver);

            // Spawns are gathered before the mission loads; the mission tables refer to spawns by
            // their index in this array.
            recopilate_spawns();

            // lastNUM stays 1 when the mission type is not 1–4.
            int lastNUM = 1;
            if (!DeadHunter.MODE_LEVEL_TEST && !DeadHunter.MODE_TEST_LOCALMISSION)
            {
                switch (LoadMission.last_type_mission_selected)
                {
                    case 1:
                        lastNUM = LoadMission.last_mission_1_unblocked;
                        break;
                    case 2:
                        lastNUM = LoadMission.last_mission_2_unblocked;
                        break;
                    case 3:
                        lastNUM = LoadMission.last_mission_3_unblocked;
                        break;
                    case 4:
                        lastNUM = LoadMission.last_mission_4_unblocked;
                        break;
                }
                //NEW FREEMODE
                if (LoadMission.mission_map == 0 || LoadMission.last_type_mission_selected == 0)
                {
                    SaveMissions.checkpath();
                    LoadMission.carga_mision(string.Empty, nivel_especifico[0], nivel_especifico[1], nivel_especifico[2]);
                }
                else
                    LoadMission.carga_mision(string.Empty, LoadMission.mission_map, LoadMission.last_type_mission_selected, lastNUM);
            }

            //save map parameters for the endgame data

            SaveLoadData.saveInt("last_map_selected", LoadMission.mission_map, false);
            // Level-test and local-mission modes skip the load above, so these values come from
            // whatever LoadMission already holds.
            LoadMission.last_map_played = LoadMission.mission_map;
            LoadMission.last_type_mission_played = LoadMission.mission_type;
            LoadMission.last_number_mission_played = LoadMission.number_mission;

            if (boxhelp_prefab && !DeadHunter.MODE_TEST_LOCALMISSION)
            {
                // Places a box above a random spawn: integer Random.Range(-5, 5) gives offsets -5
                // to 4 on x and z, with a height of 10 and a random yaw. A second box follows when
                // the secret-box multiplier is 2.
                int idspawn = Random.Range(0, spawns.Length);
                Vector3 newjirafde = spawns[idspawn].position + new Vector3(Random.Range(-5, 5), 10, Random.Range(-5, 5));
                float randomrotation = Random.Range(0, 360);
                
                GameObject jirafe = (GameObject)Instantiate(boxhelp_prefab, newjirafde, Quaternion.identity);
                jirafe.transform.eulerAngles += new Vector3(0, randomrotation, 0);
                jirafe.name = "secretbox";

                if (DeadHunter.multiplier_secretbox == 2)
                {
                    idspawn = Random.Range(0, spawns.Length);
                    newjirafde = spawns[idspawn].position + new Vector3(Random.Range(-5, 5), 10, Random.Range(-5, 5));
                    float randomrotation2 = Random.Range(0, 360);
                    GameObject jirafe2 = (GameObject)Instantiate(boxhelp_prefab, newjirafde, Quaternion.identity);
                    jirafe2.transform.eulerAngles += new Vector3(0, randomrotation2, 0);
                    jirafe2.name = "secretbox2";
                }
            }

            if (updateLightMap)
                change_lightmap();

            // change_lightmap has just run, so the rain object is active only for rain weather at
            // non-lowest quality. Its particle rate is then cut when effects are off or quality is
            // lowest.
            if (rain && rain.activeSelf)
            {
                myrainparticles = rain.GetComponent<ParticleSystem>();
                if (myrainparticles)
                {
                    //update low settings
                    if (DeadHunter.resolucion == DeadHunter.calidad.lowest || !DeadHunter.show_SpecialEffectsFX)
                    {
                        myrainparticles.emissionRate = 250;
                        myrainparticles.maxParticles = 1000;
                    }
                }
            }

            //calcula tiempo maximo que se tiene que adaptar
                create_zombies_MAX_time();
        }
        // Only the normal mission path gets here; every special-mode branch above has already
        // called start_paso2 and returned.
        start_paso2();
    }

    /// <summary>
    /// Copies the children of the "spawns" object in hierarchy order, so array index equals sibling
    /// order, which is what LoadMission's spawn ids refer to. The container is deactivated
    /// afterwards; the stored transforms stay usable.
    /// </summary>
    void recopilate_spawns()
    {
        spawnContainer = GameObject.Find("spawns");
        spawns = new Transform[spawnContainer.transform.childCount];
        int idspawn = 0;
        foreach (Transform SPAWN in spawnContainer.transform)
        {
            spawns[idspawn] = SPAWN;
            idspawn++;
        }
        spawnContainer.SetActive(false);
    }

    /// <summary>
    /// Rebuilds every runtime list, creates one person per mission row, and sets the status to
    /// WAITING until activarZombies switches it to active. It also enables the helicopter and car
    /// when the mission uses them, resets metrics and starts the music. Requires at least 24
    /// spawns, and each call moves spawn 23 a further 3 units.
    /// </summary>
    void start_paso2()
    {
        //HACK TO UPDATE THE RAILINGS ENTRY POSITION
        spawns[23].position = new Vector3(spawns[23].position.x, spawns[23].position.y, spawns[23].position.z - 3f);
       
        zombiesObjetive = new List<PersonControl2>();
        zombiesPersonControl = new List<PersonControl2>();
        humanPersonControl = new List<PersonControl2>();
        humanstr = new List<Transform>();
        zombiestr = new List<Transform>();
        dogstr = new List<Transform>();
        human_warnings = new List<warning>();
        warnings_orientations = new List<Transform>();
        warnings_orientations_w = new List<warning>();
        dogs_warnings = new List<warning>();
        dogs_warnings_orientations = new List<Transform>();
        dogs_warnings_orientations_w = new List<warning>();
        dogs_controls = new List<dogControl>();


        for (int f = 0; f < LoadMission.person_initial_position.Count; f++)
            generapersons(f);

        // While the status is WAITING, radar_human and radar_dog neither activate nor position
        // warnings.
        DeadHunter.status_game = DeadHunter.game_STATUS.WAITING; //menu status

        if (LoadMission.helicopter >= 1 && HelicopterMaster)
        {
            this.HelicopterMaster.SetActive(true);
        }

        if (LoadMission.CarPathId >= 1 && CarControllerMaster)
        {
            CarControllerMaster.SetActive(true);
        }

        Metricas.checkpath();
        Metricas.resetall();
        Metricas.played_region = LoadMission.mission_map;
        Metricas.played_type_mission = LoadMission.mission_type;
        Metricas.played_tiempo_inicial = Time.time;
        Metricas.played_mission_number = LoadMission.number_mission;

        if (!DeadHunter.MODE_CUTSCENE)
            start_music();

        // Multiplayer-as-zombie hides one random zombie and puts a playable body in its place,
        // copying its body id, position and rotation. It then adds proximity detectors to the
        // humans, scatters boosters, and loads the map-specific prefab.
        if (DeadHunter.MODE_MULTIPLAYER && DeadHunter.MODE_MULTIPLAYER_ISZOMBIE)
        {
            //susfituye uno de los zombies por uno jugable
            int idzombierandom = Random.Range(0, zombiesPersonControl.Count);
            Debug.LogWarning("ZOMBIE HA SUSTOTUIR:" + idzombierandom);
            zombiesPersonControl[idzombierandom].gameObject.SetActive(false);

            GameObject newbodyzombie = (GameObject)Instantiate(Resources.Load("Prefabs/beZombie"));
            ZombieMultiplayerControl zombiemp_control = newbodyzombie.GetComponentInChildren<ZombieMultiplayerControl>();
            if (zombiemp_control)
            {
                zombiemp_control.mycreatemutantes = this;
                zombiemp_control.cuerpo_id = zombiesPersonControl[idzombierandom].cuerpo_id;
                zombiemp_control.updateBody();
                zombiemp_control.humanos_maximo = humanstr.Count;
            }
            newbodyzombie.transform.position = zombiestr[idzombierandom].position;
            newbodyzombie.transform.rotation = zombiestr[idzombierandom].rotation;

            

            //add SpawnPlayers
            GameObject Spawnsplayer = GameObject.Find("SpawnsPlayer");
            // Player spawns are read in hierarchy order so that LoadMission.SpawnPlayerID indexes
            // them; the AI sniper position is that spawn raised by 1.
            SpawnPlayerValues[] spawnplayervalues = new SpawnPlayerValues[Spawnsplayer.transform.childCount];
            int idspawnplayer = 0;
            foreach (Transform child in Spawnsplayer.transform)
            {
                spawnplayervalues[idspawnplayer] = child.GetComponent<SpawnPlayerValues>();
                idspawnplayer++;
            }
            zombiemp_control.francotiradorIA_position = spawnplayervalues[LoadMission.SpawnPlayerID].transform.position + new Vector3(0,1,0);

            //detectores de proximidad para humanos
            foreach (Transform human_str in humanstr)
            {
                // Each detector is parented to its human so it follows that human, and is
                // registered with the playable zombie.
                GameObject merodeador = (GameObject)Instantiate(Resources.Load("Prefabs/beZombieDetectorHuman"), human_str.position, human_str.rotation);
                merodeador.transform.parent = human_str;
                BeZombieDetectorHuman peronspawn = merodeador.GetComponentInChildren<BeZombieDetectorHuman>();
                if(peronspawn)
                {
                    peronspawn.myhumancontrol = human_str.GetComponentInChildren<PersonControl2>();
                    zombiemp_control.myhumandetectors.Add(peronspawn);
                }
            }

            //SPAWN BOOSTERS
            int idspawnbooster = 0;
            // idspawnbooster cycles 1 to 5, so each group of five is three plain boosters, one
            // life booster and one time booster; 80 iterations give 48, 16 and 16.
            for (int f=0;f< 80;f++)
            {
                int randomspawn = Random.Range(0, spawns.Length);
                Vector3 newbooster = spawns[randomspawn].position + new Vector3(Random.Range(-2f, 2f), 0, Random.Range(-2f, 2f));

                idspawnbooster++;
                if (idspawnbooster >= 6)
                    idspawnbooster = 1;
                switch (idspawnbooster)
                {
                    case 1:
                    case 2:
                    case 3:
                        GameObject beZombieBooster = (GameObject)Instantiate(Resources.Load("Prefabs/beZombieBooster"), newbooster, Quaternion.identity);
                        break;
                    case 4:
                        GameObject beZombieBoosterLife = (GameObject)Instantiate(Resources.Load("Prefabs/beZombieBoosterLife"), newbooster, Quaternion.identity);
                        break;
                    case 5:
                        GameObject beZombieBoosterTime = (GameObject)Instantiate(Resources.Load("Prefabs/beZombieBoosterTime"), newbooster, Quaternion.identity);
                        break;
                }
            }

            if (LoadMission.mission_map == 1)
            {
                GameObject sosa79 = (GameObject)Instantiate(Resources.Load("Prefabs/beZombieMap1"));
            }
            else if (LoadMission.mission_map == 2)
            {
                GameObject sosa79 = (GameObject)Instantiate(Resources.Load("Prefabs/beZombieMap2"));
            }
        }
    }

    /// <summary>
    /// Music plays only when its volume is above 0 and uses a random clip from the list for the
    /// mission type; types other than 2 and 3 use the normal list. Ambient sound takes the
    /// weather's clip if one is set, otherwise it keeps the clip it already has, and then plays.
    /// </summary>
    void start_music()
    {
        if (myaudio && DeadHunter.music_volumen > 0)
        {
            switch (LoadMission.mission_type)
            {
                case 1: //normal
                default:
                    int numsound1 = Random.Range(0, clips_normal.Length);
                    myaudio.clip = clips_normal[numsound1];
                    break;
                case 2: //action
                    int numsound2 = Random.Range(0, clips_action.Length);
                    myaudio.clip = clips_action[numsound2];
                    break;
                case 3: //mistery
                    int numsound3 = Random.Range(0, clips_mistery.Length);
                    myaudio.clip = clips_mistery[numsound3];
                    break;
            }
            myaudio.volume = DeadHunter.music_volumen;

        }

        if (ambientfxsounds && DeadHunter.effects_volumen > 0)
        {
            switch (LoadMission.weather)
            {
                case "sunny":
                    if (clip_sunny)
                        ambientfxsounds.clip = clip_sunny;
                    break;
                case "night":
                    if (clip_night)
                        ambientfxsounds.clip = clip_night;
                    break;
                case "rain":
                    if (clip_rain)
                        ambientfxsounds.clip = clip_rain;
                    break;
            }
            ambientfxsounds.volume = DeadHunter.effects_volumen;
            ambientfxsounds.Play();
        }
    }

    /// <summary>
    /// Builds the mission through Awaking, enables multi-touch on the tk2d UI, and starts the
    /// proximity detector one second later, repeating every 0.1 s.
    /// </summary>
    void Start()
    {
        Awaking();
        tk2dUIManager tk2dUiManager = GameObject.FindObjectOfType<tk2dUIManager>();
        if (tk2dUiManager)
        {
            tk2dUiManager.UseMultiTouch = true; //to auto fire multitouch...
        }
        InvokeRepeating("UpdatingDetector", 1.0f, 0.1f);
    }

    void Update()
    {
    }

    /// <summary>
    /// Each tick checks humans and, when dogs exist, checks dogs 0.05 s later. After the game ends
    /// it runs one last human pass, in which isfindejuego forces every warning off, and then
    /// cancels itself.
    /// </summary>
    void UpdatingDetector()
    {
        if(!isfindejuego)
        {
            detectarzombiescercanos();
            if (dogstr.Count > 0)
                Invoke("detectardogscercanos", 0.05f);
        }
        else
        {
            detectarzombiescercanos();
            CancelInvoke("UpdatingDetector");
        }
    }

    //genera los personajes en la mision
    void generapersons(int id)
    {
        Quaternion newquaternion = spawns[LoadMission.person_initial_position[id]].rotation;
        // A non-zero initial rotation from the table overrides the spawn's yaw.
        if (LoadMission.person_initial_rotation[id] != 0)
            newquaternion = Quaternion.Euler(newquaternion.x, LoadMission.person_initial_rotation[id], newquaternion.z);
        newperson = null;

        float extratargetdamage = 1.0f;

        switch (LoadMission.person_cuerpo[id])
        {
            // Bodies 7–9 share one prefab, and bodies 21–38 each have their own prefab with triple
            // objective damage. Any other body uses the default prefab.
            case 7:
            case 8:
            case 9:
                newperson = (GameObject)Instantiate(Resources.Load("Prefabs/character07"), spawns[LoadMission.person_initial_position[id]].position, newquaternion);
                break;
            case 21:
                newperson = (GameObject)Instantiate(Resources.Load("Prefabs/characterSp21"), spawns[LoadMission.person_initial_position[id]].position, newquaternion);
                extratargetdamage = 3.0f;
                break;
            case 22:
                newperson = (GameObject)Instantiate(Resources.Load("Prefabs/characterSp22"), spawns[LoadMission.person_initial_position[id]].position, newquaternion);
                extratargetdamage = 3.0f;
                break;
            case 23:
                newperson = (GameObject)Instantiate(Resources.Load("Prefabs/characterSp23"), spawns[LoadMission.person_initial_position[id]].position, newquaternion);
                extratargetdamage = 3.0f;
                break;
            case 24:
                newperson = (GameObject)Instantiate(Resources.Load("Prefabs/characterSp24"), spawns[LoadMission.person_initial_position[id]].position, newquaternion);
                extratargetdamage = 3.0f;
                break;
            case 25:
                newperson = (GameObject)Instantiate(Resources.Load("Prefabs/characterSp25"), spawns[LoadMission.person_initial_position[id]].position, newquaternion);
                extratargetdamage = 3.0f;
                break;
            case 26:
                newperson = (GameObject)Instantiate(Resources.Load("Prefabs/characterSp26"), spawns[LoadMission.person_initial_position[id]].position, newquaternion);
                extratargetdamage = 3.0f;
                break;
            case 27:
                newperson = (GameObject)Instantiate(Resources.Load("Prefabs/characterSp27"), spawns[LoadMission.person_initial_position[id]].position, newquaternion);
                extratargetdamage = 3.0f;
                break;
            case 28:
                newperson = (GameObject)Instantiate(Resources.Load("Prefabs/characterSp28"), spawns[LoadMission.person_initial_position[id]].position, newquaternion);
                extratargetdamage = 3.0f;
                break;
            case 29:
                newperson = (GameObject)Instantiate(Resources.Load("Prefabs/characterSp29"), spawns[LoadMission.person_initial_position[id]].position, newquaternion);
                extratargetdamage = 3.0f;
                break;
            case 30:
                newperson = (GameObject)Instantiate(Resources.Load("Prefabs/characterSp30"), spawns[LoadMission.person_initial_position[id]].position, newquaternion);
                extratargetdamage = 3.0f;
                break;
            case 31:
                newperson = (GameObject)Instantiate(Resources.Load("Prefabs/characterSp31"), spawns[LoadMission.person_initial_position[id]].position, newquaternion);
                extratargetdamage = 3.0f;
                break;
            case 32:
                newperson = (GameObject)Instantiate(Resources.Load("Prefabs/characterSp32"), spawns[LoadMission.person_initial_position[id]].position, newquaternion);
                extratargetdamage = 3.0f;
                break;
            case 33:
                newperson = (GameObject)Instantiate(Resources.Load("Prefabs/characterSp33"), spawns[LoadMission.person_initial_position[id]].position, newquaternion);
                extratargetdamage = 3.0f;
                break;
            case 34:
                newperson = (GameObject)Instantiate(Resources.Load("Prefabs/characterSp34"), spawns[LoadMission.person_initial_position[id]].position, newquaternion);
                extratargetdamage = 3.0f;
                break;
            case 35:
                newperson = (GameObject)Instantiate(Resources.Load("Prefabs/characterSp35"), spawns[LoadMission.person_initial_position[id]].position, newquaternion);
                extratargetdamage = 3.0f;
                break;
            case 36:
                newperson = (GameObject)Instantiate(Resources.Load("Prefabs/characterSp36"), spawns[LoadMission.person_initial_position[id]].position, newquaternion);
                extratargetdamage = 3.0f;
                break;
            case 37:
                newperson = (GameObject)Instantiate(Resources.Load("Prefabs/characterSp37"), spawns[LoadMission.person_initial_position[id]].position, newquaternion);
                extratargetdamage = 3.0f;
                break;
            case 38:
                newperson = (GameObject)Instantiate(Resources.Load("Prefabs/characterSp38"), spawns[LoadMission.person_initial_position[id]].position, newquaternion);
                extratargetdamage = 3.0f;
                break;
            default:
                newperson = (GameObject)Instantiate(Resources.Load("Prefabs/character01v2"), spawns[LoadMission.person_initial_position[id]].position, newquaternion);
                break;
        }

        newperson.SetActive(true);
        newperson.name = "person" + id;

        PersonControl2 personcontrol = newperson.GetComponent<PersonControl2>();
        personcontrol.autofirecs = autofirecs;
        personcontrol.person_actual_type = LoadMission.person_type_human[id];

        personcontrol.isobjetive = LoadMission.is_objetive[id];
        // Base objective damage is recommended power × extra factor × global factor. Example: 40 ×
        // 3 × 1 = 120 for a special body.
        personcontrol.damage_objetive = (LoadMission.mission_recomended_power * extratargetdamage) * DeadHunter.factor_damage_objetive;
        
        //not recomended requeriment punishment
        float difdamagenorecomended = LoadMission.mission_recomended_power - WeaponsManager.selected_actual_power;

        // The penalty applies only when not_recomended_requeriments_weapon is above 0. With
        // recommended power 40, selected power 30 and a count of 2, it is 10 × 0.25 + 2 × 5 =
        // 12.5.
        float punidificultad = 0;
        //already recomended nothing to add.
        if(DeadHunter.not_recomended_requeriments_weapon >0)
            punidificultad = difdamagenorecomended * 0.25f + DeadHunter.not_recomended_requeriments_weapon * 5;

        //mission special weight!!!
        if(LoadMission.mission_type == 3)
        {
            // Type-3 missions with a helicopter or more than two objective zombies scale the
            // damage before the penalty is added, so the penalty itself is not scaled.
            if (LoadMission.helicopter > 0 || LoadMission.mission_zombies_objetive > 2)
            {
                personcontrol.damage_objetive *= DeadHunter.multiplicador_potencia_misionessecundarias; //un valor mas alto para que la saqueen al principio.
            }
        }

        personcontrol.damage_objetive += punidificultad;

        personcontrol.startspeed = LoadMission.initial_speed[id];
        personcontrol.start_to_up = LoadMission.start_to_up[id];
        personcontrol.start_to_walk = LoadMission.start_to_walk[id];

        if (personcontrol.person_actual_type != 0)
        {
            zombiesPersonControl.Add(personcontrol);
            zombiestr.Add(newperson.transform);
        }
        else
        {
            humanPersonControl.Add(personcontrol);
            humanstr.Add(newperson.transform);
            GameObject newwarning = (GameObject)Instantiate(warnings_template);
            newwarning.name = "warning" + id;
            human_warnings.Add(newwarning.GetComponent<warning>());

            GameObject neworientation = (GameObject)Instantiate(warning_orientation);
            warnings_orientations.Add(neworientation.GetComponent<Transform>());
            warnings_orientations_w.Add(neworientation.GetComponent<warning>());
        }

        if (personcontrol.isobjetive == 1)
            zombiesObjetive.Add(personcontrol);

        // Bodies below 20 map to cuerpo_id body minus 2, so body 7 gives 5; higher bodies get 0.
        if (LoadMission.person_cuerpo[id] < 20) //ONLY GENERAL OBJECTS
            personcontrol.cuerpo_id = LoadMission.person_cuerpo[id] - 2; //2..17
        else
            personcontrol.cuerpo_id = 0;

        //Spawn living
        personcontrol.spawnIDs = new List<int>();
        // spawnIDs lists the start spawn, each non-zero waypoint and the objective in route order,
        // and waittimes holds one entry per intermediate waypoint in the same order.
        personcontrol.actual_spawnID = LoadMission.person_initial_position[id];
        personcontrol.initial_spawnID = LoadMission.person_initial_position[id];
        personcontrol.initialpos = spawns[LoadMission.person_initial_position[id]].transform;

        personcontrol.spawnIDs.Add(LoadMission.person_initial_position[id]);

        personcontrol.waittimes = new List<float>();

        if (LoadMission.waypoint_intermedio_1[id] != 0)
        {
            // The waypoint list is created only in this branch; the second and third waypoint
            // branches add to it.
            personcontrol.waypoints_intermedios = new List<Transform>();
            personcontrol.waypoints_intermedios.Add(spawns[LoadMission.waypoint_intermedio_1[id]].transform);
            personcontrol.spawnIDs.Add(LoadMission.waypoint_intermedio_1[id]);
            personcontrol.waittimes.Add(LoadMission.waittimes0[id]);
        }

        if (LoadMission.waypoint_intermedio_2[id] != 0)
        {
            personcontrol.waypoints_intermedios.Add(spawns[LoadMission.waypoint_intermedio_2[id]].transform);
            personcontrol.spawnIDs.Add(LoadMission.waypoint_intermedio_2[id]);
            personcontrol.waittimes.Add(LoadMission.waittimes1[id]);
        }

        if (LoadMission.waypoint_intermedio_3[id] != 0)
        {
            personcontrol.waypoints_intermedios.Add(spawns[LoadMission.waypoint_intermedio_3[id]].transform);
            personcontrol.spawnIDs.Add(LoadMission.waypoint_intermedio_3[id]);
            personcontrol.waittimes.Add(LoadMission.waittimes2[id]);
        }

        if (LoadMission.person_objetive_position[id] != 0)
        {
            personcontrol.targetOfthePerson = spawns[LoadMission.person_objetive_position[id]].transform;
            personcontrol.spawnIDs.Add(LoadMission.person_objetive_position[id]);
        }
    }

    /// <summary>
    /// Starts every zombie and human, switches the game status to active so warnings can appear,
    /// and lets frozen scene animations run.
    /// </summary>
    public void activarZombies()
    {
        foreach (PersonControl2 pr in zombiesPersonControl)
        {
            if (pr)
                pr.activarzombie();
        }
        foreach (PersonControl2 pr in humanPersonControl)
        {
            if (pr)
                pr.activarhumano();
        }
        DeadHunter.status_game = DeadHunter.game_STATUS.GAMEACTIVE; //Game Active!!!

        unfreezeSceneAnimations();
    }

    /// <summary>
    /// Only clears isActive on zombies; humans and animations are left as they are.
    /// </summary>
    public void desactivarZombies()
    {
        foreach (PersonControl2 pr in zombiesPersonControl)
            pr.isActive = false;
    }

    /// <summary>
    /// isfindejuego guards against repeats, so only the first call schedules findejuego2, half a
    /// second later.
    /// </summary>
    public void findejuego()
    {
        if (!isfindejuego)
        {
            Invoke("findejuego2", 0.5f);
            isfindejuego = true;
        }
    }
    /// <summary>
    /// Stops every zombie, cancels the detector invokes, hides all warnings, and returns rain to
    /// normal speed in case slow motion had slowed it.
    /// </summary>
    public void findejuego2()
    {
        foreach (PersonControl2 pr in zombiesPersonControl)
        {
            pr.targetspeed = 0;
            pr.findejuego = true;
        }
        //deactivate radar to save resources
        CancelInvoke("UpdatingDetector");
        CancelInvoke("detectarzombiescercanos");
        CancelInvoke("detectardogscercanos");
        desactivar_warnings();

        UNfreeze_rain();
    }

    /// <summary>
    /// Runs the rain particles at the slow-motion speed; freeze_rain and UNfreeze_rain do nothing
    /// when there are no rain particles.
    /// </summary>
    public void freeze_rain()
    {
        if (myrainparticles)
            myrainparticles.playbackSpeed = DeadHunter.SpeedSlowMotions;
    }

    public void UNfreeze_rain()
    {
        if (myrainparticles)
            myrainparticles.playbackSpeed = 1f;
    }

    /// <summary>
    /// Asks each scene Animation's animationTime component, when present, to update its point
    /// before the animations are frozen in Awake.
    /// </summary>
    public void resetanimationTimeSceneAnimations()
    {
        if (has_animation_objects)
        {
            foreach (Animation animationele in Animation_object)
            {
                animationTime findanimationTime = animationele.transform.transform.GetComponent<animationTime>();
                if (findanimationTime)
                    findanimationTime.updatePoint();
            }
        }
    }

    /// <summary>
    /// Freezes scene animations: Animator speed goes to 0, legacy Animations are stopped, and dogs
    /// are frozen. The flag makes repeated calls no-ops until unfreezeSceneAnimations runs.
    /// </summary>
    public void freezeSceneAnimations()
    {
        if (boolfreezeSceneAnimations)
            return;

        boolfreezeSceneAnimations = true;

        if (has_animator_objects)
        {
            foreach (Animator ani in Animator_objects)
                ani.speed = 0f;
        }
        if (has_animation_objects)
        {
            foreach (Animation ani in Animation_object)
                ani.Stop();
        }
        foreach (dogControl dc in dogs_controls)
            dc.freeze_animation();

    }

    /// <summary>
    /// Reverses the scene freeze: Animator speed returns to 1, legacy Animations play their default
    /// clip, and dogs resume.
    /// </summary>
    public void unfreezeSceneAnimations()
    {
        if (boolfreezeSceneAnimations == false)
            return;

        boolfreezeSceneAnimations = false;
        if (has_animator_objects)
        {
            foreach (Animator ani in Animator_objects)
                ani.speed = 1f;

        }
        if (has_animation_objects)
        {
            foreach (Animation ani in Animation_object)
                ani.Play();
        }
        foreach (dogControl dc in dogs_controls)
            dc.unfreeze_animation();

    }


    /// <summary>
    /// Freezes every person and dog, using a flag separate from the scene freeze so the two can be
    /// frozen independently.
    /// </summary>
    public void freezeAllanimations()
    {
        if (boolfreezeAllAnimations)
            return;

        boolfreezeAllAnimations = true;
        foreach (PersonControl2 pr in zombiesPersonControl)
        {
            pr.freeze_animation();
        }
        foreach (PersonControl2 pr in humanPersonControl)
        {
            pr.freeze_animation();
        }
        foreach (dogControl dc in dogs_controls)
        {
            dc.freeze_animation();
        }
    }

    public void UnfreezeAllanimations()
    {
        if (boolfreezeAllAnimations == false)
            return;

        boolfreezeAllAnimations = false;
        foreach (PersonControl2 pr in zombiesPersonControl)
        {
            pr.unfreeze_animation();
        }
        foreach (PersonControl2 pr in humanPersonControl)
        {
            pr.unfreeze_animation();
        }
        foreach (dogControl dc in dogs_controls)
        {
            dc.unfreeze_animation();
        }
    }

    public void activarRadarMatPersons()
    {
        foreach (PersonControl2 pr in zombiesPersonControl)
        {
            pr.AddRadarMaterial();
        }
        foreach (PersonControl2 pr in humanPersonControl)
        {
            pr.AddRadarMaterial();
        }
        foreach (dogControl dc in dogs_controls)
        {
        }
    }
    public void desactivarRadarMatPersons()
    {
        foreach (PersonControl2 pr in zombiesPersonControl)
        {
            pr.RemoveRadarMaterial();
        }
        foreach (PersonControl2 pr in humanPersonControl)
        {
            pr.RemoveRadarMaterial();
        }
        foreach (dogControl dc in dogs_controls)
        {
        }
    }

    public void activarSpankyMatZombies()
    {
        foreach (PersonControl2 pr in zombiesPersonControl)
        {
            pr.AddSpankyMaterial();
        }
    }
    public void desactivarSpankyMatZombies()
    {
        foreach (PersonControl2 pr in zombiesPersonControl)
        {
            pr.RemoveSpankysMaterial();
        }
    }

    /// <summary>
    /// Applies or removes slow motion on persons, scene Animators, every state of each legacy
    /// Animation, and dogs. It does not check the freeze flags, so it sets speeds directly.
    /// </summary>
    public void UpdateSpeedAllanimations(bool activate)
    {
        Debug.Log("UPDATESPEEDANIMATIONS");

        foreach (PersonControl2 pr in zombiesPersonControl)
        {
            pr.updateSpeedAnimation(activate);
        }
        foreach (PersonControl2 pr in humanPersonControl)
        {
            pr.updateSpeedAnimation(activate);
        }

        if (has_animator_objects)
        {
            foreach (Animator animator in Animator_objects)
            {
                if (activate)
                    animator.speed = DeadHunter.SpeedSlowMotions;
                else
                    animator.speed = 1f;
            }
        }
        if (has_animation_objects)
        {
            foreach (Animation animationele in Animation_object)
            {
                foreach (AnimationState animationsta in animationele)
                {
                    if (activate)
                        animationsta.speed = DeadHunter.SpeedSlowMotions;
                    else
                        animationsta.speed = 1f;
                }
            }

        }

        foreach (dogControl dg in dogs_controls)
        {
            dg.update_speed(activate);
        }

    }

    /// <summary>
    /// Scores each living zombie against each living human by squared distance divided by the
    /// zombie's speed (at least 0.05), and returns the zombie with the lowest score. Example: a
    /// zombie 4 m away at speed 2 scores 16/2 = 8, while one 2 m away and standing still scores
    /// 4/0.05 = 80, so the moving one is chosen. With no living pair it returns zombie 0.
    /// </summary>
    public PersonControl2 zombieMasPeligrosoParaPerro()
    {
        //analiza cual es el zombie mas peligroso de cara al perro
        //cual esta mas cerca del hombre rascado...
        if (humanstr.Count <= 0 || zombiestr.Count <= 0)
            return null;

        List<float> listadistancias = new List<float>();
        int menorid = 0;
        float menordistancia = 100000;
        for (int f = 0; f < humanstr.Count; f++)
        {
            if (humanPersonControl[f].isdead)
                continue;

            for (int i = 0; i < zombiestr.Count; i++)
            {
                if (zombiesPersonControl[i].isdead)
                    continue;
                float distanciaval = (zombiestr[i].position - humanstr[f].position).sqrMagnitude / Mathf.Max(0.05f, zombiesPersonControl[i].actualspeed);
                listadistancias.Add(distanciaval);
                if (distanciaval < menordistancia)
                {
                    menordistancia = distanciaval;
                    menorid = i;
                }
            }
        }

        Debug.Log("el zombie mas cercano es:" + menorid + "  con " + menordistancia);
        return zombiesPersonControl[menorid];
    }

    /// <summary>
    /// Adds one dog warning and one orientation marker at matching indices in the three dog warning
    /// lists.
    /// </summary>
    public void create_dog_warning()
    {
        GameObject newwarning = (GameObject)Instantiate(warning_dog_template);
        newwarning.name = "dog_warning";
        dogs_warnings.Add(newwarning.GetComponent<warning>());

        GameObject neworientation = (GameObject)Instantiate(dog_warning_orientation);
        dogs_warnings_orientations.Add(neworientation.GetComponent<Transform>());
        dogs_warnings_orientations_w.Add(neworientation.GetComponent<warning>());
    }

    /// <summary>
    /// Clears the flag so detectors stop requesting warnings, and deactivates every warning and
    /// orientation object that is active; activar_warnings reverses both.
    /// </summary>
    public void desactivar_warnings()
    {
        warnings_activados = false;

        foreach (warning war in dogs_warnings)
        {
            if (war.gameObject.activeSelf)
                war.gameObject.SetActive(false);
        }
        foreach (warning war in human_warnings)
        {
            if (war.gameObject.activeSelf)
                war.gameObject.SetActive(false);
        }
        foreach (Transform war in dogs_warnings_orientations)
        {
            if (war.gameObject.activeSelf)
                war.gameObject.SetActive(false);
        }
        foreach (Transform war in warnings_orientations)
        {
            if (war.gameObject.activeSelf)
                war.gameObject.SetActive(false);
        }
    }
    public void activar_warnings()
    {
        warnings_activados = true;

        foreach (warning war in dogs_warnings)
        {
            if (!war.gameObject.activeSelf)
                war.gameObject.SetActive(true);
        }
        foreach (warning war in human_warnings)
        {
            if (!war.gameObject.activeSelf)
                war.gameObject.SetActive(true);
        }
        foreach (Transform war in dogs_warnings_orientations)
        {
            if (!war.gameObject.activeSelf)
                war.gameObject.SetActive(true);
        }
        foreach (Transform war in warnings_orientations)
        {
            if (!war.gameObject.activeSelf)
                war.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows a warning over every living human, and for 3 s the flag stops radar_human from hiding
    /// those warnings even when no zombie is near.
    /// </summary>
    public void activarinitialhelps()
    {
        activadoinitialhelps = true;
        activarhelphumanos();
        Invoke("desactivarinitialhelps", 3f);
    }

    void desactivarinitialhelps()
    {
        activadoinitialhelps = false;
    }

    void activarhelphumanos()
    {
        for (int f = 0; f < humanstr.Count; f++)
        {
            if (!humanPersonControl[f].isdead)
            {
                if (human_warnings[f])
                {
                    // Places the warning 1 unit above the human, facing the player camera, with
                    // distance 0.5.
                    human_warnings[f].transform.position = humanstr[f].position + new Vector3(0, 1, 0);

                    human_warnings[f].transform.LookAt(autofirecs.camaraplayer.transform.position);

                    human_warnings[f].distance = 0.5f;
                    human_warnings[f].activate();
                    human_warnings[f].isvisible = true;
                }
            }
        }
    }

    /// <summary>
    /// Flags a human when any living zombie is within a squared distance of 40 (about 6.3 m).
    /// distancia keeps the value for the last such zombie in list order, not the nearest one, and
    /// stays 100 when none is found. Dead humans and the disabled-warnings state pass false.
    /// </summary>
    void detectarzombiescercanos()
    {
        for (int f = 0; f < humanstr.Count; f++)
        {
            bool activarwarning = false;
            float distancia = 100;
            if (!humanPersonControl[f].isdead)
            {
                for (int i = 0; i < zombiestr.Count; i++)
                {
                    if (zombiesPersonControl[i].isdead)
                        continue;

                    float distanciaval = (zombiestr[i].position - humanstr[f].position).sqrMagnitude;
                    if (distanciaval < 40)
                    {
                        distancia = distanciaval;
                        activarwarning = true;
                    }
                }
            }
            if (!warnings_activados)
                activarwarning = false;
            radar_human(f, activarwarning, distancia);
        }
    }

    /// <summary>
    /// Every dog not leaving gets an active warning while warnings are enabled, always with a fixed
    /// distance of 5.
    /// </summary>
    void detectardogscercanos()
    {
        for (int f = 0; f < dogstr.Count; f++)
        {
            if (!dogs_controls[f].irse && warnings_activados)
            {
                radar_dog(f, true, 5f);
            }
            else
            {
                radar_dog(f, false, 5f);
            }
        }
    }

    /// <summary>
    /// Turns a human's warning on or off and positions it. The world marker sits above the human.
    /// When the human projects outside the allowed screen area, an orientation arrow at screen
    /// centre points toward it. Skipped in scene preview and multiplayer-as-zombie.
    /// </summary>
    void radar_human(int idhuman, bool activation, float distance)
    {
        if (DeadHunter.MODE_SCENEPREVIEW)
            return;

        if(DeadHunter.MODE_MULTIPLAYER && DeadHunter.MODE_MULTIPLAYER_ISZOMBIE)
            return;

        //for dogs to ignore warnings to surrounding zombies 
        if (idhuman >= human_warnings.Count)
            return;

        // An active warning is hidden when no zombie is near, unless initial helps are showing;
        // after the game ends every warning is hidden.
        if ((human_warnings[idhuman].isactive && activation == false && activadoinitialhelps == false) || isfindejuego)
        {
            human_warnings[idhuman].deactivate();
            warnings_orientations_w[idhuman].deactivate();
        }

        if (!human_warnings[idhuman].isactive && activation && DeadHunter.status_game == DeadHunter.game_STATUS.GAMEACTIVE)
        {
            human_warnings[idhuman].activate();
            warnings_orientations_w[idhuman].activate();
        }

        if (activation && DeadHunter.status_game == DeadHunter.game_STATUS.GAMEACTIVE)
        {

            Vector2 human_pos_screen = autofirecs.camaraplayer.WorldToScreenPoint(humanstr[idhuman].position + new Vector3(0, 1, 0));

            bool touchingscreen = false;
            // Without zoom the projection is clamped to the screen edges. With zoom it is clamped
            // to an inner band (y between 20% and 80% of height). Example: at 1920×1080 unzoomed,
            // a projection of (2100, 500) clamps to (1920, 500) and counts as touching the screen
            // edge.
            if (!DeadHunter.iszoom)
            {
                if (human_pos_screen.y > Screen.height)
                {
                    human_pos_screen.y = Screen.height;
                    touchingscreen = true;
                }
                else if (human_pos_screen.y < 0)
                {
                    human_pos_screen.y = 0;
                    touchingscreen = true;
                }

                if (human_pos_screen.x > Screen.width)
                {
                    human_pos_screen.x = Screen.width;
                    touchingscreen = true;

                }
                else if (human_pos_screen.x < 0)
                {
                    human_pos_screen.x = 0;
                    touchingscreen = true;
                }
            }
            else
            {
                if (human_pos_screen.y > Screen.height * 0.8f)
                {
                    human_pos_screen.y = Screen.height * 0.8f;
                    touchingscreen = true;
                }
                else if (human_pos_screen.y < Screen.height * 0.2f)
                {
                    human_pos_screen.y = Screen.height * 0.2f;
                    touchingscreen = true;
                }

                if (human_pos_screen.x > Screen.width * 0.75f)
                {
                    human_pos_screen.x = Screen.width * 0.75f;
                    touchingscreen = true;

                }
                else if (human_pos_screen.x < Screen.height * 0.3f)
                {
                    human_pos_screen.x = Screen.height * 0.3f;
                    touchingscreen = true;
                }
            }

            // The human's position is flattened to camera height so the angle and side tests
            // measure only horizontal direction.
            Vector3 playerpos3D = new Vector3(humanstr[idhuman].position.x, autofirecs.camaraplayer.transform.position.y, humanstr[idhuman].position.z);
            Vector3 targetDir = playerpos3D - autofirecs.camaraplayer.transform.position;
            Vector3 forward = autofirecs.camaraplayer.transform.forward;

            float invertaccceleratedor;

            // When the player spawn has a non-zero offsetX_max the side test compares x
            // components, otherwise z components; the sign decides which way the arrow turns.
            if (autofirecs.spawnplayervalues[autofirecs.spawnID].offsetX_max != 0)
            {
                if (targetDir.x > forward.x)
                    invertaccceleratedor = -1;
                else
                    invertaccceleratedor = 1;
            }
            else
            {
                if (targetDir.z > forward.z)
                    invertaccceleratedor = 1;
                else
                    invertaccceleratedor = -1;
            }

            float angle = Vector3.Angle(targetDir, forward);

            human_warnings[idhuman].distance = distance;
            warnings_orientations_w[idhuman].distance = distance;

            Vector3 screenPBackToWorldPoint = autofirecs.camaraUI.ScreenToWorldPoint(new Vector3(human_pos_screen.x, human_pos_screen.y, zpos));
            human_warnings[idhuman].transform.position = humanstr[idhuman].position + new Vector3(0, 1, 0);
            human_warnings[idhuman].transform.LookAt(autofirecs.camaraplayer.transform.position);

            if (touchingscreen)
            {
                warnings_orientations[idhuman].position = autofirecs.camaraUI.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, zpos));

                // Within 70° of the camera forward, the arrow looks at the clamped screen point.
                // Beyond that it is set to a fixed yaw of 270 or 90, chosen by the side test
                // multiplied by the spawn's invertX.
                if (angle < 70)
                {
                    warnings_orientations[idhuman].LookAt(screenPBackToWorldPoint, Vector3.up);
                }
                else
                {
                    invertaccceleratedor = invertaccceleratedor * autofirecs.spawnplayervalues[autofirecs.spawnID].invertX;
                    if (invertaccceleratedor > 0)
                        warnings_orientations[idhuman].eulerAngles = new Vector3(0, 270, 0);
                    else
                        warnings_orientations[idhuman].eulerAngles = new Vector3(0, 90, 0);
                }
                human_warnings[idhuman].isvisible = true;
                warnings_orientations_w[idhuman].isvisible = true;
            }
            else
            {
                // An on-screen human shows only the world marker and hides the orientation arrow.
                human_warnings[idhuman].isvisible = true;
                warnings_orientations_w[idhuman].isvisible = false;
            }
        }
    }

    /// <summary>
    /// Same placement logic as radar_human, applied to dogs. The differences: no initial-help
    /// exception, no mode-based early return, no index guard, and the side test is not multiplied
    /// by invertX.
    /// </summary>
    void radar_dog(int iddog, bool activation, float distance)
    {
        if ((dogs_warnings[iddog].isactive && activation == false) || isfindejuego)
        {
            dogs_warnings[iddog].deactivate();
            dogs_warnings_orientations_w[iddog].deactivate();
        }

        if (!dogs_warnings[iddog].isactive && activation && DeadHunter.status_game == DeadHunter.game_STATUS.GAMEACTIVE)
        {
            dogs_warnings[iddog].activate();
            dogs_warnings_orientations_w[iddog].activate();
        }

        if (activation && DeadHunter.status_game == DeadHunter.game_STATUS.GAMEACTIVE)
        {
            Vector2 dog_pos_screen = autofirecs.camaraplayer.WorldToScreenPoint(dogstr[iddog].position + new Vector3(0, 1, 0));
            bool touchingscreen = false;
            if (!DeadHunter.iszoom)
            {
                if (dog_pos_screen.y > Screen.height)
                {
                    dog_pos_screen.y = Screen.height;
                    touchingscreen = true;
                }
                else if (dog_pos_screen.y < 0)
                {
                    dog_pos_screen.y = 0;
                    touchingscreen = true;
                }

                if (dog_pos_screen.x > Screen.width)
                {
                    dog_pos_screen.x = Screen.width;
                    touchingscreen = true;

                }
                else if (dog_pos_screen.x < 0)
                {
                    dog_pos_screen.x = 0;
                    touchingscreen = true;
                }
            }
            else
            {
                if (dog_pos_screen.y > Screen.height * 0.8f)
                {
                    dog_pos_screen.y = Screen.height * 0.8f;
                    touchingscreen = true;
                }
                else if (dog_pos_screen.y < Screen.height * 0.2f)
                {
                    dog_pos_screen.y = Screen.height * 0.2f;
                    touchingscreen = true;
                }

                if (dog_pos_screen.x > Screen.width * 0.75f)
                {
                    dog_pos_screen.x = Screen.width * 0.75f;
                    touchingscreen = true;

                }
                else if (dog_pos_screen.x < Screen.height * 0.3f)
                {
                    dog_pos_screen.x = Screen.height * 0.3f;
                    touchingscreen = true;
                }
            }

            Vector3 playerpos3D = new Vector3(dogstr[iddog].position.x, autofirecs.camaraplayer.transform.position.y, dogstr[iddog].position.z);
            Vector3 targetDir = playerpos3D - autofirecs.camaraplayer.transform.position;
            Vector3 forward = autofirecs.camaraplayer.transform.forward;

            float invertaccceleratedor;

            if (autofirecs.spawnplayervalues[autofirecs.spawnID].offsetX_max != 0)
            {
                if (targetDir.x > forward.x)
                    invertaccceleratedor = -1;
                else
                    invertaccceleratedor = 1;
            }
            else
            {
                if (targetDir.z > forward.z)
                    invertaccceleratedor = 1;
                else
                    invertaccceleratedor = -1;
            }

            float angle = Vector3.Angle(targetDir, forward);

            dogs_warnings[iddog].distance = distance;
            dogs_warnings_orientations_w[iddog].distance = distance;

            Vector3 screenPBackToWorldPoint = autofirecs.camaraUI.ScreenToWorldPoint(new Vector3(dog_pos_screen.x, dog_pos_screen.y, zpos));
            dogs_warnings[iddog].transform.position = dogstr[iddog].position + new Vector3(0, 1, 0);
            dogs_warnings[iddog].transform.LookAt(autofirecs.camaraplayer.transform.position);

            if (touchingscreen)
            {
                dogs_warnings_orientations[iddog].position = autofirecs.camaraUI.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, zpos));
                if (angle < 70)
                {
                    dogs_warnings_orientations[iddog].LookAt(screenPBackToWorldPoint, Vector3.up);
                }
                else
                {
                    if (invertaccceleratedor > 0)
                    {
                        dogs_warnings_orientations[iddog].eulerAngles = new Vector3(0, 270, 0);
                    }
                    else
                    {
                        dogs_warnings_orientations[iddog].eulerAngles = new Vector3(0, 90, 0);
                    }
                }

                dogs_warnings[iddog].isvisible = true;
                dogs_warnings_orientations_w[iddog].isvisible = true;
            }
            else
            {
                dogs_warnings[iddog].isvisible = true;
                dogs_warnings_orientations_w[iddog].isvisible = false;
            }
        }
    }
}
