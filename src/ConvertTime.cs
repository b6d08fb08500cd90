/*
 * Static time helpers backed by player preferences: converting a DateTime to epoch seconds,
 * deciding when to show a review popup, and deciding whether a new daily reward day has begun.
 * Stored times such as "install_date" and "lastreviewdate" are epoch seconds, compared against
 * convert_seconds(DateTime.Now). The day checks count whole days since the install date and
 * compare them with the saved "lastday_reward". When a later day is reached, they set shared
 * DeadHunter flags and update the saved counters.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class ConvertTime : MonoBehaviour
{
	
	public static bool FIXED_NEXT_DAY=false;
	public static int NEXT_DAY=1;
	public static long convert_seconds (DateTime mytime){
		DateTime mytimetoday = new DateTime(1970, 1, 1, 0, 0, 0, 0);
		TimeSpan span = mytime.Subtract(mytimetoday);
		// Sums the span's parts and drops fractional seconds; for example, a span of 1 day and 2
		// hours gives 86400 + 7200 = 93600.
		return (span.Days*86400 + span.Hours*3600 + span.Minutes*60+span.Seconds);

	}

	public static bool ShowReviewPopup(int horasiniciales,int horasintermedias){
		bool primeravez = false;
			int reviewdate = PlayerPrefs.GetInt("lastreviewdate",0);
			
			// With no stored review date, the wait is measured from the install date against
			// horasiniciales; later calls measure from the last shown popup against
			// horasintermedias.
			if(reviewdate == 0){ primeravez = true; reviewdate = EncryptedPlayerPrefs.GetInt("install_date");}
			int seconds_today = (int)convert_seconds(DateTime.Now);

			int seconds_install = (int)((seconds_today - reviewdate)); //secods
			// Integer division truncates, so 7199 seconds counts as 1 hour, and the thresholds
			// below need strictly more hours.
			int hours_elapsed = (int)((seconds_install)/3600);//hours
			if(primeravez == true){
						if(hours_elapsed >horasiniciales) 
						{
							// Saving the current time restarts the interval for the next popup.
							PlayerPrefs.SetInt("lastreviewdate",seconds_today);
							return true;
						}
						else					
							return false;
			}
			else{
				if(hours_elapsed >horasintermedias) 
					{
						PlayerPrefs.SetInt("lastreviewdate",seconds_today);
						return true;
					}
					else					
						return false;
			}



	}

	public static void CalculateisNextDay(){
		
		
		calculateIsNextDay();
		
	}
	
	static void calculateIsNextDay() {
		int install_date = EncryptedPlayerPrefs.GetInt("install_date");
		
		System.DateTime time = new System.DateTime (1970, 1, 1, 0, 0, 0, 0);
		
		//convert to datetime install datetime
		
		time = time.AddSeconds (install_date);
		
		
		
		
		
		//only dates
		DateTime install_date_final = new DateTime (time.Year, time.Month, time.Day, 0, 0, 0);
		

		// Counts from midnight of the install day, so 100000 seconds floors to day 1.
		int segundos = (int)DateTime.Now.Subtract (install_date_final).TotalSeconds;
		
		int dias = Mathf.FloorToInt (segundos / 86400);
		
		

		
		
		Debug.Log ("DIA ACTUAL DESDE LA INSTALACION: " + dias);
		
		DeadHunter.actualday = dias;
		
		
		
		//check clics to temclics. Tiene que haber producido clics en el dia nuevo para poder continuar con la racha de premios. Si se han guardado los meses pero no hay clics nuevos esta temporal manda todos los clics cuando ortorge premio diario para que cuelen como clicsday y se sigua sumando 1
		int clicsday = PlayerPrefs.GetInt("clicsday", 0);
		int clics = PlayerPrefs.GetInt("clics", 0);
		// tempclics becomes 0 if there was at least one click since the clicsday snapshot,
		// otherwise 1.
		if(clics>=clicsday+1){
			
			PlayerPrefs.SetInt("tempclics",0);
			
		}else{
			
			PlayerPrefs.SetInt("tempclics",1);
		}
		
		Debug.Log("clics: " + clics + "  clicsday:" + clicsday);
		
		
		int lastday_reward = SaveLoadData.loadInt("lastday_reward", 0);
		Debug.Log("diaszero:" + dias + " > lastday_reward:" + lastday_reward+"  ;tempclics:"+PlayerPrefs.GetInt("tempclics",0));
		// Only a day later than the last rewarded one triggers the reward, then the day and a
		// click snapshot are stored.
		if (dias > lastday_reward ) {
			
			DeadHunter.show_daily_reward = true;
			DeadHunter.new_daily_reward_shown = false;
			
			DeadHunter.actualday = dias;

			
			SaveLoadData.saveInt ("lastday_reward", dias, false);
			PlayerPrefs.SetInt("clicsday",clics);
		}
		
		
		
		
	}
	
	public static void CalculateisNextDayAtSix(){
		

		int install_date = EncryptedPlayerPrefs.GetInt("install_date");
		System.DateTime time = new System.DateTime (1970, 1, 1, 0, 0, 0, 0);
		time = time.AddSeconds (install_date);
		// The day boundary shifts to DeadHunter's hour_daily and minutes_daily on the install day.
		DateTime install_date_final = new DateTime(time.Year, time.Month,time.Day, DeadHunter.hour_daily, DeadHunter.minutes_daily, 0, 0);
		

		TimeSpan horasdesdeinstall= System.DateTime.Now.Subtract(install_date_final);
		
		// Before the first boundary nothing happens.
		if(horasdesdeinstall.TotalSeconds >0){
			   
			int segundos= (int)horasdesdeinstall.TotalSeconds;
			int dias = Mathf.FloorToInt(segundos/86400);
			int lastday_reward = SaveLoadData.loadInt("lastday_reward", 0);
			if (dias > lastday_reward) {
				
								int clicsday = PlayerPrefs.GetInt("clicsday", 0);
				
								int clics = PlayerPrefs.GetInt("clics", 0);
				
								// Without new clicks nothing is saved, so a later call can still
								// grant that day.
								if(clics >clicsday){
									PlayerPrefs.SetInt("clicsday",clics);
									DeadHunter.show_daily_reward = true;
									DeadHunter.actualday = dias;
									SaveLoadData.saveInt ("lastday_reward", dias,false);
								}
				
								

			}
			
		}
		
		
	}

	
}
