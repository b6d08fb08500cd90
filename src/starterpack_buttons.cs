/*
 * Plays an opening sound at the effects volume, then offers two handlers that each hide this
 * object: one finds or instantiates the purchase UI and preloads its store with 3, the other can
 * record the last offer as refused.
 */
using UnityEngine;

public class starterpack_buttons : MonoBehaviour 
{
	public AudioSource myaudio;

	public bool cancelarofertadeverdad;
	// Use this for initialization
	void Start () 
	{
		if (myaudio)
		{
			myaudio.volume = DeadHunter.effects_volumen;
			if (myaudio.volume > 0)
				myaudio.Play ();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void show_starter_pack()
	{
		GameObject obj = GameObject.Find("uiIAPurchases");
		if (!obj)
		{
			obj = (GameObject)Instantiate(Resources.Load("Prefabs/uiIAPurchases"));
			obj.name = "uiIAPurchases";
		}

		DHStorekit store = obj.GetComponent<DHStorekit>();
		if (store)
		{
			store.pre_load_store(3, null);
		}
		gameObject.SetActive (false);
	}

	void rechazar_ultima_oferta()
	{
		if (cancelarofertadeverdad)
		{
			if (DeadHunter.starterlastopportunidad)
			{		
				// Written only when cancelarofertadeverdad is set and the last-opportunity flag is
				// on.
				PlayerPrefs.SetInt ("starterlastoffer", 1);
			}
		}

		gameObject.SetActive (false);
	}



}
