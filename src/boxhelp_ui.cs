/*
 * Shows a secret-box reward popup during a mission. Start freezes play: it marks auto-fire as
 * firing, freezes creature animations, sets status 99, pauses the helicopter if the mission has
 * one, and spins the box. open_box grows the box. One second later open_box2 adds premio_valor to
 * the saved counter chosen by tipo_premio and shows its icon and value. close_box undoes the
 * freezes, restores oldstatus, optionally reloads, and destroys the popup.
 */
using UnityEngine;

public class boxhelp_ui : MonoBehaviour {
		createmutantes mycreatemutantes;
		AutoFireCS myautofire;
		HelicopterController helicopter;

		public int tipo_premio;///el tipo de premio
		public int premio_valor;
		public GameObject secret_box;

		public GameObject ui_resultado_open;

		public GameObject btn_open;
		public GameObject btn_close;
		public GameObject btn_ok;

		public GameObject icon_money;
		public GameObject icon_gold;
		public GameObject icon_spankys;
		public GameObject icon_hollowbullets;
		public GameObject icon_radar;
		public GameObject icon_dog;

		public tk2dTextMesh title_text;
		public tk2dTextMesh mensaje_text;
		public tk2dTextMesh valor_text;

		/// <summary>
		/// oldstatus and reload_after are only read in this class, so they must be filled in before
		/// close_box runs.
		/// </summary>
		public int oldstatus;
		public bool reload_after;

		void Start () {

				mycreatemutantes=FindObjectOfType<createmutantes>();
				myautofire=FindObjectOfType<AutoFireCS>();
				helicopter=FindObjectOfType<HelicopterController>();

				myautofire.isfiring=true;
				mycreatemutantes.freezeAllanimations();

				DeadHunter.status_game=99;
				DeadHunter.is_ui_window_opened=true;
				if(helicopter && LoadMission.helicopter>0){
						helicopter.pause_helicopter(true);
				}

				//prepara botones
				btn_open.SetActive(true);
				btn_close.SetActive(true);
				btn_ok.SetActive(false);

				icon_money.SetActive(false);
				icon_gold.SetActive(false);
				icon_spankys.SetActive(false);
				icon_hollowbullets.SetActive(false);
				icon_dog.SetActive(false);
				icon_radar.SetActive(false);

				valor_text.gameObject.SetActive(false);

				title_text.text=LoadLanguage.gettext("SECRET BOX FOUND!");
				title_text.Commit();

				mensaje_text.text=LoadLanguage.gettext("THIS BOX COULD CONTAINS POSITIVE OR NEGATIVE ITEMS");
				mensaje_text.Commit();
			// Spins the box one full turn around y every 10 seconds, looping until the popup is
			// destroyed.
			iTween.RotateAdd(secret_box,iTween.Hash("y",360,"time",10,"easetype","linear","looptype",iTween.LoopType.loop ));
			Metricas.played_secretbox_encontrados++;
		}

		void Update(){

		}




		void open_box(){
				iTween.ScaleTo(secret_box,iTween.Hash("x",1,"y",1,"z",1,"time",1,"easetype","linear" ));
				btn_open.SetActive(false);
				btn_close.SetActive(false);

				// The one-second delay matches the one-second scale tween, so the reward appears
				// when the box reaches full size.
				Invoke("open_box2",1f);
				Metricas.played_secretbox_abierto=1;
		}

		void open_box2(){
				// Case 0 clamps money at 0, since premio_valor may be negative; for example 30
				// money with -50 saves 0. The other cases are not clamped. A type outside 0 to 5
				// changes no counter and shows no icon, but the value and metrics are still
				// recorded.
				switch(tipo_premio){
						case 0:
								int gold=SaveLoadData.loadInt("money",0);//devuelve el valor mas el nuevo premio
								gold+=premio_valor;
								gold=Mathf.Max(0,gold);
								SaveLoadData.saveInt("money",gold);
								icon_money.SetActive(true);
				// The raw premio_valor is added here, not the clamped change, so -50 on 30 money
				// counts as -50.
				DeadHunter.secretbox_dinero_conseguido+=premio_valor;
								break;
						case 1:
								int gold_2=SaveLoadData.loadInt("gold",0);//devuelve el valor mas el nuevo premio
								gold_2+=premio_valor;
								SaveLoadData.saveInt("gold",gold_2);
								icon_gold.SetActive(true);
								break;
						case 2:
								int spankys=SaveLoadData.loadInt("spankys",0);//devuelve el valor mas el nuevo premio
								spankys+=premio_valor;
								SaveLoadData.saveInt("spankys",spankys);
								icon_spankys.SetActive(true);
								break;
						case 3:
								int hollow_bullets=SaveLoadData.loadInt("bullets_hollow",0);//devuelve el valor mas el nuevo premio
								hollow_bullets+=premio_valor;
								SaveLoadData.saveInt("bullets_hollow",hollow_bullets);
								icon_hollowbullets.SetActive(true);
								break;
						case 4:
								int radars=SaveLoadData.loadInt("radarcells",0);
								radars+=premio_valor;
								SaveLoadData.saveInt("radarcells",radars);
								icon_radar.SetActive(true);
								break;
						case 5:
								int dogs=SaveLoadData.loadInt("dogs_received",0);
								dogs+=premio_valor;
								SaveLoadData.saveInt("dogs_received",dogs);
								icon_dog.SetActive(true);
								break;


				}
				Metricas.played_secretbox_contenido=premio_valor;
				Metricas.played_secretbox_tipo=tipo_premio;
				Metricas.estadisticas_saveIntIncremental("secret_box_opened",1);

				valor_text.gameObject.SetActive(true);
				valor_text.text=premio_valor+string.Empty;
				valor_text.Commit();
				btn_ok.SetActive(true);
				// Called after the counter is saved so the fire controller reads the new totals.
				myautofire.update_powers_from_secretbox();

		}
		void close_box(){
				myautofire.isfiring=false;
				DeadHunter.status_game=oldstatus;
				DeadHunter.is_ui_window_opened=false;

				if(reload_after){
						myautofire.action_recarga();
				}



				mycreatemutantes.UnfreezeAllanimations();
				if(helicopter && LoadMission.helicopter>0){
						helicopter.pause_helicopter(false);
				}

				// Marks the box as closed in the metrics; open_box set it to 1.
				Metricas.played_secretbox_abierto=2;
				Destroy(this.gameObject);
		}
}
