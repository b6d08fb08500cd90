/*
 * Runs the weapon shop screen, where the player browses primary weapons, secondary weapons and
 * consumables, buys them and equips them. Start builds three ordered lists of indices into the
 * WeaponsManager arrays, one per category. Picking a category shows the first menu model, and
 * OnSwipe or the public show_next_weapon/show_previous_weapon create further models on demand and
 * slide them between three reference points with iTween. ID_WEAPON, isselectprimary and
 * pos_from_list_weapon_selected form the shared cursor, and update_weapon_texts redraws buttons,
 * prices, the offer panel and stats from it after every move. A purchase first shows a
 * confirmation panel; purchase_weapon_2 then checks the saved balance, applies any active offer,
 * charges through the money or gold controller and saves the unlock, selection or consumable
 * count, or opens an in-app store when funds fall short.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

public class WeaponShopControl : MonoBehaviour {

	/// <summary>
	/// Easing used by every slide-in and slide-out MoveTo call.
	/// </summary>
	public iTween.EaseType default_ease;
	
	/// <summary>
	/// Found in Start; purchase_weapon_2 charges money-priced items through it.
	/// </summary>
	moneycontrol		moneycontroller;
	/// <summary>
	/// Found in Start; purchase_weapon_2 charges every item whose currency code is not 0 through
	/// it.
	/// </summary>
	goldcontrol		goldcontroller;
	
	/// <summary>
	/// Instantiated in Start only when no object named "UIUpperMenu" exists yet, so only one upper
	/// menu is ever created.
	/// </summary>
	public GameObject uiuppermenu_prefab;
	
	//UI
	public GameObject		ui_select_category;
	/// <summary>
	/// Shown instead of ui_select_category once a category is chosen; OnSwipe and atras use
	/// ui_select_category.activeSelf to tell which view is showing.
	/// </summary>
	public GameObject 		ui_weapon_description;
	
	/// <summary>
	/// Active category: 0 secondary, 1 primary, 2 consumables, matching the values stored in
	/// WeaponsManager.is_primary.
	/// </summary>
	public  int isselectprimary;
	/// <summary>
	/// Menu models created so far for primary weapons. Index k holds the model for
	/// weapons_primary_loaded_idpos[k], because models are only ever appended in browsing order.
	/// </summary>
	public  List<GameObject> 	weapons_primary_loaded;
	/// <summary>
	/// Indices into the WeaponsManager arrays for every primary weapon, sorted by display order in
	/// Start.
	/// </summary>
	public  List<int> 	weapons_primary_loaded_idpos;
	
	/// <summary>
	/// Secondary-weapon counterpart of weapons_primary_loaded, filled on demand in the same order.
	/// </summary>
	public  List<GameObject> 	weapons_secundary_loaded;
	/// <summary>
	/// Secondary-weapon indices in display order.
	/// </summary>
	public  List<int> 	weapons_secundary_loaded_idpos;
	
	/// <summary>
	/// Consumable counterpart of weapons_primary_loaded.
	/// </summary>
	public  List<GameObject> 	weapons_consumibles_loaded;
	/// <summary>
	/// Consumable indices in display order.
	/// </summary>
	public  List<int> 	weapons_consumibles_loaded_idpos;
	
	/// <summary>
	/// Stats panel for weapons. update_weapon_texts treats it being inactive as meaning the
	/// consumables view is showing.
	/// </summary>
	public GameObject ui_container_weapon_descrp;
	/// <summary>
	/// Panel showing the owned count and description of a consumable.
	/// </summary>
	public GameObject ui_container_consumibles_descrp;
	
	
	/// <summary>
	/// Model currently at the centre point. When the cursor moves, it slides to a side point and is
	/// replaced.
	/// </summary>
	public GameObject selected_weapon;
	/// <summary>
	/// Cursor into the active category's idpos list, and also into its loaded-model list.
	/// </summary>
	public  int pos_from_list_weapon_selected;
	/// <summary>
	/// Index into the WeaponsManager arrays for the item on show. It is also used in save keys such
	/// as "weapon_&lt;id&gt;_unlocked".
	/// </summary>
	public  int ID_WEAPON;
	
	/// <summary>
	/// Centre point where the shown model comes to rest; only its x coordinate is used.
	/// </summary>
	public Transform arma_pos_ref;
	/// <summary>
	/// Point that show_next_weapon slides the outgoing model to.
	/// </summary>
	public Transform arma_pos_ref_Left;
	/// <summary>
	/// Spawn point for new models and the point that show_previous_weapon slides the outgoing model
	/// to.
	/// </summary>
	public Transform arma_pos_ref_Right;
	
	/// <summary>
	/// Buy button, shown when the item is not unlocked or is a consumable.
	/// </summary>
	public GameObject btn_comprar;
	/// <summary>
	/// Equip button, shown for unlocked weapons that are not currently equipped.
	/// </summary>
	public GameObject btn_seleccionar;
	/// <summary>
	/// Marker shown instead of both buttons when the weapon is the equipped primary or secondary.
	/// </summary>
	public GameObject estuseleccion;
	
	/// <summary>
	/// Lock overlay, shown only for a locked weapon that is not available in the current region.
	/// </summary>
	public GameObject ui_locked;
	
	/// <summary>
	/// Label on the weapon buy button, reset to the translated "COMPRAR" on each refresh.
	/// </summary>
	public tk2dTextMesh buy_btn_text;

	/// <summary>
	/// Money and gold icons beside the weapon price; update_weapon_texts turns on at most one of
	/// them.
	/// </summary>
	public GameObject btn_money_icon;
	public GameObject btn_gold_icon;
	
	//consumibles
	public tk2dTextMesh buy_btn_text2;
	/// <summary>
	/// Money and gold icons for the consumable price, switched together with the weapon pair.
	/// </summary>
	public GameObject 	btn_money_icon2;
	public GameObject 	btn_gold_icon2;
	
	
	/// <summary>
	/// Name and description labels, filled from WeaponsManager on every refresh.
	/// </summary>
	public tk2dTextMesh weapon_name;
	public tk2dTextMesh weapon_description;
	/// <summary>
	/// Price label for weapons; while an offer applies it shows the discounted price.
	/// </summary>
	public tk2dTextMesh weapon_money;

	/// <summary>
	/// Price and name labels for the consumables panel.
	/// </summary>
	public tk2dTextMesh weapon_money2;
	public tk2dTextMesh weapon_description2;
	
	
	//oferta
	public bool			ofertalanzada = false;
	/// <summary>
	/// True while the shown weapon is the one in the active offer; update_weapon_texts recomputes
	/// it each time.
	/// </summary>
	public bool 		isoferta;
	/// <summary>
	/// Price charged under the offer, worked out in update_weapon_texts and read by
	/// purchase_weapon_2.
	/// </summary>
	public int			preciofinalconoferta;
	
	/// <summary>
	/// One-time sale panel; select_consumibles hides it because consumables never take the offer
	/// branch.
	/// </summary>
	public GameObject 		oneTimesaleOBJ;
	/// <summary>
	/// Original price, shown struck out only when the offer uses the weapon's own currency.
	/// </summary>
	public tk2dTextMesh 	weapon_money_before_sale;
	public tk2dTextMesh 	porcentaje_descuento_text;
	/// <summary>
	/// Shows how many free upgrade levels the offer includes.
	/// </summary>
	public tk2dTextMesh 	upgrade_level_text;
	/// <summary>
	/// Holder for the old price; it is hidden when the offer uses its own currency and price.
	/// </summary>
	public GameObject 		ObjectoPrecioAntiguo;
	
	/// <summary>
	/// Set once any purchase succeeds. From then on the offer panel stays hidden and atras no
	/// longer asks the last-chance offer question.
	/// </summary>
	public bool				aceptastelaoferta;
	
	//TEXT PARAMETERS
	public tk2dTextMesh		power_value;
	/// <summary>
	/// Base and maximum stat labels, taken from WeaponsManager per weapon.
	/// </summary>
	public tk2dTextMesh		power_min;
	public tk2dTextMesh		power_max;
	public tk2dTextMesh		zoom_value;
	public tk2dTextMesh		zoom_min;
	public tk2dTextMesh		zoom_max;
	public tk2dTextMesh		stability_value;
	public tk2dTextMesh		stability_min;
	public tk2dTextMesh		stability_max;
	public tk2dTextMesh		capacity_value;
	public tk2dTextMesh		capacity_min;
	public tk2dTextMesh		capacity_max;
	public tk2dTextMesh		infrared_value;
	public tk2dTextMesh		infrared_max;
	public tk2dTextMesh		reload_time_value;
	public tk2dTextMesh		fire_rate_value;
	public tk2dTextMesh		criticalhitrate_value;
	/// <summary>
	/// Owned count of the shown consumable, read from the save entry named after its prefab.
	/// </summary>
	public tk2dTextMesh		consumibles_actual_value;
	public tk2dTextMesh 	consumibles_description;
	/// <summary>
	/// Icons for consumables; update_weapon_texts hides all four, then turns on at most the one
	/// matching ID_WEAPON.
	/// </summary>
	public GameObject		consumible_icon_spankys;
	public GameObject		consumible_icon_bullets;
	public GameObject		consumible_icon_missiles;
	public GameObject		consumible_icon_radar;
	
	//WEAPON TURNING
	
	public changeTextconditional 	texto_change;
	private bool					first_itween;
	
	public GameObject btn_next_weapon;
	public GameObject btn_previous_weapon;
	
	//INAPP PURCHASES
	public GameObject 		ui_iap_prefab;
	
	
	 /// <summary>
	 /// Confirmation panel; while it is open, DeadHunter.is_ui_window_opened blocks swipes and
	 /// navigation.
	 /// </summary>
	 public GameObject ui_confirmar_compra;
	 public tk2dTextMesh		ui_confirmar_compra_text;
	 public GameObject ui_bg_metal;
	 
	//fire explosion
	public Transform fireexplosion_weaponpoint;
	/// <summary>
	/// Where the purchase explosion effect appears for consumables; the weapon point is used
	/// otherwise.
	/// </summary>
	public Transform fireexplosion_consumiblepoint;
	
	//region asociada
	public tk2dTextMesh		weapon_region_asociada_text;
	/// <summary>
	/// Region label and its holder. They are shown for weapons with a region other than "0", or for
	/// locked weapons outside their region.
	/// </summary>
	public GameObject 		weapon_region_asociada_obj;
	
	/// <summary>
	/// Panel with progress text, shown only for ID_WEAPON 26 under the conditions checked at the
	/// end of update_weapon_texts.
	/// </summary>
	public GameObject		getfreeoncomplete_obj;
	public tk2dTextMesh		getfreeoncomplete_t;

    /// <summary>
    /// Loads metric statistics if not yet loaded, checks the language, and clears the modal flag so
    /// input is not blocked by a window left open on an earlier screen.
    /// </summary>
    void Awake(){
          if (!Metricas.estadisticas_fileloaded)
          {
          Metricas.estadisticas_load_from_file();
          }
        LoadLanguage.check_language();
 DeadHunter.is_ui_window_opened=false;
	 }
	 

    /// <summary>
    /// Prepares the screen: creates the upper menu if missing, finds the currency controllers,
    /// shows the category picker, loads the weapon data and builds the ordered idpos lists. If
    /// another screen asked for it, it then jumps straight to a given weapon or to the best weapon
    /// for the mission.
    /// </summary>
    void Start () {
DeadHunter.ultima_pantalla_visitada="WeaponShop Screen";
	
	if (!GameObject.Find("UIUpperMenu"))
		Instantiate(uiuppermenu_prefab);
	
	        moneycontroller = FindObjectOfType<moneycontrol>().GetComponent<moneycontrol>();
			goldcontroller  = FindObjectOfType (typeof(goldcontrol)) as goldcontrol;
			ui_select_category.SetActive(true);
	        ui_weapon_description.SetActive(false);
			ui_bg_metal.SetActive(false);
			
			
			// Weapon data and the saved selections are reloaded when they were never loaded or the
			// selection was reset to -1. The defaults are 0 for selected and primary and 1 for
			// secondary.
			if (!WeaponsManager.weapons_loaded  || WeaponsManager.id_arma_selected == -1) //si no han sido cargadas las arams, las cargamos
			{
				WeaponsManager.Load_armas();
				WeaponsManager.id_arma_selected=SaveLoadData.loadInt("id_arma_selected",0);
				WeaponsManager.id_arma_primaria=SaveLoadData.loadInt("id_arma_primaria",0);
				WeaponsManager.id_arma_secundaria=SaveLoadData.loadInt("id_arma_secundaria",1);
		 		
			}
		// Logs the loaded count and the primary total to the console.
		Debug.Log("armas cargadas:"+WeaponsManager.id_arma.Count + " priamrias:"+WeaponsManager.armas_primarias_total);		
		
		// Lists are rebuilt from scratch, so models from a previous visit are not reused.
		weapons_primary_loaded = new List<GameObject>();
		weapons_secundary_loaded = new List<GameObject>();
		
		weapons_primary_loaded_idpos= new List<int>();
		weapons_secundary_loaded_idpos= new List<int>();
		
		weapons_consumibles_loaded = new List<GameObject>();
		weapons_consumibles_loaded_idpos= new List<int>();
		
			// First pass only sizes the three idpos lists: each category gets one slot per
			// matching is_primary entry. Entries with any other value are ignored.
			for  (int  i = 0; i < WeaponsManager.is_primary.Count; i++){ 
			 if (WeaponsManager.is_primary [i]==1) 
				 { weapons_primary_loaded_idpos.Add(i); }
				 else if (WeaponsManager.is_primary [i]==0) 
				 { weapons_secundary_loaded_idpos.Add(i); }
				else if (WeaponsManager.is_primary [i]==2) 
				 { weapons_consumibles_loaded_idpos.Add(i); }
			 }
			
			 // Second pass overwrites each slot with its index at the position given by
			 // orden_listado_arma, so the lists end up in display order. Each category's order
			 // values must be 0..count-1 or the assignment throws. Example: primaries at indices
			 // 0, 3, 5 with orders 2, 0, 1 go from [0,3,5] to [3,5,0].
			 for  (int  i = 0; i < WeaponsManager.is_primary.Count; i++){ 
				
				int posorden=WeaponsManager.orden_listado_arma[i];
				if (WeaponsManager.is_primary [i]==1) 
				{weapons_primary_loaded_idpos[posorden]= i;}
				else if (WeaponsManager.is_primary [i]==0) 
				{weapons_secundary_loaded_idpos[posorden]=i; }
				else if (WeaponsManager.is_primary [i]==2) 
				{weapons_consumibles_loaded_idpos[posorden]=i; }
		
			 }
			
			// Each request flag is cleared after use so a later visit opens on the category
			// picker. A direct ID is handled before the best-weapon request.
			if (DeadHunter.shop_show_id_weapon!=0) { go_directly(DeadHunter.shop_show_id_weapon); DeadHunter.shop_show_id_weapon=0; }
					if (DeadHunter.shop_show_best_weapon){ go_best_weapon(); DeadHunter.shop_show_best_weapon=false; }
					
				// Builds a mission identifier from the last map, mission type and mission number.
				string mapanum=LoadMission.last_map_played+""+LoadMission.last_type_mission_played+""+LoadMission.last_number_mission_played;
					
					
			// Logs entry to the shop screen when logging is on.
			if (DeadHunter.ALLOW_LOGGER)
			ScreenCapture.logger_add_line("MENU TIENDA ARMAS");
		
	 }
	 
			
	// Update is called once per frame
	
	void Update () {
	 
	}
	
	
	 /// <summary>
    /// OnSwipe is called when a Swipe gesture is detected.
    /// </summary>
    void OnSwipe( SwipeGesture gesture )
	{
		// Swipes are ignored on the category picker and while a modal window is open.
		if (ui_select_category.activeSelf) return;
		if (DeadHunter.is_ui_window_opened) return;
        // A right swipe goes back in the list and a left swipe goes forward.
        if (gesture.Direction== FingerGestures.SwipeDirection.Right )
		{
		 show_previous_weapon();	
		}
		else
		if (gesture.Direction== FingerGestures.SwipeDirection.Left )
		{
			show_next_weapon();	
		}
	}
	
	
	 /// <summary>
	 /// Opens the category of the item whose ID is idshow, then steps forward from the first entry
	 /// until the item's display position is reached. Each step creates the next model, so all
	 /// earlier ones exist for later backward moves. idshow must be in WeaponsManager.id_arma:
	 /// IndexOf returns -1 otherwise, and the array lookup throws.
	 /// </summary>
	 public void go_directly(int idshow)
		{
		Debug.Log ("ir a producto:"+idshow);
		
		
		// The ID is turned into an array index first; is_primary and orden_listado_arma are
		// indexed by position, not by ID.
		int posshow=WeaponsManager.id_arma.IndexOf(idshow);
		
		// Any is_primary value other than 0, 1 or 2 opens no category, and the stepping below then
		// runs against whichever category was active.
		switch (WeaponsManager.is_primary [posshow])
			{
			case 0:
			select_secundary();	
			break;
			case 1:
			select_primary();	
			break;
			case 2:
			select_consumibles();	
			break;
			}
		
			 // Set before stepping; any step replaces it with the index from the idpos list.
			 ID_WEAPON=idshow;
		
		
			// Example: display position 2 means two show_next_weapon calls, moving from slot 0 to
			// slot 2.
			int posordenarma= WeaponsManager.orden_listado_arma[posshow];
			for (int l=0; l < posordenarma; l++)
					{
					show_next_weapon();
					}
 
		
		
		}
		
		/// <summary>
		/// Looks up the weapon that meets the current mission's recommended power, stability,
		/// capacity and zoom, and shows it. A recommendation of 0 leaves that minimum at 0.
		/// </summary>
		public void go_best_weapon()
		{
			float	minpower=0;			
			float	minzoom=0;		
			int		mincapacity=0;		
			float 	minstability=0;
			
			if (LoadMission.mission_recomended_power!=0) minpower=LoadMission.mission_recomended_power;
			if (LoadMission.mission_recomended_capacity!=0) mincapacity=LoadMission.mission_recomended_capacity;
			if (LoadMission.mission_recomended_stability!=0) minstability=LoadMission.mission_recomended_stability;
			if (LoadMission.mission_recomended_zoom!=0) minzoom=LoadMission.mission_recomended_zoom;
			
			
			// A result of 0 is taken as "no match", and the screen stays on the category picker.
			int shop_id_arma=WeaponsManager.idweapon_minimum_requeriments(minpower,minstability,mincapacity,minzoom);
			if (shop_id_arma!=0)
			go_directly(shop_id_arma);
			
	 				
		}
	 
	/// <summary>
	/// Switches to primary weapons. It swaps the picker for the description view, resets the
	/// cursor, creates the first model, slides it to the centre and refreshes buttons, texts and
	/// rotation.
	/// </summary>
	private void select_primary()
	{
		isselectprimary=1;
		ui_select_category.SetActive(false);
		ui_weapon_description.SetActive(true);
		ui_container_weapon_descrp.SetActive(true);
		ui_container_consumibles_descrp.SetActive(false);
		ui_bg_metal.SetActive(true);
		// Resetting to 0 matches the fresh model list: the model just created lands at index 0,
		// which the next line reads.
		pos_from_list_weapon_selected=0;
		//LOAD FIRST WEPAONÇ
		instantiate_weapon(weapons_primary_loaded_idpos[pos_from_list_weapon_selected]);
		 
		 // Assumes weapons_primary_loaded was empty before this call, as it is after Start or
		 // destroyArmas; otherwise index 0 would point at an older model.
		 selected_weapon=weapons_primary_loaded[pos_from_list_weapon_selected];
		 // Only x is tweened. The model keeps the y and z of arma_pos_ref_Right, where
		 // instantiate_weapon placed it.
		 iTween.MoveTo(selected_weapon,iTween.Hash("x",arma_pos_ref.position.x, "time",1, "delay",0.1f, "easetype", default_ease));
		 // ID_WEAPON becomes the array index, not the value in WeaponsManager.id_arma.
		 ID_WEAPON=weapons_primary_loaded_idpos[pos_from_list_weapon_selected];
		 
		 
		 check_btn_next_previous();
		 update_weapon_texts();
		 rotate_weapon();
		
	}

 	
	   /// <summary>
	   /// Secondary-weapon version of select_primary, using the secondary lists and category 0.
	   /// </summary>
	   private void select_secundary()
	{
		isselectprimary=0;
		ui_select_category.SetActive(false);
		ui_weapon_description.SetActive(true);
		ui_container_weapon_descrp.SetActive(true);
		ui_container_consumibles_descrp.SetActive(false);
		ui_bg_metal.SetActive(true);
		pos_from_list_weapon_selected=0;
		//LOAD FIRST WEPAONÇ
		instantiate_weapon(weapons_secundary_loaded_idpos[pos_from_list_weapon_selected]);
		 
		 selected_weapon=weapons_secundary_loaded[pos_from_list_weapon_selected];
	 	 iTween.MoveTo(selected_weapon,iTween.Hash("x",arma_pos_ref.position.x, "time",1, "delay",0.1f, "easetype", default_ease));
		 ID_WEAPON=weapons_secundary_loaded_idpos[pos_from_list_weapon_selected];
		 
			 check_btn_next_previous();
		 update_weapon_texts();
		 rotate_weapon();
	}
	
	
	/// <summary>
	/// Consumables version of select_primary. It also shows the consumables panel instead of the
	/// weapon stats, which is how update_weapon_texts later spots this view.
	/// </summary>
	private void select_consumibles()
	{
		isselectprimary=2;
		
		// Hides a sale panel left over from browsing weapons; offers only apply to weapons.
		if (oneTimesaleOBJ.activeSelf)
		oneTimesaleOBJ.SetActive(false);
		
		ui_select_category.SetActive(false);
		ui_weapon_description.SetActive(true);
		ui_container_weapon_descrp.SetActive(false);
		ui_container_consumibles_descrp.SetActive(true);
		ui_bg_metal.SetActive(true);
		pos_from_list_weapon_selected=0;
		//LOAD FIRST WEPAONÇ
		instantiate_weapon(weapons_consumibles_loaded_idpos[pos_from_list_weapon_selected]);
		 
		 selected_weapon=weapons_consumibles_loaded[pos_from_list_weapon_selected];
	 	 iTween.MoveTo(selected_weapon,iTween.Hash("x",arma_pos_ref.position.x, "time",1, "delay",0.1f, "easetype", default_ease));
		 ID_WEAPON=weapons_consumibles_loaded_idpos[pos_from_list_weapon_selected];
		 
			 check_btn_next_previous();
		 update_weapon_texts();
		 rotate_weapon();
	}
	
	
	/// <summary>
	/// Loads the menu prefab "Prefabs/&lt;prefab name&gt;_menu" from Resources at the right-hand
	/// point with a fixed tilt, and appends it to the loaded list of its own category. The prefab
	/// must exist, or the cast yields null and null is stored.
	/// </summary>
	private void instantiate_weapon(int idpos)
	{
		 string prefabname="Prefabs/"+WeaponsManager.arma_prefab_name[idpos]+"_menu";
		 var weaponToLoad = Instantiate(Resources.Load(prefabname), arma_pos_ref_Right.position, Quaternion.Euler(new Vector3 (9,223,16))) as GameObject;
		 
		 // The category comes from is_primary[idpos], not from isselectprimary, so the model
		 // always lands in the list its index belongs to.
		 if (WeaponsManager.is_primary [idpos]==1) 
				{
				weapons_primary_loaded.Add(weaponToLoad);
				}
		 else if (WeaponsManager.is_primary [idpos]==0) 
				{
				weapons_secundary_loaded.Add(weaponToLoad);
				}
		else if (WeaponsManager.is_primary [idpos]==2) 
				{
				weapons_consumibles_loaded.Add(weaponToLoad);
				}			
		 
	
	}
	
	/// <summary>
	/// Starts an endless 360° turn about y over 15 seconds on the centred model. It runs after
	/// every cursor move, including moves that hit an end of the list.
	/// </summary>
	private void rotate_weapon()
	{
		
		
		
					
			if (selected_weapon!=null){
								iTween.RotateAdd(
								selected_weapon,
								iTween.Hash( 
								"name","rotateweapon",
								"y",360, 
								"time" ,15, 
								"easetype", "linear",
								"looptype",iTween.LoopType.loop
								)
								);
		 	}
		
		 
	}
	
	
	/// <summary>
	/// Hides "previous" at the first slot and "next" at the last slot of the active category. With
	/// a single item both are hidden.
	/// </summary>
	public void check_btn_next_previous()
	{
		int total=0;
		// Uses the same cursor as the show methods, so it must run after they update it.
		if (pos_from_list_weapon_selected==0) btn_previous_weapon.SetActive(false); else btn_previous_weapon.SetActive(true);
		
		// An unknown category leaves total at 0, so "next" is only hidden when the cursor is at
		// -1.
		if (isselectprimary==0) total=weapons_secundary_loaded_idpos.Count;
		else if (isselectprimary==1) total=weapons_primary_loaded_idpos.Count;
		else if (isselectprimary==2) total=weapons_consumibles_loaded_idpos.Count;
		
		
		// Example: with 4 secondaries, slot 3 hides "next" and slots 0 to 2 show it.
		if (pos_from_list_weapon_selected==(total-1)) btn_next_weapon.SetActive(false); else btn_next_weapon.SetActive(true);
		
	}
	
	/// <summary>
	/// Moves the cursor one slot forward in the active category. If that slot has no model yet it
	/// creates one, slides the old model left and the new one to the centre, then refreshes texts,
	/// rotation and buttons. At the last slot only the refresh runs.
	/// </summary>
	public void show_next_weapon()
	{
	// Blocked while a modal window is open, whether the call comes from a swipe or a button.
	if (DeadHunter.is_ui_window_opened) return;
	
		
		
		if (isselectprimary==1)
		{
			
		  // Same as pos+1 < Count; for example, with 3 primaries, slot 2 cannot advance.
		  if (pos_from_list_weapon_selected+1<=(weapons_primary_loaded_idpos.Count-1))
		 {
			 pos_from_list_weapon_selected+=1;
			
			 // True only for a slot never shown before. It works because models are added strictly
			 // in order, so loaded.Count equals the highest slot visited plus one.
			 if (pos_from_list_weapon_selected>weapons_primary_loaded.Count-1)
				instantiate_weapon( weapons_primary_loaded_idpos[pos_from_list_weapon_selected]);
				
				// selected_weapon is null only if a prefab failed to load.
				if (selected_weapon!=null){
				iTween.MoveTo(selected_weapon,iTween.Hash("x",arma_pos_ref_Left.position.x, "time",1, "delay",0.1f, "easetype", default_ease));
							}
					
			// Read only after any needed creation, so the index always exists.
			selected_weapon=weapons_primary_loaded[pos_from_list_weapon_selected];
			
			
			iTween.MoveTo(selected_weapon,iTween.Hash("x",arma_pos_ref.position.x, "time",1, "delay",0.1f, "easetype", default_ease));
			ID_WEAPON=weapons_primary_loaded_idpos[pos_from_list_weapon_selected];
		 
		 
		 }
		} 
		else 
		if (isselectprimary==0)
		{ 
			// Same steps as the primary branch, using the secondary lists.
			if (pos_from_list_weapon_selected+1<=(weapons_secundary_loaded_idpos.Count-1))
		  {
			 pos_from_list_weapon_selected+=1;
			 if (pos_from_list_weapon_selected>weapons_secundary_loaded.Count-1)
				instantiate_weapon(weapons_secundary_loaded_idpos[pos_from_list_weapon_selected]);
				
			 if (selected_weapon!=null){
				iTween.MoveTo(selected_weapon,iTween.Hash("x",arma_pos_ref_Left.position.x, "time",1, "delay",0.1f, "easetype", default_ease));
							}
			 selected_weapon=weapons_secundary_loaded[pos_from_list_weapon_selected];
			  iTween.MoveTo(selected_weapon,iTween.Hash("x",arma_pos_ref.position.x, "time",1, "delay",0.1f, "easetype", default_ease));
			 ID_WEAPON=weapons_secundary_loaded_idpos[pos_from_list_weapon_selected];
		 
		  }
		}
		
		else
		if (isselectprimary==2)
		{ 
			// Same steps as the primary branch, using the consumable lists.
			if (pos_from_list_weapon_selected+1<=(weapons_consumibles_loaded_idpos.Count-1))
		  {
			 pos_from_list_weapon_selected+=1;
			 if (pos_from_list_weapon_selected>weapons_consumibles_loaded.Count-1)
				instantiate_weapon(weapons_consumibles_loaded_idpos[pos_from_list_weapon_selected]);
				
			 if (selected_weapon!=null){
				iTween.MoveTo(selected_weapon,iTween.Hash("x",arma_pos_ref_Left.position.x, "time",1, "delay",0.1f, "easetype", default_ease));
							}
			 selected_weapon=weapons_consumibles_loaded[pos_from_list_weapon_selected];
			  iTween.MoveTo(selected_weapon,iTween.Hash("x",arma_pos_ref.position.x, "time",1, "delay",0.1f, "easetype", default_ease));
			 ID_WEAPON=weapons_consumibles_loaded_idpos[pos_from_list_weapon_selected];
		 
		  }
		}
		
		// Runs on every call, even at the end of the list, so texts and buttons are always
		// redrawn.
		update_weapon_texts();
		rotate_weapon();
		check_btn_next_previous();
		
	}
	
	/// <summary>
	/// Moves the cursor one slot back, sliding the current model to the right point and the earlier
	/// model to the centre. No models are created here because every earlier slot already has one.
	/// </summary>
	public void show_previous_weapon()
	{
	if (DeadHunter.is_ui_window_opened) return;
	
		if (isselectprimary==1)
		{
		  // Slot 0 cannot move back; the refresh at the end still runs.
		  if (pos_from_list_weapon_selected>0)
		 { pos_from_list_weapon_selected-=1; 
				// The outgoing model goes right; a forward move sends it left.
				if (selected_weapon!=null){
				iTween.MoveTo(selected_weapon,iTween.Hash("x",arma_pos_ref_Right.position.x, "time",1, "delay",0.1f, "easetype", default_ease));
							}
			  selected_weapon=weapons_primary_loaded[pos_from_list_weapon_selected];
			
			 iTween.MoveTo(selected_weapon,iTween.Hash("x",arma_pos_ref.position.x, "time",1, "delay",0.1f, "easetype", default_ease));
			 ID_WEAPON=weapons_primary_loaded_idpos[pos_from_list_weapon_selected];
		 
		 }
		} else 
		if (isselectprimary==0)
		{
			if (pos_from_list_weapon_selected>0)
				{
					pos_from_list_weapon_selected-=1;
				
				    if (selected_weapon!=null){
						iTween.MoveTo(selected_weapon,iTween.Hash("x",arma_pos_ref_Right.position.x, "time",1, "delay",0.1f, "easetype", default_ease));
							}
					selected_weapon=weapons_secundary_loaded[pos_from_list_weapon_selected];
					
					iTween.MoveTo(selected_weapon,iTween.Hash("x",arma_pos_ref.position.x, "time",1, "delay",0.1f, "easetype", default_ease));
					ID_WEAPON=weapons_secundary_loaded_idpos[pos_from_list_weapon_selected];
		 	
		  		}
		}
		
		else
		if (isselectprimary==2)
		{
			if (pos_from_list_weapon_selected>0)
				{
					pos_from_list_weapon_selected-=1;
				
				    if (selected_weapon!=null){
						iTween.MoveTo(selected_weapon,iTween.Hash("x",arma_pos_ref_Right.position.x, "time",1, "delay",0.1f, "easetype", default_ease));
							}
					selected_weapon=weapons_consumibles_loaded[pos_from_list_weapon_selected];
					
					iTween.MoveTo(selected_weapon,iTween.Hash("x",arma_pos_ref.position.x, "time",1, "delay",0.1f, "easetype", default_ease));
					ID_WEAPON=weapons_consumibles_loaded_idpos[pos_from_list_weapon_selected];
		 	
		  		}
		}
		
		// Buttons are refreshed before the texts here; forward moves do the reverse. Neither
		// depends on the other.
		check_btn_next_previous();
		update_weapon_texts();
		rotate_weapon();
		
	}
	
	/// <summary>
	/// Equips the shown weapon if its save entry "weapon_&lt;id&gt;_unlocked" is 1; otherwise
	/// nothing happens. Primaries and secondaries save their own slot, and the shared
	/// "id_arma_selected" is saved with a true flag where the slot is saved with false.
	/// </summary>
	private void select_weapon()
	{
		int isweaponunlocked=SaveLoadData.loadInt("weapon_"+ID_WEAPON+"_unlocked",0);
		
		if (isweaponunlocked==1)
		
		{
			// In the consumables view no slot is saved, yet WeaponsManager.id_arma_selected is
			// still set below.
			if (isselectprimary==1)
			{ WeaponsManager.id_arma_primaria=ID_WEAPON;
				SaveLoadData.saveInt("id_arma_primaria", ID_WEAPON , false);
				SaveLoadData.saveInt("id_arma_selected",ID_WEAPON,true);
				
				
			} else if (isselectprimary==0)
			{
				WeaponsManager.id_arma_secundaria=ID_WEAPON;
				SaveLoadData.saveInt("id_arma_secundaria",ID_WEAPON,false);
				SaveLoadData.saveInt("id_arma_selected",ID_WEAPON,true);
				
			}
			
		// Refreshing swaps the equip button for the "selected" marker, since ID_WEAPON now equals
		// one of the equipped IDs.
		WeaponsManager.id_arma_selected=ID_WEAPON;
		update_weapon_texts();
		}
		
	}
	
    /// <summary>
    /// Opens the confirmation panel and sets the modal flag that freezes swipes, navigation and
    /// atras until purchase_weapon_2 or close_purchase_question clears it. Consumables show the
    /// pack size from DeadHunter.shop_pack_consumibles_count.
    /// </summary>
    private void purchase_weapon()
	{
	 DeadHunter.is_ui_window_opened=true;
ui_confirmar_compra.SetActive(true);

	// The consumables question always shows the pack count, even for ID 14, whose purchase
	// actually adds 20.
	if (isselectprimary!=2)
		ui_confirmar_compra_text.text=LoadLanguage.gettext("Do you want to buy the weapon ")+" "+WeaponsManager.arma_name[ID_WEAPON]+"?";
	else
	ui_confirmar_compra_text.text=LoadLanguage.gettext("Do you want to buy ")+DeadHunter.shop_pack_consumibles_count+" "+"个"+" "+WeaponsManager.arma_name[ID_WEAPON]+"?";
	// Commit pushes the changed text into the tk2d mesh; the text stays unchanged on screen
	// without it.
	ui_confirmar_compra_text.Commit();
    
 if (DeadHunter.ALLOW_LOGGER)
	 
 ScreenCapture.logger_add_line("QUIERES COMPRAR EL ARMA "+WeaponsManager.arma_name[ID_WEAPON]+"?");
	
	}
	
	/// <summary>
	/// Cancels the confirmation panel and gives input back to the screen.
	/// </summary>
	private void close_purchase_question()
	{
		ui_confirmar_compra.SetActive(false);
		 DeadHunter.is_ui_window_opened=false;
		
	}
	
	

	
	 /// <summary>
	 /// Completes a confirmed purchase. It reads the balance in the item's currency, applies an
	 /// active offer's price and currency, and if the balance covers the price and the item is not
	 /// owned it charges the right controller and saves the result. Otherwise it opens a store for
	 /// the currency that was short. Either way the modal flag is cleared at the end.
	 /// </summary>
	 private void purchase_weapon_2()
	{
		
		// Read before the category check; consumables reset it to 0 below so they can be bought
		// again.
		int isweaponunlocked=SaveLoadData.loadInt("weapon_"+ID_WEAPON+"_unlocked",0);
		int precio=WeaponsManager.price[ID_WEAPON];
		int money=SaveLoadData.loadInt("money",0);
		print(isweaponunlocked+"-------武器--------"+ID_WEAPON);
		// Currency code 1 reads the "gold" balance; any other code keeps the "money" balance.
		if (WeaponsManager.ismoneyorgold[ID_WEAPON]==1)
		{
		 money=SaveLoadData.loadInt("gold",0);
		}
		
		ui_confirmar_compra.SetActive(false);
		
		// Consumables are never treated as owned, so each purchase adds another pack.
		if (isselectprimary==2)
		isweaponunlocked=0;
		
		// preciofinalconoferta must already be set by update_weapon_texts for this ID_WEAPON. An
		// offer with its own currency also replaces the balance read above.
		if (isoferta)
		{precio=preciofinalconoferta; 
			       IOffer	currentOffer= OffersManager.GetOfferToShow();
						Debug.Log("oferta con moneda propia:"+currentOffer.CustomCoin);
						if (currentOffer.CustomCoin)
						{
						if (currentOffer.MoneyOrGold==0)
						money=SaveLoadData.loadInt("money",0);
						else
						money=SaveLoadData.loadInt("gold",0);
						} 
		}
	
		// Chooses the currency to charge in: the offer's own currency when it has one, otherwise
		// the weapon's. Example: an offer with CustomCoin and MoneyOrGold 1 charges gold even for
		// a money-priced weapon.
		int moneda;
		if (!isoferta) moneda=WeaponsManager.ismoneyorgold[ID_WEAPON];
		else
		{
		IOffer	currentOffer= OffersManager.GetOfferToShow();
						if (currentOffer.CustomCoin)
						{
								moneda=currentOffer.MoneyOrGold;
						} else moneda=WeaponsManager.ismoneyorgold[ID_WEAPON];
			}	 
	
    // The balance and price are compared before any change is made, so a failed check leaves every
    // saved value untouched.
    if ((money>=precio)&&(isweaponunlocked ==0))
		{
		 money=money-precio;
		aceptastelaoferta=true;
		// Code 0 charges through the money controller; every other code, 1 included, goes through
		// the gold controller.
		if (moneda==0)
		{
			moneycontroller.restacoins(precio,false);
			} 
		else 
		{
			goldcontroller.restacoins(precio,false);
			}
		
					// An accepted offer with upgrade levels saves that level for all four stats of
					// the offered weapon, and the purchase is logged with its discount percentage.
					if (isoferta)
					{
						IOffer	currentOffer= OffersManager.GetOfferToShow();
						if (currentOffer.WeaponUpgradeLevel>0)
							{
								string namestatus_power="status_weapon_"+currentOffer.WeaponID+"_power";
								string namestatus_stability="status_weapon_"+currentOffer.WeaponID+"_stability";
								string namestatus_capacity="status_weapon_"+currentOffer.WeaponID+"_capacity";
								string namestatus_zoom="status_weapon_"+currentOffer.WeaponID+"_zoom";
								SaveLoadData.saveInt(namestatus_power, currentOffer.WeaponUpgradeLevel, true);
								SaveLoadData.saveInt(namestatus_stability, currentOffer.WeaponUpgradeLevel, true);
								SaveLoadData.saveInt(namestatus_capacity, currentOffer.WeaponUpgradeLevel, true);
								SaveLoadData.saveInt(namestatus_zoom, currentOffer.WeaponUpgradeLevel, true);
							}
							
							// The payment method is logged only when this offer opened the store
							// and a purchase ID was recorded.
							string metodoPaymentOneTime=string.Empty;
							if (DeadHunter.openIAPforOffer && DeadHunter.lastIAPPurchased!=string.Empty)
							metodoPaymentOneTime= DeadHunter.lastIAPPurchased;
							Metricas.flurry_logOfertaOneTime(WeaponsManager.arma_name[ID_WEAPON] ,""+currentOffer.PercentageOffered,"OfertaComprada",metodoPaymentOneTime);
							if (DeadHunter.sendGA)
							{
								string tag= WeaponsManager.arma_name[ID_WEAPON]+"_"+currentOffer.PercentageOffered;
							}
						
					}
					
					// The effect spawns at the weapon point unless the consumable branch below
					// moves it.
					Vector3 rendershowposition=fireexplosion_weaponpoint.position;
		
		// Buying a primary equips it at once and marks it unlocked, with all save calls passing
		// false.
		if (isselectprimary==1)
			{ 
				WeaponsManager.id_arma_primaria=ID_WEAPON;
				SaveLoadData.saveInt("id_arma_primaria",ID_WEAPON,false);
				SaveLoadData.saveInt("id_arma_selected",ID_WEAPON,false);
				WeaponsManager.id_arma_selected=ID_WEAPON;
				isweaponunlocked=1;
			SaveLoadData.saveInt("weapon_"+ID_WEAPON+"_unlocked", isweaponunlocked, false);
			} 
		else 
		if (isselectprimary==0)
			{
				WeaponsManager.id_arma_secundaria=ID_WEAPON;
				SaveLoadData.saveInt("id_arma_secundaria",ID_WEAPON,false);
				SaveLoadData.saveInt("id_arma_selected",ID_WEAPON,false);
				isweaponunlocked=1;
				SaveLoadData.saveInt("weapon_"+ID_WEAPON+"_unlocked",isweaponunlocked,false);
				
			}
		  else 
		   if (isselectprimary==2)
			{
			 // Consumable stock is stored under the item's prefab name. Example: 7 owned plus a
			 // pack of 15 saves 22; ID 14 always adds 20 instead of the pack count.
			 int numconsumibles=SaveLoadData.loadInt(WeaponsManager.arma_prefab_name[ID_WEAPON],0);
			
			 
			 if (ID_WEAPON!=14) 
			 numconsumibles=numconsumibles+DeadHunter.shop_pack_consumibles_count;
			 else numconsumibles=numconsumibles+20;
			 
			 
			 SaveLoadData.saveInt(WeaponsManager.arma_prefab_name[ID_WEAPON],numconsumibles,false);
			 rendershowposition=fireexplosion_consumiblepoint.position;
			}
		
		// Index 5 also adds one pack to the separate "missiles" count, on top of the category
		// handling above.
		if (ID_WEAPON==5) // MISLES (EXPLOSIVE WEAPON)
		 {
			 int numMisiles=SaveLoadData.loadInt("missiles",0);
			 numMisiles=numMisiles+DeadHunter.shop_pack_consumibles_count;
			 SaveLoadData.saveInt("missiles",numMisiles,false);
		 }
			// Plays the purchase effect, then redraws so the buttons reflect the new ownership.
			GameObject animFire = Instantiate(Resources.Load("Prefabs/fireExplosionFX"), rendershowposition, Quaternion.identity) as GameObject;
			update_weapon_texts();
		
		// A local record of the purchase is written only when local metric logging is on.
		if (DeadHunter.REGISTRY_METRICAS_LOCALLY)
		Metricas.add_compra_arma_to_file(WeaponsManager.arma_name[ID_WEAPON],precio);
		
		// The category value passed is is_primary[ID_WEAPON]: 0, 1 or 2.
		Metricas.flurry_logCompraArma(WeaponsManager.arma_name[ID_WEAPON],WeaponsManager.is_primary[ID_WEAPON]);
		if (DeadHunter.sendGA)
		{
		 string tag= WeaponsManager.arma_name[ID_WEAPON]+"";
		 string mision=LoadMission.last_map_played+""+LoadMission.last_type_mission_played+""+LoadMission.last_number_mission_played;
		 string status_sesion=PlayerPrefs.GetInt("sesiones").ToString();
		 
		}
		// The offer is consumed by a purchase; aceptastelaoferta, set above, keeps it from showing
		// again.
		if (isoferta)
			{
				isoferta=false;
			}
		if (DeadHunter.ALLOW_LOGGER)
			ScreenCapture.logger_add_line("HAS COMPRADO EL ARMA "+	WeaponsManager.arma_name[ID_WEAPON]);
				
		} else 
		
			{
			Debug.Log("no tienes dinero para comprar este articulo");
		 	
			// Store type 2 opens when gold was short and type 1 otherwise, so the Christmas code 2
			// also opens type 1.
			if (moneda==1)
					open_IAP(2);	
			else 
				open_IAP(1);
			
			
			}
	
	 // Cleared on both paths. The store opened by open_IAP leaves the flag unset.
	 DeadHunter.is_ui_window_opened=false;
	}
		
	
	
	
	/// <summary>
	/// Redraws the shop for ID_WEAPON: buttons, price and offer panel, currency icons, name and
	/// description, and then either the consumable panel or the weapon stats with lock and region
	/// state. All selection and purchase paths call it after changing the cursor or saved data.
	/// </summary>
	void update_weapon_texts()
	{
		// Passes the current ID to the changeTextconditional component.
		texto_change.UpdateText(ID_WEAPON);
		
		int isweaponunlocked=SaveLoadData.loadInt("weapon_"+ID_WEAPON+"_unlocked",0);
		// The lock overlay is hidden first and shown again only in the locked, out-of-region case
		// further down.
		ui_locked.SetActive(false);
		// Worked out once up front; both the locked-weapon block and the region label below use
		// it.
		bool esAccesibleEnLaRegionActual=WeaponsManager.CheckRegionAvailability( ID_WEAPON);
		
		// Weapons only; the else branch handles consumables.
		if ((WeaponsManager.is_primary [ID_WEAPON]!=2))
		{
				if (isweaponunlocked ==1)
					{   
					// Owned weapons show the "selected" marker when equipped in either slot, and
					// the equip button otherwise.
					if ((ID_WEAPON== WeaponsManager.id_arma_primaria)||(ID_WEAPON== WeaponsManager.id_arma_secundaria))
					{
							estuseleccion.SetActive(true);
							btn_seleccionar.SetActive(false);
							btn_comprar.SetActive(false);
					} else {
							estuseleccion.SetActive(false);
							btn_seleccionar.SetActive(true);
							btn_comprar.SetActive(false);
					}
				   } else
				   {
					  // Weapons that are not owned only show the buy button.
					  estuseleccion.SetActive(false);
					  btn_seleccionar.SetActive(false);
					  btn_comprar.SetActive(true);
				   }
	   
		buy_btn_text.text=LoadLanguage.gettext("COMPRAR");
		buy_btn_text.Commit();
		// Reset on each redraw so an offer only applies while the offered weapon is on show.
		isoferta=false;
		
		 // OfferToShow below 0 means no offer. ofertalanzada stays true once set and later makes
		 // atras show the last-chance prompt.
		 if (OffersManager.OffersLoaded)
					{
				   if (OffersManager.OfferToShow>=0)
					{
						IOffer	currentOffer= OffersManager.GetOfferToShow();
						if (ID_WEAPON==currentOffer.WeaponID){
							
							isoferta=true;
						ofertalanzada=true;
						}
					}
					}
	
			// After any accepted purchase the sale panel stays hidden and the list price is shown.
			if ((!isoferta)||(aceptastelaoferta))
			{
			oneTimesaleOBJ.SetActive(false);
			weapon_money.text=WeaponsManager.price[ID_WEAPON]+"";//precio arma
			weapon_money.Commit();
			}
			else if (isoferta)
			{
			// Shows the sale panel with the reduced price and the discount percentage.
			oneTimesaleOBJ.SetActive(true);
			
			 IOffer	currentOffer= OffersManager.GetOfferToShow();
			 
			 int porcentaje=currentOffer.PercentageOffered;
			 // An offer with its own currency takes its fixed price and hides the old price;
			 // otherwise the price is discounted.
			 if (currentOffer.CustomCoin)
			 {
				ObjectoPrecioAntiguo.SetActive(false);
			 preciofinalconoferta=currentOffer.CustomCoinPrice;
			 
			 }
			 else
			 {
			 ObjectoPrecioAntiguo.SetActive(true);
			weapon_money_before_sale.text=WeaponsManager.price[ID_WEAPON]+"";//precio arma
			 // Rounded up. Example: price 99 at 15% gives 99×85×0.01 = 84.15, shown and charged as
			 // 85; price 1000 at 25% gives 750.
			 preciofinalconoferta=Mathf.CeilToInt( WeaponsManager.price[ID_WEAPON]*(100-porcentaje)*0.01f);
			 weapon_money_before_sale.Commit();
			 }
			 weapon_money.text=(preciofinalconoferta)+"";//precio arma
			 weapon_money.Commit();
			 porcentaje_descuento_text.text=porcentaje.ToString()+"%";
			 porcentaje_descuento_text.Commit();
			 // Example: WeaponUpgradeLevel 2 shows "3" as the free upgrade level.
			 upgrade_level_text.text=LoadLanguage.gettext("WEAPON")+"+"+LoadLanguage.gettext("FREE UPGRADE LEVEL")+" "+ (1+currentOffer.WeaponUpgradeLevel);
			 upgrade_level_text.Commit();
			}
			
		 
		}
		
		else
		{
			
			// Consumables can always be bought, so only the buy button is shown.
			estuseleccion.SetActive(false);
			btn_seleccionar.SetActive(false);
			btn_comprar.SetActive(true);
			
			Debug.Log("tipo 2");
			
			// ID 14 advertises 20 items, matching the fixed amount purchase_weapon_2 adds; the
			// others show the pack size.
			if (ID_WEAPON!=14)
			buy_btn_text2.text=LoadLanguage.gettext("COMPRAR")+" "+DeadHunter.shop_pack_consumibles_count+" "+LoadLanguage.gettext("ITEMS");  // COMPRAR 15 balas/c4 etc
			else
			buy_btn_text2.text=LoadLanguage.gettext("COMPRAR")+" "+20+" "+LoadLanguage.gettext("ITEMS");  // COMPRAR 20 misiles
		
			buy_btn_text2.Commit();
			weapon_money2.text=WeaponsManager.price[ID_WEAPON]+"";//precio arma
			weapon_money2.Commit();
			weapon_description2.text=WeaponsManager.arma_name[ID_WEAPON]+"";
			weapon_description2.Commit();
		}
		
		
		 // Runs for both weapons and consumables.
		 weapon_name.text=WeaponsManager.arma_name[ID_WEAPON]+"";
		 weapon_name.Commit();
		 weapon_description.text=LoadLanguage.gettext(WeaponsManager.weapon_description[ID_WEAPON])+"";
		 weapon_description.Commit();
		 
		 
		 // Same currency choice as purchase_weapon_2, so the icons match what would be charged.
		 int moneda;
		if (!isoferta) moneda=WeaponsManager.ismoneyorgold[ID_WEAPON];
		else
		{
		IOffer	currentOffer= OffersManager.GetOfferToShow();
						if (currentOffer.CustomCoin)
						{
								moneda=currentOffer.MoneyOrGold;
						} else moneda=WeaponsManager.ismoneyorgold[ID_WEAPON];
			}	 
		// Each currency code sets both price-label pairs: code 0 money icon with gradient 0, code
		// 1 gold icon with gradient 2, and code 2 no icon with gradient 5. Other codes leave them
		// unchanged.
		if (moneda==0) //MONEY
				    {
					btn_money_icon.SetActive(true);
					btn_gold_icon.SetActive(false);
				  weapon_money.textureGradient=0;
					btn_money_icon2.SetActive(true);
					btn_gold_icon2.SetActive(false);
				  weapon_money2.textureGradient=0;
					}
				else if (moneda==1) //GOLD
					{
					btn_money_icon.SetActive(false);
					btn_gold_icon.SetActive(true);
 				weapon_money.textureGradient=2;
					btn_money_icon2.SetActive(false);
					btn_gold_icon2.SetActive(true);
				  weapon_money2.textureGradient=2;
					}
				else if (moneda==2) //CHRISTMAS
					{
					btn_money_icon.SetActive(false);
					btn_gold_icon.SetActive(false);
				weapon_money.textureGradient=5;
					btn_money_icon2.SetActive(false);
					btn_gold_icon2.SetActive(false);
				  weapon_money2.textureGradient=5;
					}				
		 
		 
		// Fills the WeaponsManager shop_actual_* values that the stat labels below read.
		WeaponsManager.update_parameters_shop(ID_WEAPON);
		
		
			   	// For an offer with upgrades, the displayed stats are recalculated for the offered
			   	// weapon at that upgrade level.
			   	if (isoferta)
					{
						IOffer	currentOffer= OffersManager.GetOfferToShow();
						if (currentOffer.WeaponUpgradeLevel>0)
							{
								WeaponsManager.update_parameters_shop_for_offerts(currentOffer.WeaponID,currentOffer.WeaponUpgradeLevel);
							}
					}
		
		// Consumables view: shows stock, description and the one matching icon, then returns
		// before any weapon stat labels are touched.
		if (!ui_container_weapon_descrp.activeSelf)
		{
			consumibles_actual_value.text=SaveLoadData.loadInt(WeaponsManager.arma_prefab_name[ID_WEAPON],0)+"";
			consumibles_actual_value.Commit();
			
			consumibles_description.text=LoadLanguage.gettext(WeaponsManager.arma_prefab_name[ID_WEAPON]+"description");
			consumibles_description.Commit();
				
			consumible_icon_spankys.SetActive(false);
			consumible_icon_bullets.SetActive(false);
			consumible_icon_missiles.SetActive(false);
			consumible_icon_radar.SetActive(false);
				
			// IDs 12, 13, 14 and 16 each map to one icon; any other consumable shows none.
			if (ID_WEAPON==12)
			{
			consumible_icon_spankys.SetActive(true);
			} else if (ID_WEAPON==13)
			{
			consumible_icon_bullets.SetActive(true);
			} else if (ID_WEAPON==14)
			{
			consumible_icon_missiles.SetActive(true);
			} else if (ID_WEAPON==16)
			{
			consumible_icon_radar.SetActive(true);
			}
		 
			
		// Returning here also skips the region and special-offer panels, so they keep whatever
		// state the last weapon left.
		return;	
		}
		
		
		
		 // Current, base and maximum power. The current value comes from update_parameters_shop.
		 power_value.text=WeaponsManager.shop_actual_power+"";
		 power_min.text=""+ WeaponsManager.damageShoot[ID_WEAPON];
		 power_min.Commit();
		 power_max.text=""+ WeaponsManager.damageShoot_max[ID_WEAPON];
		 power_max.Commit();

		 
		// Zoom is shown as half the gap below DeadHunter.zoom_max_value, rounded to one decimal.
		// Example: a gap of 7.26 gives 3.63, then 36.3 rounds to 36, shown as "3.6x".
		zoom_value.text=string.Format("{0:0.#}x",Mathf.Round((DeadHunter.zoom_max_value-WeaponsManager.shop_actual_zoom)*0.5f*10)*0.1f);
		
		zoom_min.text=""+Mathf.Round((DeadHunter.zoom_max_value-WeaponsManager.zoom_min[ID_WEAPON])*0.5f*10)*0.1f+"x";
		zoom_min.Commit();
	 	zoom_max.text=""+Mathf.Round((DeadHunter.zoom_max_value-WeaponsManager.zoom_max[ID_WEAPON])*0.5f*10)*0.1f+"x";
		zoom_max.Commit();
		
		// Stability is shown as 100 minus the rounded-up share of the maximum amplitude. Example:
		// amplitude 1.5 with maximum 6 gives 25, shown as "75%".
		stability_value.text=100-(Mathf.CeilToInt(100*(WeaponsManager.shop_actual_stability/DeadHunter.stability_max_value)))+"%";
		stability_min.text=""+(100-Mathf.CeilToInt(100*(WeaponsManager.stability_amplitude[ID_WEAPON].x/DeadHunter.stability_max_value)))+"%";
		stability_min.Commit();
		stability_max.text=""+(100-Mathf.CeilToInt(100*(WeaponsManager.stability_amplitude_max[ID_WEAPON].x/DeadHunter.stability_max_value)))+"%";
		stability_max.Commit();
		
		capacity_value.text=WeaponsManager.shop_actual_capacity+"";
		capacity_min.text=""+WeaponsManager.bullets_max[ID_WEAPON];
		capacity_min.Commit();
	 	capacity_max.text=""+WeaponsManager.bullets_max_max[ID_WEAPON];
		capacity_max.Commit();
		
	
		
		 
		 infrared_value.text=WeaponsManager.time_infrared_min[ID_WEAPON]+"s";
		 infrared_value.Commit();
		
		 infrared_max.text=""+WeaponsManager.time_infrared_max[ID_WEAPON]+"s";
		 infrared_max.Commit();
		 
		 // With reload type 1 the stored time is per round and is multiplied by the current
		 // capacity; for example 0.5 × 6 gives 3. Other types show the stored time as is.
		 if (WeaponsManager.tipo_recarga[ID_WEAPON]==1)
		 {
			reload_time_value.text=((WeaponsManager.time_next_recarga[ID_WEAPON]*WeaponsManager.shop_actual_capacity))+"";
		 } else
		 {
		 reload_time_value.text=((WeaponsManager.time_next_recarga[ID_WEAPON]))+"";
		 }
		 
		 reload_time_value.Commit();
		 
		 fire_rate_value.text=WeaponsManager.time_next_fire[ID_WEAPON]+"";
		 fire_rate_value.Commit();
		 // Stored as a fraction. Example: 0.125 becomes 12.5, rounded up to 13.
		 criticalhitrate_value.text=Mathf.CeilToInt(WeaponsManager.criticalhit_rate[ID_WEAPON]*100)+"";
		 criticalhitrate_value.Commit();
		 
		 
		 // A weapon that is not owned and not on offer shows "-" for its current stats, since only
		 // the base and maximum apply.
		 if ((WeaponsManager.is_primary [ID_WEAPON]!=2)&&(isweaponunlocked==0)&&(!isoferta))
			{
				power_value.text="-";
		 
				zoom_value.text="-";
		 
				stability_value.text="-";
				capacity_value.text="-";
				
				// Outside its region a locked weapon cannot be bought. The buy button is hidden,
				// the lock is shown and the label uses the first character of the region string.
				if (!esAccesibleEnLaRegionActual)
				{
					btn_comprar.SetActive(false);
					ui_locked.SetActive(true);
					
					// The format adds a leading space before the translated text and the region
					// character.
					weapon_region_asociada_text.text=string.Format(" {0} {1}",LoadLanguage.gettext("REGION_LOCKED") ,WeaponsManager.region_asociada[ID_WEAPON][0]);
					weapon_region_asociada_obj.SetActive(true);
					weapon_region_asociada_text.Commit();
				}
			}
			
			
			zoom_value.Commit();
		 stability_value.Commit();
		 capacity_value.Commit();
		zoom_value.Commit();
		 
		 // A region of "0" means no region and hides the label. An available weapon with a region
		 // shows the full string; an unavailable one keeps whatever was set above.
		 if (WeaponsManager.region_asociada[ID_WEAPON]!="0")
		{
			if (esAccesibleEnLaRegionActual)
			{
		weapon_region_asociada_text.text=WeaponsManager.region_asociada[ID_WEAPON];
		weapon_region_asociada_text.Commit();
		weapon_region_asociada_obj.SetActive(true);
			}
		 }else
		 weapon_region_asociada_obj.SetActive(false);
	
	
		// For ID 26 a progress panel is shown, but only when the "nIAP" key is absent and extreme
		// mode v2 is off.
		if (ID_WEAPON==26)
		{
			if (!PlayerPrefs.HasKey("nIAP")&&(!DeadHunter.MODE_EXTREMEv2))
				{
				getfreeoncomplete_obj.SetActive(true);
				// Each of the five saved counters is capped at 4 before they are added up.
				int super1=Mathf.Min(4,SaveLoadData.loadInt("last_zombie_day_unblocked_1",0));	
				int super2=Mathf.Min(4,SaveLoadData.loadInt("last_zombie_day_unblocked_2",0));	
				int super3=Mathf.Min(4,SaveLoadData.loadInt("last_zombie_day_unblocked_3",0));	
				int super4=Mathf.Min(4,SaveLoadData.loadInt("last_zombie_day_unblocked_4",0));	
				int super5=Mathf.Min(4,SaveLoadData.loadInt("last_zombie_day_unblocked_5",0));	
				
				// Example: counters 5, 2, 0, 0, 0 become 4 + 2 = 6, shown as "(6/18)".
				int leftsuper=super1+super2+super3+super4+super5;
				
				getfreeoncomplete_t.text=LoadLanguage.gettext("GET FREE WHEN COMPLETE ALL SUPERZOMBIES")+" ("+leftsuper+"/18)";
				getfreeoncomplete_t.Commit();
				}
				else
				getfreeoncomplete_obj.SetActive(false);
			
	   }else 
	   getfreeoncomplete_obj.SetActive(false);
	}

	
	
	
	
	
	/// <summary>
	/// Destroys every created menu model in all three categories and starts with empty lists, so
	/// the next category choice creates its first model at index 0 as the select methods expect.
	/// </summary>
	void destroyArmas()
	{
		
		 foreach (var weapon in weapons_primary_loaded)
{
    Destroy(weapon);
}
		 foreach (var weapon in weapons_secundary_loaded)
{
    Destroy(weapon);
}
		 foreach (var weapon in weapons_consumibles_loaded)
{
    Destroy(weapon);
}


// The idpos lists are kept; they only depend on weapon data and stay valid.
weapons_primary_loaded = new List<GameObject>();
weapons_secundary_loaded = new List<GameObject>();
weapons_consumibles_loaded = new List<GameObject>();
    }
	  
	
	/// <summary>
	/// Opens the in-app store prefab for the given currency type. When the shortfall happened
	/// during an offer, it clears the last purchase ID and flags the store as offer-driven so a
	/// later offer purchase can log how it was paid.
	/// </summary>
	void open_IAP(int tipomoneda)
	{
		
		GameObject lastfinalquestionoffer =Instantiate(ui_iap_prefab) as GameObject;
		DHStorekit iapComponent= lastfinalquestionoffer.GetComponent<DHStorekit>();
		
		// Without a DHStorekit component the prefab is still created, but no store is loaded and
		// the offer flags stay unchanged.
		if (iapComponent)
		{
			iapComponent.pre_load_store(tipomoneda, null);
			if (isoferta)
			{
				DeadHunter.lastIAPPurchased=string.Empty;
				DeadHunter.openIAPforOffer=true;
			}
			
		}
		
		if (DeadHunter.ALLOW_LOGGER)
		 ScreenCapture.logger_add_line("NO TIENES MONEDA TIPO "+tipomoneda+" PARA COMPRAR EL ARMA "+WeaponsManager.arma_name[ID_WEAPON]);
		
	}
	
	/// <summary>
	/// Gets the weapon name when the sendGA flag is set.
	/// </summary>
	public void rechazarofertatrasverla()
	{
		if (DeadHunter.sendGA)
		{
		 string tag= WeaponsManager.arma_name[ID_WEAPON];
		}
	}
	
    /// <summary>
    /// Back action. From the category picker it loads the "main" scene. From the item view it shows
    /// a last-chance prompt for an offer that was seen but not bought, or otherwise clears the
    /// offer state, destroys the models and returns to the picker.
    /// </summary>
    public void atras(){
		    
			// Ignored while the confirmation panel or another modal window is open.
			if (DeadHunter.is_ui_window_opened) return;
			
			
           if (ui_select_category.activeSelf){
		SceneManager.LoadScene("main");
		   } else {
			// The prompt prefab is created each time back is pressed while the offer is still
			// pending, and the view stays as it is.
			if (ofertalanzada&&(!aceptastelaoferta))
			{ GameObject lastfinalquestionoffer=Instantiate( Resources.Load("Prefabs/ui_ontimeoffer_lastquestion")) as GameObject;  
			
				}else
				{
						// Leaving the item view ends the offer and removes the link between the
						// store and the offer.
						isoferta=false;
						DeadHunter.openIAPforOffer=false;
		  destroyArmas();
            
		  		  ui_select_category.SetActive(true);
		  ui_weapon_description.SetActive(false);
		  ui_container_weapon_descrp.SetActive(false);
		  ui_container_consumibles_descrp.SetActive(false);
		  ui_bg_metal.SetActive(false);

				}
		   
		  	   }
		   
		  	   }
		
		/// <summary>
		/// Shows the purchase packs store (type 3), reusing an open "uiIAPurchases" object if there
		/// is one.
		/// </summary>
		void open_purchasepacks() 
		{
			
			  GameObject purchasespackuis = GameObject.Find ("uiIAPurchases");
			 
			   // Resources.Load needs the prefab at "Prefabs/uiIAPurchases"; the cast leaves null
			   // if the load fails.
			   if (!purchasespackuis)
			   {
			   purchasespackuis =Instantiate(Resources.Load("Prefabs/uiIAPurchases")) as GameObject;
			   // Renaming drops the "(Clone)" suffix so the Find above locates this instance next
			   // time and no second one is created.
			   purchasespackuis.name= "uiIAPurchases";
			   }
			   
			   	DHStorekit iapComponent= purchasespackuis.GetComponent<DHStorekit>();
		
			// Store type 3 is loaded only if the object has a DHStorekit component.
			if (iapComponent)
			{iapComponent.pre_load_store(3, null);}
			
		}
	
		
		
}
