/*
 * Tracks timed weapon upgrades that were started earlier and are still waiting to finish. It keeps
 * one entry per pending weapon and upgrade pair, spread across six parallel lists that are rebuilt
 * from saved data. A countdown runs once per second and formats the remaining time. When the
 * upgrade menu is present, the countdown writes that time into it. When an upgrade's time has run
 * out, the countdown saves the new level, deletes the saved pending keys and shows a result popup.
 * While the popup is open no other upgrade completes; the accept and close handlers clear that
 * state and refresh the current scene's menu.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckUpgradeWeapons : MonoBehaviour {

	/// <summary>
	/// Found once in Start and null in scenes without the upgrade menu, which counterdown and
	/// aceptar_mejora check for before using it.
	/// </summary>
	private MejoraArmaMenuControl mejorararma;

	public GameObject uibtn;
	/// <summary>
	/// True while the completion popup is shown. While it is set, counterdown neither completes
	/// upgrades nor writes menu timers, so only one popup appears at a time.
	/// </summary>
	private bool ui_open = false;

	public tk2dTextMesh ui_line1_text;
	public tk2dTextMesh ui_line2_text;
	public tk2dTextMesh ui_line3_text;

	public GameObject icon_power;
	public GameObject icon_zoom;
	public GameObject icon_capacidad;
	public GameObject icon_estabilidad;

	public long diference_inseconds;
	public int weapon_id_sms;

	/// <summary>
	/// The six lists from weapon_id to formatted_counter_texto are parallel, and index i in each
	/// describes the same pending upgrade. Every add and remove must touch all six lists.
	/// </summary>
	public List<int> weapon_id;
	public List<string> weapon_mejora;
	public List<string> weapon_mejora_texto;
	public List<int> weapon_future_status;
	public List<long> timestamp;
	public List<string> formatted_counter_texto;
	public GameObject btn_close;
	public GameObject btn_show;
	public GameObject btn_ok;

	public AudioSource sonido;

	private void Start () {
		mejorararma = FindObjectOfType<MejoraArmaMenuControl>();

		uibtn.SetActive(false);

		updateCheckings();
	}

    public void updateCheckings() {
		weapon_id = new List<int>();
		weapon_mejora = new List<string>();
		weapon_mejora_texto = new List<string>();
		timestamp = new List<long>();
		weapon_future_status = new List<int>();
		formatted_counter_texto = new List<string>();

		// Each weapon is checked for four upgrade kinds. The internal name builds the save keys
		// and the translated text is for display. Weapon 5 labels its capacity upgrade as range
		// instead.
		for(int i=0; i<WeaponsManager.numWeapons; i++) {
			for(int m=0; m<4; m++) {
				string nombremejora = string.Empty;
				string nombremejoratexto = string.Empty;

				switch(m) {
				case 0:
					nombremejora = "power";
                    nombremejoratexto = LoadLanguage.gettext("POTENCIA");
					break;
				case 1:
					nombremejora = "stability";
                    nombremejoratexto = LoadLanguage.gettext("ESTABILIDAD");
					break;
				case 2:
					nombremejora = "capacity";
                    if (i != 5) {
						nombremejoratexto = LoadLanguage.gettext("CAPACIDAD");
					} else {
						nombremejoratexto = LoadLanguage.gettext("RANGO");
					}
					break;
				case 3:
					nombremejora = "zoom";
                    nombremejoratexto = LoadLanguage.gettext("ZOOM");
					break;
				}

				// A nonzero saved future status marks an upgrade in progress, and its value is the
				// status saved when the upgrade completes.
				int status = SaveLoadData.loadInt("future_weapon_"+i+"_"+nombremejora+"_futurestatus", 0);
				if (status != 0) {
					weapon_id.Add(i);
					weapon_mejora.Add(nombremejora);
					weapon_mejora_texto.Add(nombremejoratexto);

					// The finish time is stored in seconds and is later compared with
					// ConvertTime.convert_seconds of the current time.
					long birthday = SaveLoadData.loadInt("future_weapon_"+i+"_"+nombremejora+"_timestamp", 0);
					timestamp.Add(birthday);
					weapon_future_status.Add(status);
					formatted_counter_texto.Add(string.Empty);
				}
			}
		}

		// Cancelling first stops repeated calls from stacking several countdown timers. With
		// nothing pending, no timer is started.
		CancelInvoke("counterdown");
		if (weapon_id.Count > 0) {
			InvokeRepeating("counterdown", 0f, 1f);
		}
	}

	/// <summary>
	/// Returns the stored finish time minus now, in seconds. The result is negative once the time
	/// has passed and 0 when no entry matches. If several entries match, the last one wins. Also
	/// overwrites diference_inseconds.
	/// </summary>
	public long timeRemain(int selected_weapon_id, string selected_weapon_mejora) {
		long tregister = 0;
		if (weapon_id.Count > 0) {
			for (int i=0; i<weapon_id.Count; i++) {
				if (weapon_id[i] == selected_weapon_id && weapon_mejora[i] == selected_weapon_mejora) {
					long timestampnow = ConvertTime.convert_seconds(System.DateTime.Now);
					diference_inseconds = timestamp[i] - timestampnow;
					tregister = diference_inseconds;
				}
			}
		}
		return tregister;
	}

    /// <summary>
    /// Completes the matching pending upgrade at once, whatever time it has left.
    /// </summary>
    public void upgrade_now(int selected_weapon_id, string selected_weapon_mejora) {
        if (weapon_id.Count > 0)
        {
            for (int i = 0; i < weapon_id.Count; i++)
            {
                if (weapon_id[i] == selected_weapon_id && weapon_mejora[i] == selected_weapon_mejora)
                {
                    upgrade_completed(i, selected_weapon_id, selected_weapon_mejora);
                }
            }
        }
    }

    /// <summary>
    /// positionID indexes the parallel lists, while idweapon and mejora rebuild the save keys.
    /// </summary>
    void upgrade_completed(int positionID, int idweapon, string mejora) {
		
		string saveKey = "status_weapon_"+idweapon+"_"+mejora;
		// The pending future status becomes the saved status for this upgrade. The popup shows
		// that value plus one as the level, so a status of 2 reads as level 3.
		SaveLoadData.saveInt(saveKey, weapon_future_status[positionID], true);
        ui_line1_text.text = WeaponsManager.arma_name[idweapon] + string.Empty;
        ui_line2_text.text = weapon_mejora_texto[positionID] + string.Empty;
        ui_line3_text.text = LoadLanguage.gettext("LEVEL") + " " + (weapon_future_status[positionID] + 1);
        ui_line1_text.Commit();
		ui_line2_text.Commit();
		ui_line3_text.Commit();

		// Limpiamos el array de información ya que esta complete esta mejora.
		weapon_id.RemoveAt(positionID);
		weapon_mejora.RemoveAt(positionID);
		weapon_mejora_texto.RemoveAt(positionID);
		weapon_future_status.RemoveAt(positionID);
		timestamp.RemoveAt(positionID);
		formatted_counter_texto.RemoveAt(positionID);
		// Deleting both pending keys stops a later updateCheckings from reloading this upgrade as
		// still in progress.
		SaveLoadData.deleteKey("future_weapon_"+idweapon+"_"+mejora+"_timestamp", false);
		SaveLoadData.deleteKey("future_weapon_"+idweapon+"_"+mejora+"_futurestatus", false);
		weapon_id_sms = idweapon;
		uibtn.SetActive(true);
		ui_open = true;

        icon_power.SetActive(false);
        icon_estabilidad.SetActive(false);
        icon_capacidad.SetActive(false);
        icon_zoom.SetActive(false);
        // After all four icons are hidden, only the one matching the internal upgrade name is
        // shown again.
        switch (mejora) {
            case "power":
                icon_power.SetActive(true);
                break;
            case "stability":
                icon_estabilidad.SetActive(true);
                break;
            case "capacity":
                icon_capacidad.SetActive(true);
                break;
            case "zoom":
                icon_zoom.SetActive(true);
                break;
        }
        
        // In the main scene the popup offers close and show buttons; in any other scene it offers
        // only the OK button.
        if(SceneManager.GetActiveScene().name == "main") {
			btn_close.SetActive(true);
			btn_show.SetActive(true);
			btn_ok.SetActive(false);
		} else {
			btn_close.SetActive(false);
			btn_show.SetActive(false);
			btn_ok.SetActive(true);
		}

		DeadHunter.is_ui_window_opened = true;

		if (DeadHunter.effects_volumen > 0) {
			sonido.volume = DeadHunter.effects_volumen;
			sonido.Play();
		}

		string nombrearma = WeaponsManager.arma_name[idweapon];
		string notif_id = nombrearma+""+mejora;

		// Drops a pending notification for this weapon and upgrade, keyed by weapon name joined
		// with upgrade name. The four DeadHunter notification lists share one index, so all four
		// lose the same position.
		if (DeadHunter.notif_id.Contains(notif_id)) {
			int position = DeadHunter.notif_id.IndexOf(notif_id);
			DeadHunter.notif_upgrade_weapon.RemoveAt(position);
			DeadHunter.notif_upgrade_mejoraname.RemoveAt(position);
			DeadHunter.notif_upgrade_mejoraarmaname.RemoveAt(position);	
			DeadHunter.notif_id.RemoveAt(position);
		}

		if (DeadHunter.ALLOW_LOGGER) {
			ScreenCapture.logger_add_line("HA LLEGADO LA MEJORA "+mejora+" DEL ARMA "+WeaponsManager.arma_name[idweapon]);
		}
	}

	// Actualizamos todos los contadores de mejoras que hay en proceso.
	void counterdown() {
		if (weapon_id.Count > 0) {
			for (int i=0; i<weapon_id.Count; i++) {
				long timestampnow = ConvertTime.convert_seconds(System.DateTime.Now);
				diference_inseconds = timestamp[i] - timestampnow;

				// Remaining seconds are split into hours, minutes and seconds. For example, 3725
				// gives 1:02:05, and 125 gives 02:05 because hours appear only when above zero.
				// Minutes and seconds below 10 get a leading zero.
				int hours = ((int)diference_inseconds) / 3600;
				int min = (((int)diference_inseconds) % 3600) / 60;
				int sec = (((int)diference_inseconds) % 3600) % 60;
				string secstring = sec <= 9 ? "0"+sec : sec+string.Empty;
				string minstring = min <= 9 ? "0"+min : min+string.Empty;

				if (hours > 0) {
					formatted_counter_texto[i] = hours+":"+minstring+":"+secstring;
				} else {
					formatted_counter_texto[i] = minstring+":"+secstring;
				}

                // Compleata la mejora...
				if (diference_inseconds <= 0 && !ui_open) {
					// upgrade_completed sets ui_open, so at most one upgrade completes per tick.
					// Others that are already due finish on later ticks, after the popup is
					// closed.
					upgrade_completed(i, weapon_id[i], weapon_mejora[i]);
				}
				// Estamos en la pantalla de mejora de armas, actualizamos los quipors con el tiempo que le queda de mejora.
				// Este update se hace por arma y depende de la id de la misma para que actualize el que toca.
				else if (!ui_open && mejorararma != null && weapon_id[i] == WeaponsManager.id_arma_selected) {
					// Writes this entry's countdown into the menu label for its upgrade kind.
					switch(weapon_mejora[i]) {
					case "power":
						mejorararma.txttime_power.text = formatted_counter_texto[i];
						mejorararma.txttime_power.Commit();
						break;
					case "stability":
						mejorararma.txttime_stability.text = formatted_counter_texto[i];
						mejorararma.txttime_stability.Commit();
						break;
					case "zoom":
						mejorararma.txttime_zoom.text = formatted_counter_texto[i];
						mejorararma.txttime_zoom.Commit();
						break;
					case "capacity":
						mejorararma.txttime_capacity.text = formatted_counter_texto[i];
						mejorararma.txttime_capacity.Commit();
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Closes the popup and refreshes the upgrade menu if one was found. Otherwise it selects the
	/// upgraded weapon and loads the improveweapon scene.
	/// </summary>
	void aceptar_mejora() {
		DeadHunter.is_ui_window_opened = false;
		uibtn.SetActive(false);
		ui_open = false;

        if (mejorararma != null) {
			mejorararma.update_show_hide_buttons();
			mejorararma.updateWeaponTexts();
		} else {
			WeaponsManager.id_arma_selected = weapon_id_sms;
			SceneManager.LoadScene("improveweapon");
		}
	}

	/// <summary>
	/// Closes the popup, then refreshes the weapon texts of the menu that belongs to the current
	/// scene. In the improveweapon scene the menu is looked up again at this point.
	/// </summary>
	void cerrar() {
		DeadHunter.is_ui_window_opened = false;
		uibtn.SetActive(false);
		ui_open = false;

        if (SceneManager.GetActiveScene().name == "main") {
			MenuControl mm = FindObjectOfType<MenuControl>();

			if (mm != null) {
				mm.updateWeaponTexts();
			}
		} else if (SceneManager.GetActiveScene().name == "improveweapon") {
			MejoraArmaMenuControl mam = FindObjectOfType<MejoraArmaMenuControl>();
			mam.update_show_hide_buttons();
			mam.updateWeaponTexts();
		}
	}
}
