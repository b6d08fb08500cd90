/*
 * Decides which login, daily and push rewards to show, keeping login streaks in PlayerPrefs as day
 * numbers and spawning reward prefabs from Resources. Flags in PlayerPrefs gate each routine, so
 * the explorer and daily streak paths never both run for one value of newRewardExplorer.
 * RewardShown reports whether the daily or push routine displayed something. Both streaks follow
 * one rule: a one-day gap extends the streak, a longer gap restarts it today, and dayslogged is
 * today minus the streak's first day.
 */
using UnityEngine;

public class Rewards
{

	private bool rewardShown = false;

	public Rewards()
	{

	}

	public bool RewardShown{
		get {
			return rewardShown;
		}
	}


	public void DoExplorerRewardLogic()
	{
        int newRewardExplorer = PlayerPrefs.GetInt ("newRewardExplorer",0);

		// Three saved numbers, each defaulting to 1, are joined into one code that is compared
		// with fixed strings below.
		string actualMission=(SaveLoadData.loadInt ("last_map_unblocked", 1))+""+(SaveLoadData.loadInt ("last_type_mission_unblocked", 1))+""+(SaveLoadData.loadInt ("last_mission_number_unblocked", 1));

		if (newRewardExplorer == 1) {
			bool daygiftshown = false;
			// First run with that code: both streak days start at 0 and the gift is granted.
			if (actualMission == "116" && !PlayerPrefs.HasKey ("nlastdayloggedv2")) {
				PlayerPrefs.SetInt ("nlastdayloggedv2", 0);
				PlayerPrefs.SetInt ("firstdayloggedv2", 0);
				daygiftshown = true;
			}
			int actualday = DeadHunter.actualday;

			// Example: last 10 and today 11 give 1, so last becomes 11 and the gift shows; today
			// 13 gives 3, so first and last become 13 and dayslogged is 0; the same day gives 0
			// and changes nothing.
			int dif_dias = actualday - PlayerPrefs.GetInt ("nlastdayloggedv2", 0);
			if (dif_dias == 1) {
				PlayerPrefs.SetInt ("nlastdayloggedv2", actualday);
				daygiftshown = true;
			} else {
				if (dif_dias > 1) {
					PlayerPrefs.SetInt ("firstdayloggedv2", actualday);
					PlayerPrefs.SetInt ("nlastdayloggedv2", actualday);
				}
			}
			DeadHunter.dayslogged = actualday - PlayerPrefs.GetInt ("firstdayloggedv2", 0);
			// The ticket prefab appears only while dayslogged is 0 to 5.
			if (daygiftshown && DeadHunter.dayslogged <= 5) {
				GameObject ui_ticketsdailyExplorer = (GameObject)GameObject.Instantiate (Resources.Load ("Prefabs/ui_ticketsdailyExplorer"));
			}
			Debug.Log ("HOY ES EL DIA: " + actualday + " Y EL PRIMER DIA QUE ME LOGUEE ES: " + PlayerPrefs.GetInt ("firstdayloggedv2", 0) + "   DIAS LOGUEADO CONSECUTIVAMENTE: " + DeadHunter.dayslogged);
		}
	}

