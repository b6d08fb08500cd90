/*
 * Pauses a running mission and offers two ways out. Start mutes music and helicopter audio, saves
 * the current game status and sets it to 99, marks a UI window as open, writes the mission texts,
 * and stops game time. reanudar puts back what Start changed and destroys the pause object.
 * menuprincipal leaves the mission instead, picking the next scene from the test and editor flags.
 * oldstatus is filled only by Start, so reanudar must not run before Start has.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class ControlPause : MonoBehaviour {
		public Transform posref;
		createmutantes mycreatemutantes;
		AutoFireCS myautofire;
		int oldstatus;
		public tk2dTextMesh mission_description;
		public tk2dTextMesh zombieslefttext;

		public GameObject uiuppermenu_prefab;
		GameObject uppermenu;


		public Camera uicamera;

		AudioSource music;
		HelicopterController myhelicopter;


		// Use this for initialization
		void Start () {
				GameObject glocalmusic=GameObject.Find("music");
				if(glocalmusic && DeadHunter.music_volumen>0){
						music=glocalmusic.GetComponent<AudioSource>();
						if(music){
								music.Pause();
						}
				}
				myhelicopter=FindObjectOfType<HelicopterController>();
				if(myhelicopter){
						myhelicopter.pause_audio();
				}

				mycreatemutantes=FindObjectOfType<createmutantes>();
				myautofire=FindObjectOfType<AutoFireCS>();
				iTween.Stop(myautofire.zombies_uipanel_obj);


				if(uicamera){
						uicamera.orthographicSize=70;
				}

				// oldstatus is the only saved copy of the game status, and reanudar writes it
				// back.
				oldstatus=DeadHunter.status_game;
				DeadHunter.status_game=99;
				DeadHunter.is_ui_window_opened=true;

				// Objective minus kills so far; for example an objective of 10 with 7 killed gives
				// "3 zombies left". Only exactly 1 uses the singular text, so 0 or a negative
				// value still reads as plural.
				int howmany=LoadMission.mission_zombies_objetive-DeadHunter.zombies_objetivo;

				if(howmany==1){
						zombieslefttext.text=howmany+ " "+LoadLanguage.gettext("zombie left");
				}else{
						zombieslefttext.text=howmany+ " "+LoadLanguage.gettext("zombies left");
				}

				zombieslefttext.Commit();

				string zombierequred=(LoadMission.mission_zombies_objetive!=1?LoadMission.mission_zombies_objetive+" "+ LoadLanguage.gettext("zombies"):LoadLanguage.gettext("one zombie"));
				string humanmaxdied=(LoadMission.human_died_permitted!=1?LoadMission.human_died_permitted+" "+ LoadLanguage.gettext("humans die"):LoadLanguage.gettext("a human dies"));

				

				mission_description.text=LoadLanguage.gettext("Kill") + " "+ zombierequred +" "+LoadLanguage.gettext("before") + " "+ humanmaxdied + string.Empty;
				mission_description.Commit();

				// Start sets timeScale to 0.1 through the coroutine, so this scaled 0.01 s delay
				// lasts about 0.1 s of real time before start2 sets timeScale to 0.
				Invoke("start2",0.01f);
				StartCoroutine(press_android_to_false());
		}

		void start2(){
				GameObject goZombies =Instantiate(myautofire.zombies_uipanel_obj, posref.position, Quaternion.identity)as GameObject;
				goZombies.transform.parent=posref;
				Time.timeScale=0;
		}


		/// <summary>
		/// Raises press_android_button for one second of real time. The loop reads
		/// realtimeSinceStartup, so it still ends after start2 has set timeScale to 0.
		/// </summary>
		IEnumerator press_android_to_false() {
				DeadHunter.press_android_button=true;
				Time.timeScale=0.1f;
				float pauseEndTime= Time.realtimeSinceStartup + 1;
				while (Time.realtimeSinceStartup<pauseEndTime)
				{
						yield return 0;
				}
				DeadHunter.press_android_button=false;
				Debug.Log("restablecido a false android");
		}

		// Update is called once per frame
		void Update () {

		}
		





		void reanudar(){
				if(music && DeadHunter.music_volumen>0){
						music.Play();
				}
				if(uicamera){
						uicamera.orthographicSize=100;
				}
				// Restores DeadHunter.TimeScaleGame rather than a value saved on Start; the camera
				// size goes back from the paused 70 to 100.
				Time.timeScale=DeadHunter.TimeScaleGame;

				if(myhelicopter){
						myhelicopter.start_audio();
				}

				DeadHunter.status_game=oldstatus;
				DeadHunter.is_ui_window_opened=false;

				Destroy(gameObject);
		}

		void menuprincipal(){
				// Time scale is set to 1 before the scene change because the pause left it at 0.
				Time.timeScale=1;

				//para restaurar el sonido en la evacuacion del puente
				DeadHunter.status_game=1;//EN EL JUEGO
				DeadHunter.is_ui_window_opened=false;

				// A local-mission test returns to ServerMaps. A normal game goes to main and
				// records the elapsed play time as final minus start time. A level test returns to
				// the editor scene of the loaded mission.
				if(DeadHunter.MODE_TEST_LOCALMISSION){
						DeadHunter.MODE_TEST_LOCALMISSION=false;
						SceneManager.LoadScene("ServerMaps");
				}else if(!DeadHunter.MODE_LEVEL_TEST){
						SceneManager.LoadScene("main");
						Metricas.played_tiempo_final=Time.time;
						Metricas.played_tiempousado=Metricas.played_tiempo_final-Metricas.played_tiempo_inicial;
						Metricas.played_mission_completada=4;//ABANDONADA
						Metricas.add_datos_to_file();
				}else{
						DeadHunter.MODE_LEVEL_TEST=false;
						DeadHunter.MODE_LEVEL_EDITOR=true;
						SceneManager.LoadScene(LoadMission.scenename);
				}
		}


}
