using UnityEngine;

/// <summary>
/// The energy hearts: playing a mission spends one (delete_heart), and one comes back every
/// DeadHunter.heart_every_minutes while they are under maxHearts, also while the game is closed.
/// The count is kept in EncryptedPlayerPrefs "actual_hearts" and the time the next heart started
/// to come in "hearts_date" (seconds, ConvertTime). btn_more_energy is the panel that offers more
/// energy when none is left.
/// </summary>
public class HeartsControl : MonoBehaviour {

	public static HeartsControl instence;

	public int actual_hearts;
	public int maxHearts = 10;
	// Set by the play buttons so that a double tap doesn't spend two hearts.
	public bool presstoplay = false;

	public GameObject btn_more_energy;
	public tk2dTextMesh hearts_text;
	public tk2dTextMesh time_text;

	void Awake() {
		instence = this;
		DeadHunter.heart_every_minutes = SaveLoadData.loadInt("heart_every_minutes", DeadHunter.heart_every_minutes);
	}

	void Start() {
		btn_more_energy.SetActive(false);
		actual_hearts = EncryptedPlayerPrefs.GetInt("actual_hearts", maxHearts);
		regain();
		show();
	}

	void Update() {
		regain();
		show();
	}

	static int now() {
		return (int)ConvertTime.convert_seconds(System.DateTime.Now);
	}

	/// <summary>Adds the hearts that the time since hearts_date has brought back, up to maxHearts.</summary>
	void regain() {
		int period = Mathf.Max(1, DeadHunter.heart_every_minutes) * 60;
		if (actual_hearts >= maxHearts) return;
		if (!EncryptedPlayerPrefs.HasKey("hearts_date")) EncryptedPlayerPrefs.SetInt("hearts_date", now());
		int since = EncryptedPlayerPrefs.GetInt("hearts_date");
		int gained = (now() - since) / period;
		if (gained <= 0) return;
		actual_hearts = Mathf.Min(maxHearts, actual_hearts + gained);
		EncryptedPlayerPrefs.SetInt("hearts_date", since + gained * period);
		save();
	}

	void save() {
		EncryptedPlayerPrefs.SetInt("actual_hearts", actual_hearts);
	}

	void show() {
		if (hearts_text) {
			hearts_text.text = actual_hearts + "";
			hearts_text.Commit();
		}
		if (time_text) {
			int left = 0;
			if (actual_hearts < maxHearts) {
				left = EncryptedPlayerPrefs.GetInt("hearts_date", now()) + Mathf.Max(1, DeadHunter.heart_every_minutes) * 60 - now();
			}
			time_text.text = left > 0 ? string.Format("{0:00}:{1:00}", left / 60, left % 60) : "";
			time_text.Commit();
		}
	}

	public void delete_heart() {
		if (actual_hearts <= 0) return;
		// With full hearts nothing was coming back, so the time of the next one starts now.
		if (actual_hearts >= maxHearts) EncryptedPlayerPrefs.SetInt("hearts_date", now());
		actual_hearts--;
		save();
		show();
	}

	/// <summary>Gives cantidad hearts, up to maxHearts.</summary>
	public void update_hearts(int cantidad) {
		actual_hearts = Mathf.Max(actual_hearts, Mathf.Min(maxHearts, actual_hearts + cantidad));
		save();
		show();
	}

	public void show_more_energy() {
		DeadHunter.is_ui_window_opened = true;
		btn_more_energy.SetActive(true);
	}

	void hide_more_energy() {
		DeadHunter.is_ui_window_opened = false;
		btn_more_energy.SetActive(false);
	}

	/// <summary>The coins shop instead of the energy panel (the store prefab's DHStorekit, on coins).</summary>
	public void show_coins_shop() {
		hide_more_energy();
		GameObject store = Instantiate(Resources.Load("Prefabs/uiIAPurchases")) as GameObject;
		if (store) {
			store.name = "uiIAPurchases";
			store.SendMessage("pre_load_store", 1, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>Tells the analytics when the player has run out of energy.</summary>
	public void check_energy_flurry() {
		if (actual_hearts <= 0) {
			Metricas.flurry_logEvent("SIN ENERGIA", false);
		}
	}
}
