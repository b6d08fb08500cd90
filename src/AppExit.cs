using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Kept across scene loads so it receives the app-pause event and can schedule local reminders
/// before the app goes to the background.
/// </summary>
public class AppExit : MonoBehaviour {
		public List<string> namesfromdogs;
		// Use this for initialization
		void Start () {
			DontDestroyOnLoad(gameObject);
		}

		// Update is called once per frame
		void Update () {

		}

		 void OnApplicationPause(bool pauseStatus){
				 if (pauseStatus) {

						 if(DeadHunter.allow_temp_notifications){
								 //remove notifications
								 EtceteraAndroid.cancelAllNotifications();


								 if(DeadHunter.ALLOW_NOTIFICATIONS){
										 //aqui enviar las notificaciones creadas

										 //UPGRADES READY
										 if(DeadHunter.notif_id.Count>0){
												 for(int i=0;i<DeadHunter.notif_id.Count;i++){
														 //////tiempo en segundos entre el total de upgrade total y el tiempo actual del juego
														 int seconds=DeadHunter.notif_upgrade_weapon[i]-(int)Time.realtimeSinceStartup;
														 System.DateTime future_date_seconds=System.DateTime.Now.AddSeconds(seconds);
														 //solo se envia la notificacion si esta por fuera del horario maximo de sueño
														 if(future_date_seconds.Hour<=22 && future_date_seconds.Hour>=8 && seconds>0){
																 EtceteraAndroid.scheduleNotification(seconds, DeadHunter.notif_upgrade_mejoraarmaname[i]+" ( "+DeadHunter.notif_upgrade_mejoraname[i]+ " )"+": "+LoadLanguage.gettext("Your")+" "+LoadLanguage.gettext("upgrade has arrived!"), LoadLanguage.gettext("notif9"), string.Empty, string.Empty);
																 Debug.Log("NOTIFICATION WEAPON:"+future_date_seconds);
														 }
												 }
										 }



										 //DAILY REWAR TIME HOUR OF DAY
										 System.DateTime tomorrow=System.DateTime.Now.AddDays(1);
										 // The daily reminder is set for tomorrow at the
										 // configured hour and minute, so it is always 0 to 48
										 // hours away.
										 System.DateTime final_date=new System.DateTime(tomorrow.Year,tomorrow.Month,tomorrow.Day, DeadHunter.hour_daily,DeadHunter.minutes_daily,0);
										 int diff=(int)final_date.Subtract(System.DateTime.Now).TotalSeconds;
										 // Picks message key notif1 to notif9; the upper bound of
										 // the integer Random.Range is exclusive.
										 int rndm=Random.Range(1,10);
										 int sesionescont=PlayerPrefs.GetInt("sesiones"); 
										 // Only players with fewer than 5 recorded sessions get
										 // the daily reminder.
										 if(sesionescont<5){
												 EtceteraAndroid.scheduleNotification(diff,LoadLanguage.gettext("notif"+rndm),LoadLanguage.gettext("Play Z Hunter!"),string.Empty,string.Empty);
												 System.DateTime future_date_daily=System.DateTime.Now.AddSeconds(diff);
												 Debug.Log("NOTIFICATION DAILY:"+future_date_daily);
										 }
								 }
						 }

				 }
		 }
}
