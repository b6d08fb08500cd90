/*
 * Drives the starter-pack banner. The banner is shown while stored play time is under
 * DeadHunter.starterpackSecondsAvailable, and a self-rescheduling counterdown updates its
 * remaining-time text every second. Offer prefabs appear at a set mission, at five minutes left
 * and at expiry. Subscribers to OnActive learn whether the banner is visible, and purchases
 * reported by IAPManager can hide it.
 */
using UnityEngine;

public class starterpack_counterdown : MonoBehaviour {
	public GameObject starter_obj;
	
	public tk2dTextMesh countertext;

	private int tiempodejuego;

    public delegate void StarterPackActiveDelegate(bool active);
    public event StarterPackActiveDelegate OnActive;

	void Awake () {

        // Subscribed in Awake and removed in OnDestroy, so purchases are handled even while this
        // object is disabled.
        IAPManager.OnPackPurchased += HandleOnPackPurchased;
	}

    void HandleOnPackPurchased(string id)
    {
        if (!IAPManager.IsStarterPackAvailable())
        {
            starter_obj.SetActive(false);
            notifyAvailability();
        }
    }

	// Use this for initialization
	void Start () {
        // The banner starts hidden. If the pack is unavailable, Start returns before notifying
        // subscribers.
        starter_obj.SetActive(false);
        if (!IAPManager.IsStarterPackAvailable())
        {
            return;
        }
        tiempodejuego = PlayerPrefs.GetInt("timeplayed", 0);
		if(tiempodejuego < DeadHunter.starterpackSecondsAvailable)
		{
			Invoke("counterdown",0);
			
			starter_obj.SetActive(true);
            // Concatenates the last unlocked map, mission type and mission number. For example, 2,
            // 1 and 3 give "213". The middle offer appears once when this matches
            // DeadHunter.missiontoshowstarterpack.
            string missionFormatComplete = SaveLoadData.loadInt("last_map_unblocked", 1) + string.Empty + SaveLoadData.loadInt("last_type_mission_unblocked", 1) + string.Empty + SaveLoadData.loadInt("last_mission_number_unblocked", 1);
            if (missionFormatComplete == DeadHunter.missiontoshowstarterpack && PlayerPrefs.GetInt("startermiddleoffer", 0) == 0)
            {
                mostrar_oferta_1();
            }
		}
        else if (PlayerPrefs.GetInt("starterlastoffer", 0) == 0)
        {
            mostrar_oferta_2();
        }
        notifyAvailability();
	}

    void notifyAvailability()
    {
        if (OnActive != null)
        {
            OnActive(starter_obj.activeSelf);
        }
    }

    void mostrar_oferta_1()
    {
        GameObject obj_starter_1 = Instantiate(Resources.Load("Prefabs/ui_starterpack_middle")) as GameObject;
        PlayerPrefs.SetInt("startermiddleoffer",1);
        if (DeadHunter.ALLOW_LOGGER){
            ScreenCapture.logger_add_line("SE MUESTRA OFERTA DEL STARTER PACK MIDDLE");
        }
    }
    void mostrar_oferta_2()
    {
        GameObject obj_starter_2 = Instantiate(Resources.Load("Prefabs/ui_starterpack_last")) as GameObject;
        // Sets the session flag that makes store items show zeros instead of the countdown.
        DeadHunter.starterlastopportunidad = true;
        if (DeadHunter.ALLOW_LOGGER){
            ScreenCapture.logger_add_line("SE MUESTRA OFERTA DEL STARTER PACK ULTIMA OPORTUNIDAD");
        }
    }
    void mostrar_oferta_3()
    {
        GameObject obj_starter_2 = Instantiate(Resources.Load("Prefabs/ui_starterpack_last")) as GameObject;
        
        if (DeadHunter.ALLOW_LOGGER){
            ScreenCapture.logger_add_line("SE MUESTRA OFERTA DEL STARTER PACK LAST");
        }
    }

    // Update is called once per frame
    void Update () {
	}

    void OnDisable()
    {
        CancelInvoke("counterdown");
    }

	void counterdown(){
		
		tiempodejuego = PlayerPrefs.GetInt("timeplayed",0);
		// Remaining seconds include this session's DeadHunter.contadorsegundosjugados. For
		// example, 7200 available, 3000 stored and 125 this session give 4075, displayed as
		// "1:07:55" with hours unpadded.
		int total_time = DeadHunter.starterpackSecondsAvailable - (tiempodejuego + DeadHunter.contadorsegundosjugados);
		int h = total_time/3600;
		int m = (total_time%3600)/60;
		int s = (total_time%3600)%60;
		string sstring = (s <= 9) ? ("0" + s.ToString()) : (string.Empty + s);

        m = (m <= 0) ? 0 : m;

        string mstring = (m <= 9) ? ("0" + m.ToString()) : (string.Empty + m);
		
		countertext.text = (h + ":" + mstring + ":" + sstring);
		countertext.Commit();
        // The five-minute offer is shown once per device, guarded by "starterlastseconds".
        if (total_time <= 300 && PlayerPrefs.GetInt("starterlastseconds", 0) == 0)
        {
            mostrar_oferta_3();
            PlayerPrefs.SetInt("starterlastseconds", 1);
        }
		// At zero the banner hides and subscribers are told. Otherwise the next tick is scheduled,
		// a chain that OnDisable cancels.
		if(total_time <= 0){
			countertext.text = "00:00:00";
			starter_obj.SetActive(false);
			
            if (PlayerPrefs.GetInt("starterlastoffer", 0) == 0)
            {
                mostrar_oferta_2();
            }
            notifyAvailability();
		} else {
		   Invoke("counterdown",1);
		}
	}
	
	void show_starter_pack(){
		
		// Reuses an existing "uiIAPurchases" object, or instantiates one and gives it that name so
		// later lookups find it.
		GameObject temp_store = GameObject.Find("uiIAPurchases") as GameObject;
        if (!temp_store)
        {
			temp_store = Instantiate(Resources.Load("Prefabs/uiIAPurchases")) as GameObject;
			temp_store.name = "uiIAPurchases";
		}
		DHStorekit temp_store_store = temp_store.GetComponent<DHStorekit>();
		if(temp_store_store){
			temp_store_store.pre_load_store(3, null);
		}

        if (DeadHunter.ALLOW_LOGGER){
            ScreenCapture.logger_add_line("HAS PULSADO EL BANNER LATERAL DEL STARTER PACK DEL MENU PRINCIPAL");
        }
   
	     
	}

    void OnDestroy()
    {

        IAPManager.OnPackPurchased -= HandleOnPackPurchased;
	}
	
}
