/*
 * Turns the Android Back key into a per-scene "go back" action. Update reacts only on Android, on
 * the frame Escape goes down, and picks its action from the active scene's name. It then finds
 * that scene's controllers with FindObjectOfType and calls their close or back methods by name
 * through SendMessage. An execute_action flag lets one press through and is cleared 0.25 real
 * seconds later by the Pause coroutine. In the main scene, when no window is open, Back shows a
 * native exit alert, and the alert event handlers quit the app or reset question_kill.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AndroidTouchButtons : MonoBehaviour {

	/// <summary>
	/// Set while the exit alert is showing and cleared by either alert handler or a scene load.
	/// </summary>
	bool question_kill = false;
	/// <summary>
	/// Gate for Back presses: true from an accepted press until a Pause coroutine clears it.
	/// </summary>
	bool execute_action=false;

	/// <summary>
	/// Subscriptions are paired with OnDisable so a disabled object gets no alert callbacks and
	/// re-enabling does not add a second handler.
	/// </summary>
	void OnEnable()
	{
		// Listen to the alert events
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
		EtceteraAndroidManager.alertCancelledEvent += alertCancelledEvent;

	}

	void OnDisable()
	{
		// Remove all event handlers
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
		EtceteraAndroidManager.alertCancelledEvent -= alertCancelledEvent;
		

	}



	// Use this for initialization
	void Start () {
		// Keeps the component alive across scene loads, which is why the Update switch dispatches
		// on the scene name instead of living in each scene.
		DontDestroyOnLoad(this);
	}

	void OnLevelWasLoaded(int level){
		// Flags from the previous scene are dropped so a pending gate or alert state cannot block
		// Back in the new scene.
		question_kill = false;
		execute_action = false;
	}

	void cancel_execute(){
		// Every press starts its own Pause, so the first pending one clears the flag. For example,
		// presses at 0.0 s and 0.1 s both start a Pause, but the one from 0.0 s clears the flag at
		// 0.25 s.
		StartCoroutine(Pause(1));
	}

	IEnumerator Pause(int p)
	{
		// Real time is used so the delay still ends while gameplay is paused with Time.timeScale
		// at 0.
		float pauseEndTime = Time.realtimeSinceStartup + 0.25f;
		while (Time.realtimeSinceStartup < pauseEndTime)
		{
			yield return 0;
		}

		Debug.Log ("BOTON BACK FALSE");

		execute_action = false;
		yield break;
	}



	// Update is called once per frame
	void Update () {

		if (Application.platform == RuntimePlatform.Android) {

			if(Input.GetKeyDown(KeyCode.Escape)){

				question_kill=false;
				// Called once per press, on the frame the key goes down, so holding Back runs
				// the action only once.
				cancel_execute ();

				// Only the first press gets past this gate. Later presses return until
				// the Pause coroutine clears the flag.
				if(execute_action){
					return;
				}

				execute_action=true;

				Debug.Log("PRESS BACK BUTTON");
				switch(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name){

				case "main":

					// Every matching open panel below is closed on the same press, not just the
					// first one found. Each lookup may return null, so every call is guarded.
					if(DeadHunter.is_ui_window_opened){

						MenuControl mc=GameObject.FindObjectOfType<MenuControl>();
						CheckUpgradeWeapons chk_up=GameObject.FindObjectOfType<CheckUpgradeWeapons> ();
						dailyreward dr=GameObject.FindObjectOfType<dailyreward>();
						DHStorekit sk=GameObject.FindObjectOfType<DHStorekit>();
					    HeartsControl hc=GameObject.FindObjectOfType<HeartsControl>();
						UICONFIGURATOR ui_c=GameObject.FindObjectOfType<UICONFIGURATOR>();

						if(mc && mc.ui_options.activeSelf){

							mc.open_options();
						}

						if(chk_up && chk_up.uibtn.activeSelf){
							chk_up.SendMessage ("cerrar", SendMessageOptions.DontRequireReceiver);
						}

						if(dr){
							dr.SendMessage ("getReward", SendMessageOptions.DontRequireReceiver);
						}

						if(sk){
							// A running purchase shows its info panel first, so Back closes only
							// that panel, and a second press closes the store.
							if(sk.ui_purchasing_process.activeSelf){
								sk.SendMessage ("close_ui_purchasing_info", SendMessageOptions.DontRequireReceiver);
							}else{
								sk.SendMessage ("close_store", SendMessageOptions.DontRequireReceiver);
							}
						}

						if(hc && hc.btn_more_energy.activeSelf){
							hc.SendMessage ("hide_more_energy", SendMessageOptions.DontRequireReceiver);
						}

						if(ui_c && ui_c.gameObject.activeSelf){

							ui_c.SendMessage("close", SendMessageOptions.DontRequireReceiver);
						}
					}else{


						// Shows the native alert once. Its result arrives later through
						// alertButtonClickedEvent or alertCancelledEvent.
						if( !DeadHunter.is_ui_window_opened && !question_kill){

							question_kill=true;
							
							EtceteraAndroid.showAlert (LoadLanguage.gettext ("Z Hunter"), LoadLanguage.gettext ("Would you like to exit?"),LoadLanguage.gettext ("YES"), LoadLanguage.gettext ("NO"));
						
						}
					}

					break;

				case "missions":

					Debug.Log ("CASE MISSIONS");


					if(DeadHunter.is_ui_window_opened){

						DHStorekit sk=GameObject.FindObjectOfType<DHStorekit>();
						HeartsControl hc=GameObject.FindObjectOfType<HeartsControl>();
						ui_box_aceptarmision boxmision=GameObject.FindObjectOfType<ui_box_aceptarmision>();
						notes notas=GameObject.FindObjectOfType<notes> ();


						if(sk){
							if(sk.ui_purchasing_process.activeSelf){
								sk.SendMessage ("close_ui_purchasing_info", SendMessageOptions.DontRequireReceiver);
							}else{
								sk.SendMessage ("close_store", SendMessageOptions.DontRequireReceiver);
							}
						}

						if(hc){
							Debug.Log("CLOSE ENERGY");

							if(hc.btn_more_energy.activeSelf){
								hc.SendMessage ("hide_more_energy", SendMessageOptions.DontRequireReceiver);
							}
						}


						if(boxmision){
							boxmision.SendMessage ("press_close", SendMessageOptions.DontRequireReceiver);
						}

						if(notas){
							notas.SendMessage ("close", SendMessageOptions.DontRequireReceiver);
						}



					}else{
						// With no window open, Back is handed to the mission screen's own "atras"
						// handler.
						MissionControl msc=GameObject.FindObjectOfType<MissionControl>();

						if(msc){

							Debug.Log("BOTON ATRAS");

							msc.SendMessage ("atras", SendMessageOptions.DontRequireReceiver);

						}
					}

					break;

				case "tienda":

					WeaponShopControl schopc=GameObject.FindObjectOfType<WeaponShopControl>();

					// Unlike the main scene, this is an else-if chain, so one press closes at most
					// one layer. The store comes first, then the energy panel, then the purchase
					// question.
					if(DeadHunter.is_ui_window_opened){

						DHStorekit sk=GameObject.FindObjectOfType<DHStorekit>();
						HeartsControl hc=GameObject.FindObjectOfType<HeartsControl>();

						if(sk){
							if(sk.ui_purchasing_process.activeSelf){
								sk.SendMessage ("close_ui_purchasing_info", SendMessageOptions.DontRequireReceiver);
							}else{
								sk.SendMessage ("close_store", SendMessageOptions.DontRequireReceiver);
							}
						}else if(hc){
							if(hc.btn_more_energy.activeSelf){
								hc.SendMessage ("hide_more_energy", SendMessageOptions.DontRequireReceiver);
							}
						}else if(schopc && schopc.ui_confirmar_compra.activeSelf){

							schopc.SendMessage ("close_purchase_question", SendMessageOptions.DontRequireReceiver);
						}

					}else if(schopc){
						schopc.SendMessage ("atras", SendMessageOptions.DontRequireReceiver);
					}

					break;

				case "improveweapon":
					if(DeadHunter.is_ui_window_opened){

						DHStorekit sk=GameObject.FindObjectOfType<DHStorekit>();
						HeartsControl hc=GameObject.FindObjectOfType<HeartsControl>();
						CheckUpgradeWeapons chk_up=GameObject.FindObjectOfType<CheckUpgradeWeapons> ();

						if(sk){
							if(sk.ui_purchasing_process.activeSelf){
								sk.SendMessage ("close_ui_purchasing_info", SendMessageOptions.DontRequireReceiver);
							}else{
								sk.SendMessage ("close_store", SendMessageOptions.DontRequireReceiver);
							}
						}	

						if(hc && hc.btn_more_energy.activeSelf){
							hc.SendMessage ("hide_more_energy", SendMessageOptions.DontRequireReceiver);
						}	

						if(chk_up && chk_up.uibtn.activeSelf){
							chk_up.SendMessage ("cerrar", SendMessageOptions.DontRequireReceiver);
						}	


					}else{
						MejoraArmaMenuControl mainim_improvep=GameObject.FindObjectOfType<MejoraArmaMenuControl>();
						
						if(mainim_improvep){

							// With nothing open, Back leaves this scene by asking the menu
							// controller to load the main scene.
							mainim_improvep.SendMessage("load_main_scene", SendMessageOptions.DontRequireReceiver);
							
						}
					}
					break;


				case "ServerMaps":
					// While a window is open, Back does nothing in this scene.
					if(!DeadHunter.is_ui_window_opened){
						ServerMapsRequest sm=GameObject.FindObjectOfType<ServerMapsRequest>();
						
						if(sm){

							sm.go_back();
							
						}


					}
				    break;

				case "room4":
				case "room3":
				case "room2":
				case "room":
					AutoFireCS audri=GameObject.FindObjectOfType<AutoFireCS> ();

					// A positive time scale means gameplay is running. Back pauses it, unless the
					// power-up acceptance panel is showing.
					if(Time.timeScale>0){
						if(audri && !audri.ui_aceptar_powerup.activeSelf){
							audri.SendMessage ("pause", SendMessageOptions.DontRequireReceiver);
						}
					}else{

						// Time scale 0 is treated as paused: Back resumes and then closes every
						// in-game overlay that is found.
						ControlPause cpause=GameObject.FindObjectOfType<ControlPause> ();
						
						if(cpause){

							
							cpause.SendMessage ("reanudar", SendMessageOptions.DontRequireReceiver);
							
						}
						
						DHStorekit sk=GameObject.FindObjectOfType<DHStorekit>();

						// The store is closed only when AutoFireCS is also present. Without a
						// store, an open power-up or buy-more panel is dismissed instead.
						if(audri && sk){
							if(sk.ui_purchasing_process.activeSelf){
								sk.SendMessage ("close_ui_purchasing_info", SendMessageOptions.DontRequireReceiver);
							}else{
								sk.SendMessage ("close_store", SendMessageOptions.DontRequireReceiver);
							}
						}else if(audri && !sk){

							if(audri.ui_aceptar_powerup.activeSelf ||audri.ui_comprar_mas.activeSelf){
								audri.SendMessage ("no_activate_powerup", SendMessageOptions.DontRequireReceiver);
							}

						}

						DHFacebookInGame fbig=GameObject.FindObjectOfType<DHFacebookInGame>();
						
						if(fbig){
							
							fbig.SendMessage ("close", SendMessageOptions.DontRequireReceiver);
							
						}


						boxhelp_ui boxh=GameObject.FindObjectOfType<boxhelp_ui>();
						
						if(boxh){
							
							boxh.SendMessage ("close_box", SendMessageOptions.DontRequireReceiver);
							
						}

					}

					break;



				}






			}
		}
		

	}



	/// <summary>
	/// The plugin passes back the clicked button's text, so it is compared with the same translated
	/// "YES" string used to build the alert.
	/// </summary>
	void alertButtonClickedEvent( string positiveButton )
	{
		
		// letting you know which button was clicked.
		Debug.Log( "alertButtonClickedEvent: " + positiveButton );
		
		if( positiveButton == LoadLanguage.gettext ("YES") )
		{

			question_kill = false;
			Application.Quit ();
			
		}

	}



	void alertCancelledEvent()
	{

		// Cancelling the dialog clears the flag so a later Back press can show the alert again.
		question_kill=false;

		Debug.Log( "alertCancelledEvent" );
	}



}
