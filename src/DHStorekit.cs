/*
 * Runs an in-game shop screen: it builds a scrolling list of packs filtered by category, fills in
 * localized prices from the Google Play billing inventory, and grants coins, gold, weapons or
 * consumables when a purchase completes. Either pre_load_store (then Start) or one of the show_*
 * methods sets three show flags that create_items reads. requestIAP_items then either replays
 * cached SKU data or queries the inventory, and the success handler copies prices into the
 * itemskit entries by product id. payHandler opens the waiting dialog and grants through Buy and
 * CompraRealizada, which applies rewards, persists flags and marks the product as pending
 * consumption until consumePurchaseSucceededEvent clears it. close_store either returns to the
 * category menu or tears the whole store down.
 */
using UnityEngine;
using System.Collections.Generic;


public class DHStorekit : MonoBehaviour {

	/// <summary>
	/// Holds the most recently awakened store, assigned in Awake.
	/// </summary>
	public static DHStorekit instence;
	
	
	/// <summary>
	/// Cached results of the last successful inventory query; a non-null _skus lets
	/// requestIAP_items skip a new billing query.
	/// </summary>
	private List<GooglePurchase> _purchases;
	private List<GoogleSkuInfo> _skus;
	public GameObject categoriasOBJ;
	private bool canMakePayments;
	
	public tk2dUIScrollableArea scrollableArea;
	public Transform content_list;
	public GameObject item_template;
	public GameObject item_doublepack;
	public GameObject item_starterpack;
	public GameObject item_extremepack;
	public GameObject item_publi;
	public GameObject item_survivalpack;
	public GameObject item_dailypack;
	
	public GameObject ui_global_container;
	
	public GameObject ui_purchasing_process;
	public tk2dTextMesh ui_purchasing_mensaje_title;
	public tk2dTextMesh ui_purchasing_mensaje;
	public GameObject ui_purchasing_btn_close;
	public GameObject ui_loading_text;
	private tk2dTextMesh loading_text;
	private HeartsControl myheartcontrol;
	/// <summary>
	/// Prefab picked per pack type inside create_items; null for types 20 to 22, whose object comes
	/// from IAPManager.InstantiateSKPrefab instead.
	/// </summary>
	private GameObject item_to_show;
	/// <summary>
	/// Holds one entry per IAPManager pack index, with null where the pack is not shown, so
	/// itemskit[i] always matches pack i.
	/// </summary>
	public List<DHStoreKit_Item> itemskit;
	/// <summary>
	/// Every instantiated list object, including the publi item, so a category switch or a return
	/// to the menu can destroy them all.
	/// </summary>
	public List<GameObject> items_shop;
	public bool show_special_packs=true;
	public bool show_gold_packs=true;
	public bool show_money_packs=true;
	public tk2dTextMesh ui_sms_text;
	public GameObject pre_loader_obj;
	/// <summary>
	/// Set by CompraRealizada; while true, dismissing the info dialog closes the whole store.
	/// </summary>
	private bool purchased_succesfully_completed;

	public GameObject panel_dinero;
	AutoFireCS myfirecs;
	/// <summary>
	/// UI camera size saved in Start before it is widened, and put back by close_store.
	/// </summary>
	float oldortographicvalue;

	public tk2dTextMesh coins_text;
	public tk2dTextMesh golds_text;

	/// <summary>
	/// Set when a purchase happens in the "main" scene so close_store rebuilds the menu weapons.
	/// </summary>
	private bool resetscene;

	public string temp_compra_moneda="USD";
	public GameObject boton_atras_arriba;
	private bool restore_android;
	/// <summary>
	/// Final price in currency units; CompraRealizada multiplies it by 100 into an integer revenue.
	/// </summary>
	public double temp_compra_preciofinal = 0;
	/// <summary>
	/// True once pre_load_store ran; Start then builds the items directly, and close_store skips
	/// the return to the category menu.
	/// </summary>
	bool preload;

	public GameObject button_recover_extreme;
	/// <summary>
	/// Scroll percent applied after building the list; zero leaves the scroll position alone.
	/// </summary>
	float manual_scroll;

    // Analytics data
    private string ga_currency = "USD";
    private string ga_receipt = string.Empty;
    private int ga_amount;
    private string ga_signature = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	public GameObject ItemsAnchorPoint;

    private void Awake() {
        instence = this;
        print("-----close-----");
    }

	// The store types of pre_load_store: money packs, gold packs, special packs, special packs scrolled down.
	public enum SHOP_STORE_ID { Money = 1, Gold, Packs, ExtremePack }

	// The one-argument form that callers and SendMessage use.
	public void pre_load_store(int tipo){
		pre_load_store(tipo, null);
	}

