/*
 * Shows one zombie model at a time in a viewing room. Start builds the set of unlocked ids from
 * saved progress, loads an id;name;description table, picks the starting id, then spawns that
 * model and shows its name. check_zombies_blocked and Load_ZombiesFile must run before
 * generapersons and updatename, because those read superzombies_permitted and list_zombies_id. The
 * next and previous buttons cycle through ids 21 to 38 and respawn the model each time. A chain of
 * Invoke calls alternates two Animator triggers on the current model after random delays.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;
using System.Text;
using System.Collections.Generic;

public class ZombieScene : MonoBehaviour {

	// Use this for initialization
	GameObject myzombie;
	public int numberid=21;
	public Transform zombie_ref;
    public tk2dTextMesh zombiename;
    public tk2dTextMesh zombiedescription;
    List<int> superzombies_permitted;

    public GameObject ui_blocked;
    public GameObject ui_description;

    public Material BlackMaterial;

    List<int> list_zombies_id;
    List<string> list_zombies_names;
    List<string> list_zombies_description;


    void Start () {
        DeadHunter.ultima_pantalla_visitada = "ZombieRoom Screen";

        check_zombies_blocked();
        Load_ZombiesFile();

        // The static id passed in from another screen is used only if it is nonzero and appears in
        // the loaded table; otherwise numberid keeps its serialized value, 21 by default.
        if (DeadHunter.zombie_permitted_inRoom != 0 && list_zombies_id.Contains(DeadHunter.zombie_permitted_inRoom))
        {
            numberid = DeadHunter.zombie_permitted_inRoom;
        }

        generapersons(numberid);
		updatename();
		// The integer Random.Range excludes its maximum, so the first down trigger comes after 3
		// to 7 seconds.
		Invoke("down_zombie",Random.Range(3,8));
	}

    Animator anim;

	void Update () {
	
	}
	/// <summary>
	/// Destroy only takes effect at the end of the frame, so the old model is deactivated first to
	/// hide it at once. Ids 7 to 9 share character07, ids 21 to 38 load "Prefabs/characterSp" plus
	/// the id (25 gives "Prefabs/characterSp25"), and every other id uses character01v2.
	/// </summary>
	void generapersons(int id){
		Debug.Log("zombie:"+id);
		if(myzombie!=null){
			myzombie.SetActive(false);
			Destroy(myzombie);
			myzombie=null;
		}

        GameObject temp;

        switch (id)
        {
            case 7:
            case 8:
            case 9:
                temp = Instantiate(Resources.Load("Prefabs/character07"), zombie_ref.position, zombie_ref.rotation) as GameObject;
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
                string pathspecial = "Prefabs/characterSp" + id;
                temp = Instantiate(Resources.Load(pathspecial), zombie_ref.position, zombie_ref.rotation) as GameObject;
                break;

            default:
                temp = Instantiate(Resources.Load("Prefabs/character01v2"), zombie_ref.position, zombie_ref.rotation) as GameObject;
                break;
        }
        
		myzombie=temp;
        temp.SetActive(true);
        temp.name = "zombie"+id;
        // The prefab is expected to carry a PersonControl2; its fields are written just after the
        // instance is activated.
        PersonControl2 person = temp.GetComponent<PersonControl2>();
        person.person_actual_type = 2;
        person.isobjetive = 1;
        person.damage_objetive = 1;
        person.startspeed = 0;
        person.start_to_up = 0;
        person.start_to_walk = 0;


        // For ids below 20, cuerpo_id is the id minus 2, so 8 gives 6; ids of 20 and up give 0.
        if (id < (20))
        {
            person.cuerpo_id = id - (2);
        }
        else
        {
            person.cuerpo_id = 0;
        }



        // A locked id is drawn with BlackMaterial and shows the blocked panel; the description
        // panel is hidden in both cases.
        if (!superzombies_permitted.Contains(id))
        {
            person.bodyrenderer.sharedMaterial = BlackMaterial;
            ui_blocked.SetActive(true); 
            ui_description.SetActive(false); 
        }
        else
        {
            ui_blocked.SetActive(false); 
            ui_description.SetActive(false); 
        }

        // anim is reassigned on every spawn, so the down/up trigger loop always drives the model
        // on screen.
        anim = temp.GetComponent<Animator>();
        
    }


	void button_back(){
        // Clearing the static makes a later visit to this room start from the default id instead
        // of the one last passed in.
        DeadHunter.zombie_permitted_inRoom = 0;
		SceneManager.LoadScene("missions");
	}

	/// <summary>
	/// Wraps from 38 back to 21, so the buttons only reach ids 21 to 38; an id outside that range
	/// can only appear as the starting one.
	/// </summary>
	void button_nextzombie(){
		numberid+=1;
        if (numberid > 38) //ULTIMO ZOMBIE ESPECIAL 
            numberid = 21;
		generapersons(numberid);
		updatename();
	}

	void button_previouszombie(){
		numberid-=1;
        if (numberid < 21)
            numberid =38;

		generapersons(numberid);
		updatename();
	}
	/// <summary>
	/// The name sits at the same index in list_zombies_names as the id in list_zombies_id; an id
	/// missing from the table shows empty text. Commit makes the tk2dTextMesh rebuild with the new
	/// text.
	/// </summary>
	void updatename(){
        if (list_zombies_id.Contains(numberid))
        {
            int index = list_zombies_id.IndexOf(numberid);
            zombiename.text = list_zombies_names[index];
        }
        else
        {
            
            zombiename.text = string.Empty;
        }

        
        zombiename.Commit();
    }


    /// <summary>
    /// Fires the down trigger and schedules up_zombie 4 to 6 seconds later, which in turn schedules
    /// the next down 7 to 14 seconds later. If anim is null, neither method reschedules, so the
    /// loop ends.
    /// </summary>
    void down_zombie()
    {
        if (anim)
        {
            anim.SetTrigger("bitgrounddown");
            Invoke("up_zombie", Random.Range(4, 7));
        }
    }

    void up_zombie()
    {
        if (anim)
        {
            anim.SetTrigger("bitgroundup");
            Invoke("down_zombie", Random.Range(7, 15));
        }
    }

    /// <summary>
    /// When PlayerPrefs "editorplus" is "Z", all 18 special ids are unlocked. Otherwise five groups
    /// of ids are checked against a saved value per group: 2 unlocks the first id of the group, 3
    /// the first two, 4 the first three and 99 all four. Any other value, including the default 0,
    /// unlocks none of them. For example, group 2 with a saved value of 3 adds 26 and 29.
    /// </summary>
    void check_zombies_blocked()
    {
        string sneeak = PlayerPrefs.GetString("editorplus", "A");
        if (sneeak == "Z")
        {
            superzombies_permitted = new List<int>() {21,25,22,24,26,29,28,30,23,32,33,36,35,31,27,34,37,38};
        }
        else
        {
            int[] zombie1 = new int[] { 21, 25, 22, 24 };
            int[] zombie2 = new int[] { 26, 29, 28, 30 };
            int[] zombie3 = new int[] { 23, 32, 33, 36 };
            int[] zombie4 = new int[] { 35, 31, 37, 38 };
            int[] zombie5 = new int[] { 27, 34, 27, 34 };

            superzombies_permitted = new List<int>();

            for (int i = 1; i <= 5; i++)
            {
                // The keys read are "last_zombie_day_unblocked_1" through
                // "last_zombie_day_unblocked_5", one per group.
                int save_day = SaveLoadData.loadInt("last_zombie_day_unblocked_"+ i, 0);

                int[] array_zombie = new int[4];

                switch (i)
                {
                    case 1:
                        array_zombie = zombie1;
                        break;
                    case 2:
                        array_zombie = zombie2;
                        break;
                    case 3:
                        array_zombie = zombie3;
                        break;
                    case 4:
                        array_zombie = zombie4;
                        break;
                    case 5:
                        array_zombie = zombie5;
                        break;

                }

                switch (save_day)
                {
                    case 99:
                        superzombies_permitted.Add(array_zombie[0]);
                        superzombies_permitted.Add(array_zombie[1]);
                        superzombies_permitted.Add(array_zombie[2]);
                        superzombies_permitted.Add(array_zombie[3]);
                        break;

                    case 4:
                        superzombies_permitted.Add(array_zombie[0]);
                        superzombies_permitted.Add(array_zombie[1]);
                        superzombies_permitted.Add(array_zombie[2]);
                        break;

                    case 3:
                        superzombies_permitted.Add(array_zombie[0]);
                        superzombies_permitted.Add(array_zombie[1]);
                        break;

                    case 2:
                        superzombies_permitted.Add(array_zombie[0]);
                        break;

                }

            }

            // The id passed in from the previous screen is always unlocked, even if saved progress
            // would not unlock it, and it is never added twice.
            if(DeadHunter.zombie_permitted_inRoom != 0 && !superzombies_permitted.Contains(DeadHunter.zombie_permitted_inRoom)){
                superzombies_permitted.Add(DeadHunter.zombie_permitted_inRoom);
            }

            Debug.Log("superzombies permitted:" + superzombies_permitted);
            string texto = string.Empty;
            foreach (int num in superzombies_permitted)
            {
                texto = texto + num + " // ";
            }
            Debug.Log("superzombies permitted:" + texto);
        }

    }


    /// <summary>
    /// Uses the asset bundle copy only when a bundle exists, DeadHunter.FirstLoadFromAssetBundle is
    /// set and the text passes the "21" check; otherwise it loads the copy from Resources. Each
    /// line must be "id;name;description": an id that is not a number makes int.Parse throw, and
    /// fewer than three fields throws when indexing. The three lists stay parallel by index.
    /// </summary>
    public void Load_ZombiesFile()
    {
        string filename = "zombiesroom";

        Debug.Log("LOAD zombies ");
        AssetBundle assetbundle = AssetBundleManager.getAssetBundle();
        TextAsset textAsset = new TextAsset();
        bool loadfromresources = true;


        if (assetbundle && DeadHunter.FirstLoadFromAssetBundle)
        {

            TextAsset loaded = assetbundle.LoadAsset(filename, typeof(TextAsset)) as TextAsset;
            if (loaded)
            {
                if (loaded.text.Length > 0)
                {
                    string[] stringload = loaded.text.Split(';');

                    // The text is split only on ';', so stringload[0] is everything before the
                    // first semicolon, which is the first line's id.
                    if (stringload[0] == "21")
                    {
                        Debug.Log("Load_zombies, CACHE ASSET BUNDLE:" + filename);
                        textAsset = loaded;
                        loadfromresources = false;
                    }
                }

            }


        }

        if (loadfromresources)
        {
            textAsset = (TextAsset)Resources.Load(filename, typeof(TextAsset));
        }



        Stream sr = new MemoryStream(textAsset.bytes);
        StreamReader reader = new StreamReader(sr);

        list_zombies_id = new List<int>();
        list_zombies_names = new List<string>();
        list_zombies_description = new List<string>();

        using (StreamReader file = new StreamReader(sr))
        {
            string line;
            while ((line = file.ReadLine()) != null)
            {
                string[] data = line.Split(';');

                list_zombies_id.Add(int.Parse(data[0]));
                list_zombies_names.Add(data[1]);
                list_zombies_description.Add(data[2]);

            }
        }

      

        reader.Close();

        Debug.Log("zombies listado total:" + list_zombies_id.Count);

    }



}
