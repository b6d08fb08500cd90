/*
 * Shows a four-slot preview of daily rewards and grants the current day's reward. updateReward
 * runs from Start and clamps DeadHunter.actualday to the reward table. It fills each slot with the
 * icon and amount for that day and the three days after. getReward pays out the reward for the
 * same index, refreshes the consumable displays and hides the panel.
 * DeadHunter.is_ui_window_opened stays set from Start until the reward is taken.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class dailyreward : MonoBehaviour {

	public tk2dTextMesh[] reward_values;
	public GameObject[] money_icons;
	public GameObject[] gold_icons;
	public GameObject[] spanky_icons;
	public GameObject[] hollowbullet_icons;
	public GameObject[] radar_icons;
	public GameObject[] dogs_icons;

	private int install_date;
	private int realday;
	private int day;

	void Start () {
		install_date = EncryptedPlayerPrefs.GetInt("install_date");

		updateReward();

		DeadHunter.is_ui_window_opened = true;
	}

	void updateReward() {
		day = DeadHunter.actualday;
		// Clamping keeps the index inside the reward tables. getReward reuses this day, so
		// updateReward must run before it.
		day = Mathf.Min(day, DeadHunter.daily_reward_type.Length - 1);
		for (int i=0; i<4; i++) {
			money_icons[i].SetActive(false);
			gold_icons[i].SetActive(false);
			spanky_icons[i].SetActive(false);
			hollowbullet_icons[i].SetActive(false);
			radar_icons[i].SetActive(false);
			dogs_icons[i].SetActive(false);

            // Each slot shows a later day, clamped to the last entry. For example, with a table of
            // 7 entries and actualday 5, the slots show days 5, 6, 6 and 6.
            int realday = Mathf.Min(day + i, DeadHunter.daily_reward_type.Length - 1);

            // Types 1 to 6 select the money, gold, spanky, hollow bullet, radar and dog icons.
            // Money and dogs use gradient 0 and the other types use 7. Any other type leaves all
            // six icons hidden.
            switch (DeadHunter.daily_reward_type[realday]) {
				case 1:
					money_icons[i].SetActive(true);
					reward_values[i].textureGradient = 0;
					break;
				case 2:
					gold_icons[i].SetActive(true);
					reward_values[i].textureGradient = 7;
					break;
				case 3:
					spanky_icons[i].SetActive(true);
					reward_values[i].textureGradient = 7;
					break;
				case 4:
					hollowbullet_icons[i].SetActive(true);
					reward_values[i].textureGradient = 7;
					break;
				case 5:
					radar_icons[i].SetActive(true);
					reward_values[i].textureGradient = 7;
					break;
				case 6:
					dogs_icons[i].SetActive(true);
					reward_values[i].textureGradient = 0;
					break;
			}

			reward_values[i].text = DeadHunter.daily_reward_value[realday] + string.Empty;
			reward_values[i].Commit();
		}
	}

	void getReward() {
		DeadHunter.is_ui_window_opened = false;
		DeadHunter.show_daily_reward = false;

		// Money and gold are granted only if their controller exists in the scene. The other types
		// add the amount to a saved counter.
		switch (DeadHunter.daily_reward_type[day]) {
			case 1:
				moneycontrol mcoin = FindObjectOfType<moneycontrol>();
				if (mcoin != null) {
					mcoin.sumacoins(DeadHunter.daily_reward_value[day], true);
				}
				break;
			case 2:
				goldcontrol gcoin = FindObjectOfType<goldcontrol>();
				if (gcoin != null) {
					gcoin.sumacoins(DeadHunter.daily_reward_value[day], false);
				}
				break;
			case 3:
				int n_spankys = SaveLoadData.loadInt("spankys", 0);
				int t_spankys = n_spankys+DeadHunter.daily_reward_value[day];
				SaveLoadData.saveInt("spankys", t_spankys, false);
				break;
			case 4:
				int n_bullets_hollow = SaveLoadData.loadInt("bullets_hollow", 0);
				int t_bullets_hollow = n_bullets_hollow+DeadHunter.daily_reward_value[day];
				SaveLoadData.saveInt("bullets_hollow", t_bullets_hollow, false);
				break;
			case 5:
				int n_radar_cells = SaveLoadData.loadInt("radarcells", 0);
				int t_radar_cells = n_radar_cells+DeadHunter.daily_reward_value[day];
				SaveLoadData.saveInt("radarcells", t_radar_cells, false);
				break;
			case 6:
				int n_dogs = SaveLoadData.loadInt("dogs_received", 0);
				int t_dogs = n_dogs+DeadHunter.daily_reward_value[day];
				SaveLoadData.saveInt("dogs_received", t_dogs, false);
				break;
		}

		// Runs after the grant so that every consumable display in the scene refreshes with the
		// new totals.
		ui_consumibles[] all_bottoms = FindObjectsOfType<ui_consumibles>();
		foreach(ui_consumibles ui in all_bottoms) {
			ui.update_values();
		}

		Metricas.flurry_logDailyReward(day);

		gameObject.SetActive(false);
	}

	void Update () {
	
	}

	/// <summary>
	/// Counts seconds since 1970-01-01 midnight by summing the day, hour, minute and second parts
	/// of the difference. For example, 1 day, 2 h, 3 min and 4 s gives 86400 + 7200 + 180 + 4 =
	/// 93784.
	/// </summary>
	long convert_seconds(DateTime mytime) {
		DateTime birthday = new DateTime(1970, 1, 1, 0, 0, 0, 0);
		var diff = mytime - birthday;

		return diff.Days*24*60*60 + diff.Hours*60*60 + diff.Minutes*60 + diff.Seconds;
	}
}