	/// <summary>
	/// Configures the store before Start by setting the show flags and, for types 1 and 2, a
	/// shortage message. A passed obj is hidden and remembered so close_store re-enables it instead
	/// of clearing is_ui_window_opened. Any tipo outside 1 to 4 leaves the flags at their current
	/// values. Items are not built here; Start builds them because preload is now true.
	/// </summary>
	public void pre_load_store(int tipo, GameObject obj){
		DeadHunter.is_ui_window_opened=true;
		preload=true;
		Debug.Log("preload store");
		if (obj) {
			pre_loader_obj=obj;
			obj.SetActive(false);
		}
		categoriasOBJ.SetActive(false);
		switch (tipo) {
		case 1:
			ui_sms_text.gameObject.SetActive(true);
			ui_sms_text.text=LoadLanguage.gettext("NO ENOUGH MONEY");
			ui_sms_text.Commit();
			show_special_packs=false;
			show_gold_packs=false;
			show_money_packs=true;
			break;
		case 2:
			ui_sms_text.gameObject.SetActive(true);
			ui_sms_text.text=LoadLanguage.gettext("NO ENOUGH GOLD");
			ui_sms_text.Commit();
			show_special_packs=false;
			show_gold_packs=true;
			show_money_packs=false;
			break;
		case 3:	
			show_special_packs=true;
			show_gold_packs=false;
			show_money_packs=false;
			break;
		case 4:	
			show_special_packs=true;
			show_gold_packs=false;
			show_money_packs=false;
			// 0.9 scrolls most of the way down the list when it is built.
			manual_scroll=0.9f;
			break;
		}
	}

	/// <summary>
	/// Clears the current list, switches to gold only, rebuilds, then requests prices. create_items
	/// must run first, because price filling walks the new itemskit.
	/// </summary>
	void show_gold(){
		foreach (GameObject obj in items_shop) {
			Destroy(obj);
		}
		items_shop=new List<GameObject>();
		categoriasOBJ.SetActive(false);
		show_special_packs=false;
		show_gold_packs=true;
		show_money_packs=false;
		create_items();
		requestIAP_items();
	}
	
	void show_packs(){
		foreach (GameObject obj in items_shop) {
			Destroy(obj);
		}
		items_shop=new List<GameObject>();
		categoriasOBJ.SetActive(false);
		show_special_packs=true;
		show_gold_packs=false;
		show_money_packs=false;
		create_items();
		requestIAP_items();
	}
	
	void show_money(){
		foreach (GameObject obj in items_shop) {
			Destroy(obj);
		}
		items_shop=new List<GameObject>();
		categoriasOBJ.SetActive(false);
		show_special_packs=false;
		show_gold_packs=false;
		show_money_packs=true;
		create_items();

		requestIAP_items();
	}

	/// <summary>
	/// With cached data it replays queryInventorySucceededEvent, which also repeats the pending
	/// consume and the restore dialog whenever the cached purchases list is not empty. Otherwise it
	/// queries every pack id and shows the loading text until the result arrives.
	/// </summary>
	void requestIAP_items () {
		if (_skus!=null) { // There's information about the items for sale
			ui_loading_text.SetActive(false);
			queryInventorySucceededEvent(_purchases,_skus);
		} else { // There's no information about the items for sale
			Debug.Log("billingSupportedEvent");
			canMakePayments=true;
			// One SKU per pack index, from 0 to NumPacks-1.
			string[] skus = new string[IAPManager.NumPacks] ;
			for (int i=0;i<IAPManager.NumPacks;i++)
			{
				skus[i]=IAPManager.GetId(i);
				Debug.Log("GoogleIAB SKU:" + skus[i]);
			}
			ui_loading_text.SetActive(true);
			GoogleIAB.queryInventory(skus);
		}
	}

	// Use this for initialization
	void Start () {
	
		// Without a prior pre_load_store call no items are built here; the category menu stays
		// visible until a show_* method runs.
		DeadHunter.press_android_button=false;
		DeadHunter.nopausestatus=true;
		purchased_succesfully_completed=false;
		Debug.Log("start store");
		DeadHunter.is_ui_window_opened=true;

		myheartcontrol=FindObjectOfType<HeartsControl>();

		update_value_money();

		loading_text=ui_loading_text.GetComponent<tk2dTextMesh>();

		item_template.SetActive(false);
		ui_purchasing_process.SetActive(false);

		if (! IAPManager.IAPlist_PRE_loaded) {
			IAPManager.Load_IAPs();
		}

		// Removed again in OnDestroy; any new pack announcement closes the store.
		IAPManager.OnNewPacks += NewPacksAvailable;

		if (preload) {
			create_items();
		}
		
		GoogleIAB.init(DeadHunter.iabbillingid);
		GoogleIAB.setAutoVerifySignatures(true);

		// When AutoFireCS is present, the store is moved to a fixed spot, the money panel is
		// shown, and the UI camera is widened to 80 after saving its old size.
		AutoFireCS firecs=FindObjectOfType<AutoFireCS>();
		if (firecs) {
			myfirecs=firecs;
			transform.position=new Vector3(-412.62f,14.27f,50);
			panel_dinero.SetActive(true);
			oldortographicvalue=myfirecs.camaraUI.orthographicSize;
			
			myfirecs.camaraUI.orthographicSize=80;

			boton_atras_arriba.SetActive(false);
		}

		string level_playing = LoadMission.last_map_played + "" + LoadMission.last_type_mission_played + "" + LoadMission.last_number_mission_played;

        if (DeadHunter.ALLOW_LOGGER) ScreenCapture.logger_add_line("SE ABRE COMPRAS IAP");

		// Offline message: it goes through SetLanguageText when the label has one, so the text can
		// be relocalized, else it is written directly.
		if (Application.internetReachability == NetworkReachability.NotReachable && loading_text) {
			SetLanguageText languagetext = loading_text.GetComponent<SetLanguageText>();
			if (languagetext) {
				languagetext.textKey = "REQUIERE CONEXION A INTERNET";
				languagetext.updatetext();
			} else {
				loading_text.text = LoadLanguage.gettext("REQUIERE CONEXION A INTERNET");
				loading_text.Commit();
			}
		}
	}
	