	public void DoDailyRewardLogic(bool giftOpened)
	{
        // Cleared on each call; only the non-streak branch below can set it again.
        rewardShown = false;

		int newRewardExplorer = PlayerPrefs.GetInt ("newRewardExplorer",0);
		int newnewrewardday = PlayerPrefs.GetInt ("newnewRewards",0);
		string actualMission=(SaveLoadData.loadInt ("last_map_unblocked", 1))+""+(SaveLoadData.loadInt ("last_type_mission_unblocked", 1))+""+(SaveLoadData.loadInt ("last_mission_number_unblocked", 1));
		if(newRewardExplorer==0)
		{
			// This streak branch only updates counters and never shows a prefab or sets
			// rewardShown.
			if (newnewrewardday == 1) {
				if (actualMission == "116" && !PlayerPrefs.HasKey ("nlastdaylogged")) {
					PlayerPrefs.SetInt ("nlastdaylogged", 0);
					PlayerPrefs.SetInt ("firstdaylogged", 0);

					// First run also stores, as lastgencoins, ConvertTime.convert_seconds of the
					// time six hours ago.
					int lastgencoins = (int)ConvertTime.convert_seconds (System.DateTime.Now.AddHours (-6));

					PlayerPrefs.SetInt ("lastgencoins", lastgencoins);
				}
				int actualday = DeadHunter.actualday;
				Debug.Log ("0 HOY ES EL DIA: " + actualday + " Y EL PRIMER DIA QUE ME LOGUEE ES: " + PlayerPrefs.GetInt ("firstdaylogged", 0) + "   DIAS LOGUEADO CONSECUTIVAMENTE: " + DeadHunter.dayslogged);
				int dif_dias = actualday - PlayerPrefs.GetInt ("nlastdaylogged", 0);
				// As in the explorer branch, a gap above one restarts the streak at today by
				// moving both "firstdaylogged" and "nlastdaylogged".
				if (dif_dias == 1) {
					PlayerPrefs.SetInt ("nlastdaylogged", actualday);
				} else {
					if (dif_dias > 1) {
						PlayerPrefs.SetInt ("firstdaylogged", actualday);
						PlayerPrefs.SetInt ("nlastdaylogged", actualday);
					}
				}
				DeadHunter.dayslogged = actualday - PlayerPrefs.GetInt ("firstdaylogged", 0);



				Debug.Log ("1 HOY ES EL DIA: " + actualday + " Y EL PRIMER DIA QUE ME LOGUEE ES: " + PlayerPrefs.GetInt ("firstdaylogged", 0) + "   DIAS LOGUEADO CONSECUTIVAMENTE: " + DeadHunter.dayslogged);
			} else {
				int hasEnseñadoTutorialGifts = PlayerPrefs.GetInt ("nuevoRewards", 0);
				if (actualMission == "117" && hasEnseñadoTutorialGifts == 1) {
					DeadHunter.show_daily_reward = true;
				}

				// Checked after the mission check, so an opened gift overrides it.
				if (giftOpened) {
					DeadHunter.show_daily_reward = false;
				}

				if (DeadHunter.show_daily_reward) {
					if (hasEnseñadoTutorialGifts == 1) {
						// The five-day ticket prefab shows only while new_daily_reward_shown is
						// false, and not at all once both weapon unlock flags equal 1.
						if (!DeadHunter.new_daily_reward_shown) {
								bool hasUnlockedAllWeaponsFromRewards = 
									SaveLoadData.loadInt ("weapon_22_unlocked", 0) == 1 &&
									SaveLoadData.loadInt ("weapon_5_unlocked", 0) == 1;
									
									if(!hasUnlockedAllWeaponsFromRewards)
									{
										GameObject ui_ticketsdaily = (GameObject)GameObject.Instantiate (Resources.Load ("Prefabs/ui_ticketsdaily5days"));
										ui_ticketsdaily.name = "DAILY REWARD";
										DeadHunter.new_daily_reward_shown = true;
										rewardShown = true;
									}
								}
					} else {
						// Without the tutorial flag, the plain daily prefab shows on every call
						// while show_daily_reward is true.
						GameObject ui_ticketsdaily = (GameObject)GameObject.Instantiate (Resources.Load ("Prefabs/ui_dailyreward"));
						ui_ticketsdaily.name = "DAILY REWARD";
						rewardShown = true;
					}
				}

			}
		}
    }

    private void oldRewardLogic()
    {
    }

	public void DoAppoxeeRewardLogic()
	{

		// Multipliers are reloaded from saved data on each call, undoing any earlier temporary
		// value.
		DeadHunter.multiplier_coins=SaveLoadData.loadInt ("multiplier_coins", 1);
		DeadHunter.multiplier_secretbox=SaveLoadData.loadInt ("multiplier_secretbox", 1);
		
		// The push flag is consumed, so its prefab appears once each time the flag is set; this
		// method sets rewardShown but never clears it.
		if(DeadHunter.PUSH_active)
		{
			GameObject ui_appoxee_reward = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ui_appoxee_reward"));
            DeadHunter.PUSH_active = false;
            rewardShown = true;
		}
		
		if(PlayerPrefs.HasKey("appoxeedouble_datefin"))
		{
			int appoxeedoublereward=PlayerPrefs.GetInt("appoxeedouble_datefin");
			
			int dateactual=(int)ConvertTime.convert_seconds(System.DateTime.Now);
			
			Debug.Log("APPOXEE DOUBLE REWARD.  DATENOW:"+dateactual+"   //    INSTALL APPOXEE:"+appoxeedoublereward+"  dif:"+(appoxeedoublereward-dateactual));
			// Example: stored end 1000 and now 900 show the double-reward prefab and force coins
			// to 2; now 1001 deletes the key and keeps 2 only when the saved multiplier is 2.
			if(dateactual<=appoxeedoublereward)
			{
				GameObject appoxee_doblereward = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ui_appoxee_doblerewardui"));
				
				DeadHunter.multiplier_coins=2;
				
			}
			else
			{
				PlayerPrefs.DeleteKey("appoxeedouble_datefin");
				if(SaveLoadData.loadInt ("multiplier_coins", 1) != 2)
				{
					DeadHunter.multiplier_coins=1;
				}
			}
		}
	}
}
