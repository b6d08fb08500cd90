/*
 * Opens the in-app purchase store on the Extreme Pack, reusing the store object if one is present
 * or creating it from a prefab.
 */
using UnityEngine;

public class openExtremPack : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void show_extreme_pack() {
		GameObject miuiiap = GameObject.Find("uiIAPurchases");
		if(!miuiiap){
			
			Object resObj = Resources.Load("Prefabs/uiIAPurchases");
			
			miuiiap = (GameObject)GameObject.Instantiate(resObj); 
			// Naming the copy lets later GameObject.Find calls reuse it instead of creating
			// another.
			miuiiap.name="uiIAPurchases";
		}
		DHStorekit songGo = miuiiap.GetComponent<DHStorekit>();
		if(songGo)
			songGo.pre_load_store((int)DHStorekit.SHOP_STORE_ID.ExtremePack);

		if(DeadHunter.ALLOW_LOGGER) ScreenCapture.logger_add_line("HAS PULSADO EL BANNER LATERAL DEL EXTREME PACK DEL MENU PRINCIPAL");
	}
}