	void NewPacksAvailable (int obj){
		close_store();
	}

	
	void recover_bug_pack03(){
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Reads the persisted gold and money totals and writes them into the two header labels.
	/// </summary>
	void update_value_money(){
		int goldplayer=SaveLoadData.loadInt("gold",0);
		int coinsplayer=SaveLoadData.loadInt("money",0);

		coins_text.text=""+coinsplayer+"";
		coins_text.Commit();

		golds_text.text=""+goldplayer+"";
		golds_text.Commit();
	}
	
	/// <summary>
	/// Builds the list left to right at 55 units per slot from the template position. Slot 0 holds
	/// the publi item if extraHearts is 0, otherwise packs start at slot 0. Example: publi plus
	/// three shown packs puts packs at +55, +110 and +165, leaves indice at 4, and sets the content
	/// length to 240.
	/// </summary>
	void create_items () {
		itemskit=new List<DHStoreKit_Item>();
		items_shop = new List<GameObject>() ;
		int indice = 1;

		// Any completed purchase sets extraHearts to 1, so the publi item disappears afterwards.
		if (PlayerPrefs.GetInt("extraHearts",0)==0) {
			GameObject obj=(GameObject)Instantiate(item_publi, item_template.transform.position, Quaternion.identity);
			obj.transform.parent=content_list;
			obj.SetActive(true);
			items_shop.Add(obj);
		} else {
			indice = 0;
		}


		int currentRegion = GetCurrentRegion();
			
		for (var i=0;i<IAPManager.NumPacks;i++) {
			
			bool showable=IAPManager.CanBeShowed(i);
		
			if (showable) {
				
				int type=IAPManager.GetType(i);
				switch (type) {
				case 1: // Gold
					if (!show_gold_packs) showable=false;
					item_to_show=item_template;
					break;
				case 2: // Money
					if (!show_money_packs) showable=false;
					item_to_show=item_template;
					break;
				case 10: // Starter Pack
					if (!show_special_packs) showable=false;
					item_to_show=item_starterpack;
					break;
				case 11: // Double Pack
					if (!show_special_packs) showable=false;
					item_to_show=item_doublepack;
					break;
				case 12: // Extreme Pack
					if (!show_special_packs) showable=false;
					item_to_show=item_extremepack;
					break;
				case 13: // Survival Pack
					if (!show_special_packs) showable=false;
					item_to_show=item_survivalpack;
					break;
				case 14: // Daily Pack
					if (!show_special_packs) showable=false;
					item_to_show=item_dailypack;
					break;
				case 20:
				case 21:
				case 22: // Advanced Pack	
					if (!show_special_packs) showable=false;
					item_to_show=null;
					break;
				}

				if (showable) {
					// Weapon packs tied to another region are hidden but still get a null
					// placeholder to keep index alignment.
					bool isweapon = IAPManager.GetPrimaryWeapon(i) >= 0;
					if (isweapon && IAPManager.GetRegion(i) != currentRegion) {
						itemskit.Add(null);
					} else {
						GameObject obj;
						if (item_to_show) {
							obj=(GameObject)Instantiate(item_to_show, item_template.transform.position+new Vector3(55*indice,0,0), Quaternion.identity);
						} else {
							obj=IAPManager.InstantiateSKPrefab(i);
							obj.transform.position = item_template.transform.position+new Vector3(55*indice,0,0);
							obj.transform.rotation = Quaternion.identity;
						}
						indice+=1;
						obj.transform.parent=content_list;
						obj.SetActive(true);
										
								
						// Copies the pack's id, type, deal flag and percentage into the item;
						// prices come later from queryInventorySucceededEvent.
						DHStoreKit_Item item= obj.GetComponent<DHStoreKit_Item>();
						item.IAPProductsList_index = i;
						Pack pack = IAPManager.GetPack(i);
						item.productidentifier = pack.IDProduct;
						item.type_product = pack.PType;
						item.isDeal = pack.Deal?1:0;
						item.porcentaje=pack.Percentage;
						item.updateText();
						itemskit.Add(item);
						items_shop.Add(obj);              
					}
				} else {
					itemskit.Add(null);
				}
			} else {
				itemskit.Add(null);
			}
		}
		scrollableArea.ContentLength = indice*60;
		if (manual_scroll>0) {
			scrollableArea.SetScrollPercentWithoutEvent(manual_scroll);
		}
		item_template.SetActive(false);
		ui_loading_text.SetActive(false);
	}
	
	/// <summary>
	/// With traducir set, both strings go through LoadLanguage.gettext; callers pass false when the
	/// text is already translated. The close button is hidden while waiting on the store, so the
	/// user cannot dismiss that state.
	/// </summary>
	void open_ui_purchasing_info(string title, string mensaje, bool botoncloseactivo, bool traducir){
		if (traducir) {
			ui_purchasing_mensaje_title.text=LoadLanguage.gettext(title);
		} else {
			ui_purchasing_mensaje_title.text=title;
		}
		ui_purchasing_mensaje_title.Commit();
		
		if (traducir) {
			ui_purchasing_mensaje.text=LoadLanguage.gettext(mensaje);
		} else {
			ui_purchasing_mensaje.text=mensaje;
		}
		ui_purchasing_mensaje.Commit();
		
		ui_purchasing_process.SetActive(true);
		if (botoncloseactivo) ui_purchasing_btn_close.SetActive(true);
		else ui_purchasing_btn_close.SetActive(false);
	}
	
	/// <summary>
	/// Hides the dialog; after a successful purchase it also closes the store.
	/// </summary>
	void close_ui_purchasing_info(){
		ui_purchasing_process.SetActive(false);
		if (purchased_succesfully_completed) {
			close_store();
		}
	}
	
	/// <summary>
	/// Refreshes every ui_consumibles in the scene so the new consumable counts show at once.
	/// </summary>
	void upadte_consumibles_ui(){
		ui_consumibles[] listaconsumibles = FindObjectsOfType<ui_consumibles>();
		foreach (ui_consumibles item in listaconsumibles) {
			if (item) item.update_values();
		}
	}
	
	/// <summary>
	/// Looks up the weapon's is_primary value by its position in WeaponsManager.id_arma. With 1,
	/// the weapon is equipped as primary, selected and unlocked. With 0, it becomes the secondary,
	/// selected and unlocked. With 2 it is a consumable, and cantidad is added to the count stored
	/// under its prefab name: purchase_Weapon(12,10,0) adds 10 to item 12's stored count.
	/// </summary>
	void purchase_Weapon(int ID_WEAPON, int cantidad, int level){
		print(ID_WEAPON + "--------װ��-------------"+cantidad +"------------level-------"+level);
		Debug.Log("purchasing weapon: " + ID_WEAPON);
		int indice=WeaponsManager.id_arma.IndexOf(ID_WEAPON);
		int tipo = WeaponsManager.is_primary[indice];
		
		if (tipo==1) {
			WeaponsManager.id_arma_primaria=ID_WEAPON;
			SaveLoadData.saveInt("id_arma_primaria",ID_WEAPON);
			SaveLoadData.saveInt("id_arma_selected",ID_WEAPON);
			WeaponsManager.id_arma_selected=ID_WEAPON;
			SaveLoadData.saveInt("weapon_"+ID_WEAPON+"_unlocked",1);
		} else if (tipo==0) {
			WeaponsManager.id_arma_secundaria=ID_WEAPON;
			SaveLoadData.saveInt("id_arma_secundaria",ID_WEAPON);
			SaveLoadData.saveInt("id_arma_selected",ID_WEAPON);
			SaveLoadData.saveInt("weapon_"+ID_WEAPON+"_unlocked",1);
		} else if (tipo==2) {
			int cantidadactual = SaveLoadData.loadInt(WeaponsManager.arma_prefab_name[ID_WEAPON],0);
			cantidadactual+=cantidad;
			SaveLoadData.saveInt(WeaponsManager.arma_prefab_name[ID_WEAPON],cantidadactual);
		}

		// PACK REQUIRED
		if (tipo!=2) {
			// For non-consumables, a positive level sets power, stability, zoom and capacity to
			// that same value.
			if (level>0) {
				string skey;

				skey="status_weapon_"+ID_WEAPON+"_power";
				SaveLoadData.saveInt(skey,level);

				skey="status_weapon_"+ID_WEAPON+"_stability";
				SaveLoadData.saveInt(skey,level);

				skey="status_weapon_"+ID_WEAPON+"_zoom";
				SaveLoadData.saveInt(skey,level);

				skey="status_weapon_"+ID_WEAPON+"_capacity";
				SaveLoadData.saveInt(skey,level);

			}
		}
		Debug.Log("purchased weapon: " + ID_WEAPON+" level:"+level);
	}
	
	/// <summary>
	/// Prefers the live goldcontrol so the on-screen counter updates; otherwise it adds to the
	/// saved total directly. Both paths then refresh the store labels.
	/// </summary>
	void add_gold(int cantidad){
		goldcontrol goldcontrol = FindObjectOfType<goldcontrol>();
		if (goldcontrol) {
			goldcontrol.sumacoins(cantidad,true);
		} else {
			int goldplayer=SaveLoadData.loadInt("gold",0);
			goldplayer+=cantidad;
			SaveLoadData.saveInt("gold",goldplayer);
		}
		update_value_money();
		if (DeadHunter.ALLOW_LOGGER) ScreenCapture.logger_add_line("AHORA TIENES "+SaveLoadData.loadInt("gold",0) + " DE ORO");
	}
	
	/// <summary>
	/// Same pattern as add_gold, for the money total and moneycontrol.
	/// </summary>
	void add_coins(int cantidad){
		moneycontrol mymoneycontrol = FindObjectOfType<moneycontrol>();
		if (mymoneycontrol) {
			mymoneycontrol.sumacoins(cantidad,true);
		} else {
			int moneyplayer=SaveLoadData.loadInt("money",0);
			moneyplayer+=cantidad;
			SaveLoadData.saveInt("money",moneyplayer);
		}
		update_value_money();
		if (DeadHunter.ALLOW_LOGGER) ScreenCapture.logger_add_line("AHORA TIENES "+SaveLoadData.loadInt("money",0) + " DE DINERO");
	}
	
	void restoreAllPurchases(){
	}
	
	/// <summary>
	/// Looks up the amount for this product in AdsManager.moneyDic and passes it to
	/// AdsManager.instance.pay.
	/// </summary>
	public void buyproduct(string productidentifier){
		AdsManager.instance.pay(AdsManager.moneyDic[productidentifier]);
		if (ui_purchasing_process.activeSelf) {
			Debug.Log("[DHStorekit:buyproduct] Purchasing process active");
			return;
		}
	}
		
	
	/// <summary>
	/// Suppresses temporary notifications and shows a dialog with no close button, then grants the
	/// product; the success dialog from CompraRealizada replaces the waiting text.
	/// </summary>
	public void payHandler(string productidentifier)
	{
		DeadHunter.allow_temp_notifications=false;
		open_ui_purchasing_info("PURCHASE PROCESS","PLEASE WAIT, CONNECTING TO STORE",false, true);
		Buy(productidentifier);
		if (DeadHunter.ALLOW_LOGGER) ScreenCapture.logger_add_line("QUIERE COMPRAR EL IAP "+productidentifier);

	}


	
	
	/// <summary>
	/// Grants the product by passing the id straight to CompraRealizada.
	/// </summary>
	void Buy(string id){
		CompraRealizada(id);
	}
	
	/// <summary>
	/// nopausestatus is cleared even when the open purchase dialog stops the close. If the store
	/// was opened from the category menu and a category is showing, the first close goes back to
	/// the menu and clears the list; a second close tears the store down. Example: menu, then gold,
	/// then close shows the menu again, and close once more destroys the store.
	/// </summary>
	public void close_store () {
		DeadHunter.nopausestatus=false;
        if (ui_purchasing_process && ui_purchasing_process.activeSelf) return;
		if (categoriasOBJ && !categoriasOBJ.activeSelf && !preload) {
			categoriasOBJ.SetActive(true);
			foreach (GameObject obj in items_shop) {
				Destroy(obj);
			}
			items_shop=new List<GameObject>();
			itemskit=new List<DHStoreKit_Item>();
		}else{
			// Restores the object hidden by pre_load_store; only without one is the global UI
			// window flag cleared.
			if (pre_loader_obj) {
				pre_loader_obj.SetActive(true);
			}else{
				DeadHunter.is_ui_window_opened=false;
			}
			if (DeadHunter.starterlastopportunidad) {
				PlayerPrefs.SetInt("starterlastoffer",1);
				DeadHunter.starterlastopportunidad=false;
			}

			if (gameObject) gameObject.SetActive(false);
			if (myfirecs) {
				myfirecs.camaraUI.orthographicSize=oldortographicvalue;
			}
			// After a purchase in the main scene, the menu weapons are rebuilt so new unlocks
			// appear.
			if (resetscene) {
				if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name=="main") {
					MenuControl menucontrol = FindObjectOfType<MenuControl>();
					if (menucontrol) {
						menucontrol.create_weapons();
					}
				}
			}
			DeadHunter.press_android_button=false;
			Destroy (gameObject);
		}

	}
	
