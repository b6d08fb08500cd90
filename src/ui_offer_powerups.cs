/*
 * Powerup offer popup. Start marks a UI window as open, plays its sound at the effects volume and
 * finds the results screen. The handlers then leave the popup in one of three ways: load the shop
 * scene with a random weapon, open the purchase prefab, or hide it and restart through the results
 * screen.
 */
using UnityEngine;

public class ui_offer_powerups : MonoBehaviour {

	public AudioSource myaudio;

	private ui_resultado myui_resultado;

	// Use this for initialization
	void Start () {
		DeadHunter.is_ui_window_opened=true;
		if(myaudio)
		{
			myaudio.volume = DeadHunter.effects_volumen;
			
			if (myaudio.volume > 0)
			{
				myaudio.Play();
			}
		}

		myui_resultado = FindObjectOfType(typeof(ui_resultado)) as ui_resultado;

	
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	void show_shop()
	{
		
		int[] randomweapons = {12,13,14,16};
		
		
		// The int overload of Random.Range excludes the upper bound, so r is 0 to 3 and each
		// listed id has an equal chance.
		int r = Random.Range(0,randomweapons.Length);
		int wi = randomweapons[r];
		
		DeadHunter.shop_show_id_weapon = wi;
		
		UnityEngine.SceneManagement.SceneManager.LoadScene("tienda");

	}

	void rechazar_oferta()
	{
		DeadHunter.is_ui_window_opened=false;
		this.gameObject.SetActive(false);
		
		if(myui_resultado)
		{
			myui_resultado.reiniciar();
		}
	}
	
	void show_iap()
	{
			this.gameObject.SetActive(false);
			GameObject storekit = GameObject.Find("uiIAPurchases");
			
			// Reuses an object already named uiIAPurchases; otherwise it loads the prefab and
			// renames it so a later Find hits it instead of creating a duplicate.
			if(!storekit)
			{
				storekit = Instantiate(Resources.Load("Prefabs/uiIAPurchases")) as GameObject;
				storekit.name = "uiIAPurchases";
			}
			DHStorekit myddh = storekit.GetComponent<DHStorekit>();
			if (myddh)
			{
				myddh.pre_load_store(3);
			}
        
        if (myui_resultado)
        {
            myui_resultado.activar_boton_reiniciar();
            myui_resultado.activar_boton_siguiente();
        }
	}
}