	void OnEnable() {
	}
	
	void OnDisable() {
	}

	/// <summary>
	/// Queries the same SKU list as requestIAP_items, without showing the loading text.
	/// </summary>
	void billingSupportedEvent() {
		Debug.Log("billingSupportedEvent");
		canMakePayments=true;

		string[] skus = new string[IAPManager.NumPacks] ;
		for (int i=0;i<IAPManager.NumPacks;i++)
		{
			skus[i]=IAPManager.GetId(i);
			Debug.Log("GoogleIAB SKU:" + skus[i]);
		}
		GoogleIAB.queryInventory(skus);
	}

	void billingNotSupportedEvent(string error) {
		canMakePayments=false;
		Debug.Log("billingNotSupportedEvent: " + error);
	}

	/// <summary>
	/// Caches both lists, retries any pending consume, consumes owned purchases, then fills the
	/// prices. Only products in the PURCHASED state are written into ar_purchases, so the slots
	/// left over stay null. Both restore messages show purchases.Count, which includes items in
	/// other states.
	/// </summary>
	void queryInventorySucceededEvent (List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) {

		ui_loading_text.SetActive(false);

		Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}",
		                        purchases.Count, skus.Count));
		_purchases = purchases;
		_skus = skus;

		// consumopendiente is written at the end of CompraRealizada and deleted only when the
		// consume succeeds, so it is retried on every query until then.
		if (PlayerPrefs.HasKey("consumopendiente")) {
			GoogleIAB.consumeProduct(PlayerPrefs.GetString("consumopendiente"));
		}

		if(purchases.Count>0) {
			restore_android=true;
			open_ui_purchasing_info(LoadLanguage.gettext("RESTORE PROCESS"),LoadLanguage.gettext("RESTORING TRANSACTIONS")+": "+(purchases.Count),false, false);
			string[] ar_purchases = new string[purchases.Count];

			int i = 0;
			foreach (GooglePurchase p in purchases)
			{
				Debug.Log("COMPRAS: "+p.productId);

				Debug.Log("estado: "+p.purchaseState);

				if (p.purchaseState==GooglePurchase.GooglePurchaseState.PURCHASED) {
					Debug.Log("VAS A CONSUMIR:"+p.productId);
					ar_purchases[i]=p.productId;
					i++;
				}

			}
			if(restore_android) {
				GoogleIAB.consumeProducts(ar_purchases);
				open_ui_purchasing_info(LoadLanguage.gettext("RESTORE PROCESS"),LoadLanguage.gettext("RESTORE SUCCESFULLY")+": "+(purchases.Count),true, false);
			}
		}

		Debug.Log(string.Format("productListReceivedEvent. total products received: " + skus.Count));
		IAPManager.IAPlist_loaded=true;

		foreach (GoogleSkuInfo p in skus)
		{
			Debug.Log(p.ToString() + "\n");
		}
		// Matches each SKU to the items with the same product id and copies its price, currency
		// and title; ga_currency ends up as the currency of the last match.
		for (int i=0; i<skus.Count; i++) {
			foreach (DHStoreKit_Item item in itemskit) {
				if (item!=null) {
					if (item.productidentifier==skus[i].productId) {
						Debug.Log("Localizing iap title: "+item.productidentifier+"\n");
						item.storekit_loaded_formattedPrice=skus[i].price;
						item.storekit_price=skus[i].price;
						item.storekit_moneda=skus[i].priceCurrencyCode;
						item.storekit_loaded_title=skus[i].title;
						item.storekit_loaded=true;
						item.updateText();
						ga_currency = skus[i].priceCurrencyCode;
					}
				}
			}
		}
	}

	void queryInventoryFailedEvent(string error) {
		Debug.Log("queryInventoryFailedEvent: " + error);
	}

	void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature) {
	}

    /// <summary>
    /// Maps each product id, whether a live id or its test alias, to a reward and a message, then
    /// runs the shared bookkeeping after the switch. An id that matches no case and no IAPManager
    /// pack still counts as a success, with an empty message.
    /// </summary>
    public void CompraRealizada(string identificador)
    {
		string msgCommprar=string.Empty;
		string coleccionar=string.Empty;
		switch (identificador)
		{
		case "com.peltara.zhunter.starterpack01":
		case "test.deadhunter.packs.pack01":

			purchase_Weapon(6,0,0); // sheriff desert
			purchase_Weapon(27,0,0); // vulcan cannon

			// Once the nIAP key exists, the starter pack gives 5 of each consumable instead of 10.
			if (!PlayerPrefs.HasKey("nIAP")) {
				purchase_Weapon(12,10,0); // 10 bomb
				purchase_Weapon(13,10,0); // 10 timebomb
				purchase_Weapon(16,10,0); // 10 overload
				
				upadte_consumibles_ui();
			} else {
				purchase_Weapon(12,5,0); // 5 bomb
				purchase_Weapon(13,5,0); // 5 timebomb
				purchase_Weapon(16,5,0); // 5 overload
				
				upadte_consumibles_ui();
			}
			msgCommprar=LoadLanguage.gettext("STARTER PACK PURCHASED!");
			
			PlayerPrefs.SetInt("starterlastoffer",1);

			break;
		case "com.peltara.zhunter.doublepack01":
		case "test.deadhunter.packs.pack02":
			// Heart refill every 5 minutes, hearts topped up to the maximum, and coin and secret
			// box multipliers set to 2, both in memory and in saved data.
			DeadHunter.heart_every_minutes=5;
			SaveLoadData.saveInt("heart_every_minutes",5);


			HeartsControl theheartcontrol=FindObjectOfType<HeartsControl>();
			theheartcontrol.update_hearts(theheartcontrol.maxHearts);

			EncryptedPlayerPrefs.SetInt("actual_hearts",10);
			
			SaveLoadData.saveInt("multiplier_coins",2);
			DeadHunter.multiplier_coins=2;
			SaveLoadData.saveInt("multiplier_secretbox",2);
			DeadHunter.multiplier_secretbox=2;
			msgCommprar=LoadLanguage.gettext("DOUBLE PACK PURCHASED!");

			break;
		case "com.peltara.zhunter.extremepack01":
		case "test.deadhunter.packs.pack03":
			
			purchase_Weapon(25,0,0);//Vampire lizard
			purchase_Weapon(23,0,0);//w-45 dual
			
			// The extreme pack's consumables are granted only while the itemspack03 key is absent;
			// its two weapons are granted every time.
			if (!PlayerPrefs.HasKey("itemspack03")) {
				purchase_Weapon(12,15,0); // 15 bomb
				purchase_Weapon(13,15,0); // 15 timebomb
				purchase_Weapon(16,15,0); // 15 overload
				PlayerPrefs.SetInt("itemspack03",1);
				PlayerPrefs.SetInt("itemspack03_radarcells",1);
				PlayerPrefs.SetInt("pack03_bug_recover",1);
				upadte_consumibles_ui();
			}
			
			msgCommprar=LoadLanguage.gettext("EXTREME PACK PURCHASED!");
			
			break;

		case "com.peltara.zhunter.survivalpack":
		case "test.deadhunter.packs.pack05":

			// With the nPack key present the survival pack gives 10 gold and 1500 coins, otherwise
			// 15 and 2000.
			if (PlayerPrefs.HasKey("nPack")) {
				add_gold(10);
				add_coins(1500);
			} else {
				add_gold(15);
				add_coins(2000);
			}


			purchase_Weapon(12,5,0); // 5 bomb
			purchase_Weapon(13,5,0); // 5 timebomb
			purchase_Weapon(16,5,0);

			int perrosrecibidos = SaveLoadData.loadInt("dogs_received",0);
			perrosrecibidos+=5;
			SaveLoadData.saveInt("dogs_received",perrosrecibidos,true);

			upadte_consumibles_ui();

			msgCommprar=LoadLanguage.gettext("SURVIVAL PACK PURCHASED!");


			break;
		case "com.peltara.zhunter.powerpack":
		case "test.deadhunter.packs.pack06":

			if (!PlayerPrefs.HasKey("nIAP")) {
				purchase_Weapon(12,20,0); // 20 bomb
				purchase_Weapon(13,20,0); // 20 timebomb
				purchase_Weapon(16,20,0); // 20 overload
			} else {
				purchase_Weapon(12,10,0); // 10 bomb
				purchase_Weapon(13,10,0); // 10 timebomb
				purchase_Weapon(16,10,0); // 10 overload
			}

			upadte_consumibles_ui();
			
			msgCommprar=LoadLanguage.gettext("POWER PACK PURCHASED!");
			break;

		case "60Gold":
		case "test.deadhunter.gold.pack01":

			add_gold(60);
			msgCommprar=LoadLanguage.gettext("Has conseguido")+" 60 "+LoadLanguage.gettext("GOLD")+" "+LoadLanguage.gettext("mas");
			
			break;
		case "150Gold":
		case "test.deadhunter.gold.pack02":

			add_gold(150);
			msgCommprar=LoadLanguage.gettext("Has conseguido")+" 150 "+LoadLanguage.gettext("GOLD")+" "+LoadLanguage.gettext("mas");
			
			break;
		case "520Gold":
		case "test.deadhunter.gold.pack03":
			add_gold(520);
			msgCommprar=LoadLanguage.gettext("Has conseguido")+" 520 "+LoadLanguage.gettext("GOLD")+" "+LoadLanguage.gettext("mas");
			
			break;
		case "1120Gold":
		case "test.deadhunter.gold.pack04":
			add_gold(1120);
			msgCommprar=LoadLanguage.gettext("Has conseguido")+" 1120 "+LoadLanguage.gettext("GOLD")+" "+LoadLanguage.gettext("mas");
			
			break;
		case "2400Gold":
		case "test.deadhunter.gold.pack05":
			add_gold(2400);
			msgCommprar=LoadLanguage.gettext("Has conseguido")+" 2400 "+LoadLanguage.gettext("GOLD")+" "+LoadLanguage.gettext("mas");
			// This flag also suppresses the purchase logger at the end of the method.
			PlayerPrefs.SetInt("pirate",1);
			
			break;
		case "20000Coin":
		case "test.deadhunter.coins.pack01":
			add_coins(20000);
			msgCommprar=LoadLanguage.gettext("Has conseguido")+" 20000 "+LoadLanguage.gettext("COINS")+" "+LoadLanguage.gettext("mas");
			
			break;
		case "55000Coin":
		case "test.deadhunter.coins.pack02":
			add_coins(55000);
			msgCommprar=LoadLanguage.gettext("Has conseguido")+" 55000 "+LoadLanguage.gettext("COINS")+" "+LoadLanguage.gettext("mas");
			
			break;
		case "120000Coin":
		case "test.deadhunter.coins.pack03":
			add_coins(120000);
			msgCommprar=LoadLanguage.gettext("Has conseguido")+" 120000 "+LoadLanguage.gettext("COINS")+" "+LoadLanguage.gettext("mas");
			
			break;
		case "500000Coin":
		case "test.deadhunter.coins.pack04":
			add_coins(500000);
			msgCommprar=LoadLanguage.gettext("Has conseguido")+" 500000 "+LoadLanguage.gettext("COINS")+" "+LoadLanguage.gettext("mas");
			
			break;
		case "com.peltara.zhunter.coinspack05":
		case "test.deadhunter.coins.pack05":
			add_coins(56000);
			msgCommprar=LoadLanguage.gettext("Has conseguido")+" 56000 "+LoadLanguage.gettext("COINS")+" "+LoadLanguage.gettext("mas");
			break;
		case "com.peltara.zhunter.editorpack":
		case "test.deadhunter.packs.pack04":
			PlayerPrefs.SetString("editorplus","Z");
			break;
		default:
			// Any other id is resolved through IAPManager; each non-negative weapon id is granted,
			// and the pack name becomes the message.
			Pack p = IAPManager.ObtainPackById(identificador);
			if (p!=null) {
				if (p.WeaponId >= 0) purchase_Weapon(p.WeaponId,0,0);
				if (p.Weapon2Id >= 0) purchase_Weapon(p.Weapon2Id,0,0);
				msgCommprar = LoadLanguage.gettext(p.Name);
			}

			break;
		}
		
		// Any purchase hides the publi item on later list builds.
		PlayerPrefs.SetInt("extraHearts",1);
		purchased_succesfully_completed=true;
		
		open_ui_purchasing_info(LoadLanguage.gettext("PURCHASE SUCCESFULLY"),msgCommprar,true, false);
		
		IAPManager.NotifyPurchase(identificador);

	    PlayerPrefs.Save();
		
		SaveLoadData.saveInt("usuarioPago",1);
		// compras is read before the increment, so the logger reports the earlier count: the first
		// purchase logs 0.
		int compras = PlayerPrefs.GetInt("comprasIAP",0);
		PlayerPrefs.SetInt("comprasIAP",compras+1);

		Metricas.flurry_logCompraIAP(identificador, DeadHunter.ultima_pantalla_visitada);

		DeadHunter.lastIAPPurchased=identificador;

		if (DeadHunter.sendGA) {
		    // Converts the price to hundredths: 2.5 becomes 250.
		    var revenue = (int)(temp_compra_preciofinal*100);
		
			GoogleSkuInfo producto = null;

			if (_skus!=null) producto = _skus.Find(ac => ac.productId == identificador);

			// If the price string does not parse, TryParse leaves ga_amount at 0; an id without a
			// cached SKU gets 1.
			if (producto!=null) int.TryParse(producto.price, out ga_amount);
			else ga_amount = 1;


			string levelname = LoadMission.last_map_played + "" + LoadMission.last_type_mission_played + "" + LoadMission.last_number_mission_played;

			int sesion = PlayerPrefs.GetInt("sesiones");
			string sesionactual=sesion.ToString();

		}
		
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name=="main") {
			resetscene=true;
		}
		
		// Written last, which marks this product as owned but not yet consumed until
		// consumePurchaseSucceededEvent clears it.
		PlayerPrefs.SetString("consumopendiente",identificador);

		if (DeadHunter.ALLOW_LOGGER) {
			if (PlayerPrefs.GetInt("pirate",0)!=1) {
				ScreenCapture.logger_add_line("COMPRA SU "+compras+" IAP:"+identificador);
				ScreenCapture.activaEnvioLogger(identificador);
			}
		}

	}

	void purchaseSucceededEvent(GooglePurchase purchase) {
		// Keeps the signature, then grants the product through the same path as payHandler.
		ga_receipt = purchase.signature;

		CompraRealizada(purchase.productId);
	}

	// Invoked when the post-purchase consume process has finished successfully.
	void consumePurchaseSucceededEvent(GooglePurchase purchase) {
		Debug.Log("consumePurchaseSucceededEvent: " + purchase);

		// Clears the pending key only when the consumed product is the pending one; consuming a
		// different product leaves it in place.
		if (PlayerPrefs.HasKey("consumopendiente")) {
			if (PlayerPrefs.GetString("consumopendiente",string.Empty)==purchase.productId) {
				PlayerPrefs.DeleteKey("consumopendiente");
			}
		}
	}

	/// <summary>
	/// Shows a closable cancellation dialog; purchased_succesfully_completed stays as it was, so
	/// closing the dialog does not close the store.
	/// </summary>
	void purchaseFailedEvent(string error, int response) {
		Debug.Log("purchaseFailedEvent: " + error + ", response: " + response);
		open_ui_purchasing_info("PURCHASE CANCELLED","PURCHASING PROCESS HAS BEEN CANCELLED",true, true);
	}

	// Invoked when the consume process has finished unsuccessfully.
	void consumePurchaseFailedEvent (string error) {
		Debug.Log("consumePurchaseFailedEvent: " + error);
	}

	void OnDestroy() {
		IAPManager.OnNewPacks -= NewPacksAvailable;
	}

	/// <summary>
	/// Returns the highest region from 1 to 5 whose unlock flag is 1, or 0 if none is. Gaps do not
	/// matter: with regions 1 and 3 unlocked it returns 3.
	/// </summary>
	public int GetCurrentRegion() {
		int region = 0;

		for (int i = 1; i <= 5; i++)
		{
			if (SaveLoadData.loadInt("region_unlocked_" + i, 0) == 1) {
				region = i;
			}
		}

		return region;
	}
}
