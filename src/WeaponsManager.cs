using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The weapons catalogue and the weapons the player carries. Load_armas reads the text asset
/// "weapons" from the weapons bundle (ServerWeaponsLoader.BUNDLE_NAME) when one has been
/// downloaded, else the built-in Resources/weapons. One weapon a line, key;value pairs split by
/// ';' in any order (the form of the mission files); empty lines and lines starting with '#' are
/// skipped, a missing number is 0. Numbers use the invariant culture.
///
///     id;0;orden;0;is_primary;1;name;Hunting Rifle;prefab;DH_HuntingRifle;price;0;...
///
/// id             weapon id: every list below is indexed by it, so ids run from 0 without gaps
/// orden          place in the shop list of its kind (0, 1, 2... in each kind), also its rank
/// is_primary     1 primary, 0 secondary, 2 consumable
/// name, description, prefab ("Prefabs/&lt;prefab&gt;_menu" in menus, "_game" in missions; a
///                consumable's prefab is also the SaveLoadData key of its stock)
/// price, ismoneyorgold (0 money, 1 gold), region (region that unlocks it, "0" none)
/// automatic, mirilla (1 has a scope), reload_type (1 one round at a time, 3 missiles)
/// power, power_max, stability_x, stability_y, stability_max_x, stability_max_y, zoom_min,
/// zoom_max, capacity, capacity_max: the stat at upgrade status 0 and at the top status
/// pulso, fire, reload, critical, force, infrared_min, infrared_max
/// upgrade_gold_N, upgrade_times_N (N 1..4): gold and seconds of the upgrade to level N
/// cost_power, cost_stability, cost_zoom, cost_capacity: money of an upgrade, times the level
/// reached
///
/// Upgrades are saved per weapon as "status_weapon_&lt;id&gt;_&lt;power|stability|zoom|capacity&gt;",
/// 0..DeadHunter.num_max_status; a stat moves from its base value to its max in equal steps.
/// Zoom is a field of view and stability a sway amplitude: lower is better for both.
/// </summary>
public static class WeaponsManager
{
	const string RESOURCE_NAME = "weapons";

	public static bool weapons_loaded = false;
	public static int numWeapons = 0;
	public static int armas_primarias_total = 0;

	// Weapons carried; -1 until the saved choice is read
	public static int id_arma_selected = -1;
	public static int id_arma_primaria = 0;
	public static int id_arma_secundaria = 1;

	// Catalogue, indexed by weapon id
	public static List<int> id_arma = new List<int>();
	public static List<int> orden_listado_arma = new List<int>();
	public static List<int> is_primary = new List<int>();
	public static List<string> arma_name = new List<string>();
	public static List<string> weapon_description = new List<string>();
	public static List<string> arma_prefab_name = new List<string>();
	public static List<int> price = new List<int>();
	public static List<int> ismoneyorgold = new List<int>();
	public static List<string> region_asociada = new List<string>();
	public static List<int> automatic = new List<int>();
	public static List<int> has_mirilla_zoom = new List<int>();
	public static List<float> damageShoot = new List<float>();
	public static List<float> damageShoot_max = new List<float>();
	public static List<Vector2> stability_amplitude = new List<Vector2>();
	public static List<Vector2> stability_amplitude_max = new List<Vector2>();
	public static List<float> pulso = new List<float>();
	public static List<float> zoom_min = new List<float>();
	public static List<float> zoom_max = new List<float>();
	public static List<int> bullets_max = new List<int>();
	public static List<int> bullets_max_max = new List<int>();
	public static List<float> time_next_fire = new List<float>();
	public static List<float> time_next_recarga = new List<float>();
	public static List<int> tipo_recarga = new List<int>();
	public static List<float> criticalhit_rate = new List<float>();
	public static List<float> forceShoot = new List<float>();
	public static List<float> time_infrared_min = new List<float>();
	public static List<float> time_infrared_max = new List<float>();
	public static List<int> upgrade_gold_1 = new List<int>();
	public static List<int> upgrade_gold_2 = new List<int>();
	public static List<int> upgrade_gold_3 = new List<int>();
	public static List<int> upgrade_gold_4 = new List<int>();
	public static List<int> upgrade_times_1 = new List<int>();
	public static List<int> upgrade_times_2 = new List<int>();
	public static List<int> upgrade_times_3 = new List<int>();
	public static List<int> upgrade_times_4 = new List<int>();
	static List<int> cost_power = new List<int>();
	static List<int> cost_stability = new List<int>();
	static List<int> cost_zoom = new List<int>();
	static List<int> cost_capacity = new List<int>();

	// The selected weapon with its upgrades (update_parameters_selected / _arma_cedida)
	public static int selected_status_upgrade_power;
	public static int selected_status_upgrade_stability;
	public static int selected_status_upgrade_zoom;
	public static int selected_status_upgrade_capacity;
	public static float selected_actual_power;
	public static float selected_actual_stability;
	public static float selected_actual_zoom;
	public static int selected_actual_capacity;
	public static int selected_actual_automatic;

	// The weapon shown in the shop (update_parameters_shop / _for_offerts)
	public static float shop_actual_power;
	public static float shop_actual_stability;
	public static float shop_actual_zoom;
	public static int shop_actual_capacity;

	/// <summary>
	/// Reads the catalogue, from the bundle if there is one, else from Resources. Data of the
	/// bundle that can't be read is dropped with the bundle, and the built-in data is read
	/// instead. The weapons carried are left as they are.
	/// </summary>
	public static void Load_armas() {
		Debug.Log("LOAD WEAPONS");
		weapons_loaded = false;

		TextAsset data = null;
		AssetBundle bundle = AssetBundleLoaderManager.getAssetBundle(ServerWeaponsLoader.BUNDLE_NAME);
		if (bundle) {
			data = bundle.LoadAsset(RESOURCE_NAME, typeof(TextAsset)) as TextAsset;
		}
		bool frombundle = data != null && data.text.Length > 0;
		if (frombundle) Debug.Log("LOAD WEAPONS, CACHE ASSET BUNDLE:" + RESOURCE_NAME);
		if (!frombundle) {
			data = Resources.Load(RESOURCE_NAME, typeof(TextAsset)) as TextAsset;
		}

		try {
			parseWeapons(data);
		} catch (Exception e) {
			if (!frombundle) throw;
			Debug.LogError("[WeaponsManager] " + e.Message + ". Rolling back to the built-in weapons");
			AssetBundleLoaderManager.Unload(ServerWeaponsLoader.BUNDLE_NAME, true);
			parseWeapons(Resources.Load(RESOURCE_NAME, typeof(TextAsset)) as TextAsset);
		}

		weapons_loaded = true;
	}

	static void parseWeapons(TextAsset data) {
		if (data == null) throw new FormatException("no weapons data");

		// Each weapon at the place of its id
		SortedDictionary<int, Dictionary<string, string>> weapons = new SortedDictionary<int, Dictionary<string, string>>();
		foreach (string rawline in data.text.Split('\n')) {
			string line = rawline.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			string[] keyvalue = line.Split(';');
			Dictionary<string, string> weapon = new Dictionary<string, string>();
			for (int i = 0; i + 1 < keyvalue.Length; i += 2) {
				weapon[keyvalue[i].Trim()] = keyvalue[i + 1].Trim();
			}
			int id = readInt(weapon, "id");
			if (weapons.ContainsKey(id)) throw new FormatException("weapon id " + id + " repeated");
			weapons.Add(id, weapon);
		}

		id_arma = new List<int>();
		orden_listado_arma = new List<int>();
		is_primary = new List<int>();
		arma_name = new List<string>();
		weapon_description = new List<string>();
		arma_prefab_name = new List<string>();
		price = new List<int>();
		ismoneyorgold = new List<int>();
		region_asociada = new List<string>();
		automatic = new List<int>();
		has_mirilla_zoom = new List<int>();
		damageShoot = new List<float>();
		damageShoot_max = new List<float>();
		stability_amplitude = new List<Vector2>();
		stability_amplitude_max = new List<Vector2>();
		pulso = new List<float>();
		zoom_min = new List<float>();
		zoom_max = new List<float>();
		bullets_max = new List<int>();
		bullets_max_max = new List<int>();
		time_next_fire = new List<float>();
		time_next_recarga = new List<float>();
		tipo_recarga = new List<int>();
		criticalhit_rate = new List<float>();
		forceShoot = new List<float>();
		time_infrared_min = new List<float>();
		time_infrared_max = new List<float>();
		upgrade_gold_1 = new List<int>();
		upgrade_gold_2 = new List<int>();
		upgrade_gold_3 = new List<int>();
		upgrade_gold_4 = new List<int>();
		upgrade_times_1 = new List<int>();
		upgrade_times_2 = new List<int>();
		upgrade_times_3 = new List<int>();
		upgrade_times_4 = new List<int>();
		cost_power = new List<int>();
		cost_stability = new List<int>();
		cost_zoom = new List<int>();
		cost_capacity = new List<int>();
		numWeapons = 0;
		armas_primarias_total = 0;

		foreach (KeyValuePair<int, Dictionary<string, string>> entry in weapons) {
			if (entry.Key != id_arma.Count) throw new FormatException("weapon id " + id_arma.Count + " missing");
			Dictionary<string, string> w = entry.Value;
			id_arma.Add(entry.Key);
			orden_listado_arma.Add(readInt(w, "orden"));
			is_primary.Add(readInt(w, "is_primary"));
			arma_name.Add(readText(w, "name", string.Empty));
			weapon_description.Add(readText(w, "description", string.Empty));
			arma_prefab_name.Add(readText(w, "prefab", string.Empty));
			price.Add(readInt(w, "price"));
			ismoneyorgold.Add(readInt(w, "ismoneyorgold"));
			region_asociada.Add(readText(w, "region", "0"));
			automatic.Add(readInt(w, "automatic"));
			has_mirilla_zoom.Add(readInt(w, "mirilla"));
			damageShoot.Add(readFloat(w, "power"));
			damageShoot_max.Add(readFloat(w, "power_max"));
			stability_amplitude.Add(new Vector2(readFloat(w, "stability_x"), readFloat(w, "stability_y")));
			stability_amplitude_max.Add(new Vector2(readFloat(w, "stability_max_x"), readFloat(w, "stability_max_y")));
			pulso.Add(readFloat(w, "pulso"));
			zoom_min.Add(readFloat(w, "zoom_min"));
			zoom_max.Add(readFloat(w, "zoom_max"));
			bullets_max.Add(readInt(w, "capacity"));
			bullets_max_max.Add(readInt(w, "capacity_max"));
			time_next_fire.Add(readFloat(w, "fire"));
			time_next_recarga.Add(readFloat(w, "reload"));
			tipo_recarga.Add(readInt(w, "reload_type"));
			criticalhit_rate.Add(readFloat(w, "critical"));
			forceShoot.Add(readFloat(w, "force"));
			time_infrared_min.Add(readFloat(w, "infrared_min"));
			time_infrared_max.Add(readFloat(w, "infrared_max"));
			upgrade_gold_1.Add(readInt(w, "upgrade_gold_1"));
			upgrade_gold_2.Add(readInt(w, "upgrade_gold_2"));
			upgrade_gold_3.Add(readInt(w, "upgrade_gold_3"));
			upgrade_gold_4.Add(readInt(w, "upgrade_gold_4"));
			upgrade_times_1.Add(readInt(w, "upgrade_times_1"));
			upgrade_times_2.Add(readInt(w, "upgrade_times_2"));
			upgrade_times_3.Add(readInt(w, "upgrade_times_3"));
			upgrade_times_4.Add(readInt(w, "upgrade_times_4"));
			cost_power.Add(readInt(w, "cost_power"));
			cost_stability.Add(readInt(w, "cost_stability"));
			cost_zoom.Add(readInt(w, "cost_zoom"));
			cost_capacity.Add(readInt(w, "cost_capacity"));
			if (is_primary[entry.Key] == 1) armas_primarias_total++;
		}
		numWeapons = id_arma.Count;
		if (numWeapons == 0) throw new FormatException("no weapons in the data");

		// The shop lists each kind by orden: 0 to the count of that kind minus one, each once
		for (int kind = 0; kind <= 2; kind++) {
			List<int> places = new List<int>();
			for (int i = 0; i < numWeapons; i++) {
				if (is_primary[i] == kind) places.Add(orden_listado_arma[i]);
			}
			places.Sort();
			for (int p = 0; p < places.Count; p++) {
				if (places[p] != p) throw new FormatException("orden of the weapons of kind " + kind + " must run from 0 without gaps");
			}
		}
	}

	static string readText(Dictionary<string, string> weapon, string key, string defaultvalue) {
		string value;
		if (weapon.TryGetValue(key, out value) && value.Length > 0) return value;
		return defaultvalue;
	}

	static int readInt(Dictionary<string, string> weapon, string key) {
		string value = readText(weapon, key, "0");
		int result;
		if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
			throw new FormatException("weapon " + readText(weapon, "id", "?") + ": " + key + " is not a whole number: " + value);
		return result;
	}

	static float readFloat(Dictionary<string, string> weapon, string key) {
		string value = readText(weapon, key, "0");
		float result;
		if (!float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
			throw new FormatException("weapon " + readText(weapon, "id", "?") + ": " + key + " is not a number: " + value);
		return result;
	}

	// The stats of a weapon at an upgrade status: from the base value to the max in equal steps
	static float upgrade_step(int status) {
		return Mathf.Clamp(status, 0, DeadHunter.num_max_status) / (float)DeadHunter.num_max_status;
	}

	static float actual_power(int id, int status) {
		// One decimal, as the screens show it
		return Mathf.Round(Mathf.Lerp(damageShoot[id], damageShoot_max[id], upgrade_step(status)) * 10f) / 10f;
	}

	static float actual_stability(int id, int status) {
		return Mathf.Lerp(stability_amplitude[id].x, stability_amplitude_max[id].x, upgrade_step(status));
	}

	static float actual_zoom(int id, int status) {
		return Mathf.Lerp(zoom_min[id], zoom_max[id], upgrade_step(status));
	}

	static int actual_capacity(int id, int status) {
		return Mathf.RoundToInt(Mathf.Lerp(bullets_max[id], bullets_max_max[id], upgrade_step(status)));
	}

	static int saved_status(int id, string mejora) {
		return SaveLoadData.loadInt("status_weapon_" + id + "_" + mejora, 0);
	}

	static void set_selected(int id, int power, int stability, int zoom, int capacity) {
		selected_status_upgrade_power = power;
		selected_status_upgrade_stability = stability;
		selected_status_upgrade_zoom = zoom;
		selected_status_upgrade_capacity = capacity;
		selected_actual_power = actual_power(id, power);
		selected_actual_stability = actual_stability(id, stability);
		selected_actual_zoom = actual_zoom(id, zoom);
		selected_actual_capacity = actual_capacity(id, capacity);
		selected_actual_automatic = automatic[id];
	}

	static void set_shop(int id, int power, int stability, int zoom, int capacity) {
		shop_actual_power = actual_power(id, power);
		shop_actual_stability = actual_stability(id, stability);
		shop_actual_zoom = actual_zoom(id, zoom);
		shop_actual_capacity = actual_capacity(id, capacity);
	}

	/// <summary>The selected weapon with the upgrades the player has saved for it.</summary>
	public static void update_parameters_selected() {
		int id = id_arma_selected;
		set_selected(id, saved_status(id, "power"), saved_status(id, "stability"), saved_status(id, "zoom"), saved_status(id, "capacity"));
	}

	/// <summary>
	/// The weapon that the mission lends, with the upgrade levels the mission gives it; it
	/// becomes the selected weapon.
	/// </summary>
	public static void update_parameters_arma_cedida() {
		id_arma_selected = LoadMission.temporal_arma_cedida_id;
		set_selected(id_arma_selected,
			LoadMission.temporal_level_power_arma_cedida,
			LoadMission.temporal_level_stability_arma_cedida,
			LoadMission.temporal_level_zoom_arma_cedida,
			LoadMission.temporal_level_capacity_arma_cedida);
	}

	/// <summary>The shop's weapon with the upgrades the player has saved for it.</summary>
	public static void update_parameters_shop(int id) {
		set_shop(id, saved_status(id, "power"), saved_status(id, "stability"), saved_status(id, "zoom"), saved_status(id, "capacity"));
	}

	/// <summary>The offered weapon with every stat at the offer's upgrade level.</summary>
	public static void update_parameters_shop_for_offerts(int id, int level) {
		set_shop(id, level, level, level, level);
	}

	// Money of the next upgrade of the selected weapon from status; 0 at the top status
	static int upgrade_cost(List<int> cost, int status) {
		if (status >= DeadHunter.num_max_status) return 0;
		return cost[id_arma_selected] * (Mathf.Max(0, status) + 1);
	}

	public static int mejora_power_selected(int status) {
		return upgrade_cost(cost_power, status);
	}

	public static int mejora_stability_selected(int status) {
		return upgrade_cost(cost_stability, status);
	}

	public static int mejora_zoom_selected(int status) {
		return upgrade_cost(cost_zoom, status);
	}

	public static int mejora_capacity_selected(int status) {
		return upgrade_cost(cost_capacity, status);
	}

	// A mission's recommendations, met as MissionControl shows them; a recommendation of 0 (or
	// less) asks nothing. Stability is shown there as 100 - 2 * amplitude, and zoom is met by a
	// field of view no wider than the recommended one.
	static bool power_ok(int id, int status, float recomended) {
		return recomended <= 0 || actual_power(id, status) >= recomended;
	}

	static bool stability_ok(int id, int status, float recomended) {
		return recomended <= 0 || 100 - actual_stability(id, status) * 2 >= recomended;
	}

	static bool zoom_ok(int id, int status, float recomended) {
		return recomended <= 0 || actual_zoom(id, status) <= recomended;
	}

	static bool capacity_ok(int id, int status, int recomended) {
		return recomended <= 0 || actual_capacity(id, status) >= recomended;
	}

	/// <summary>
	/// The lowest upgrade status at which the selected weapon meets the mission's recommended
	/// power; the top status when no upgrade does.
	/// </summary>
	public static int status_power_needed() {
		for (int s = 0; s < DeadHunter.num_max_status; s++) {
			if (power_ok(id_arma_selected, s, LoadMission.mission_recomended_power)) return s;
		}
		return DeadHunter.num_max_status;
	}

	public static int status_stability_needed() {
		for (int s = 0; s < DeadHunter.num_max_status; s++) {
			if (stability_ok(id_arma_selected, s, LoadMission.mission_recomended_stability)) return s;
		}
		return DeadHunter.num_max_status;
	}

	public static int status_zoom_needed() {
		for (int s = 0; s < DeadHunter.num_max_status; s++) {
			if (zoom_ok(id_arma_selected, s, LoadMission.mission_recomended_zoom)) return s;
		}
		return DeadHunter.num_max_status;
	}

	public static int status_capacidad_needed() {
		for (int s = 0; s < DeadHunter.num_max_status; s++) {
			if (capacity_ok(id_arma_selected, s, LoadMission.mission_recomended_capacity)) return s;
		}
		return DeadHunter.num_max_status;
	}

	/// <summary>
	/// The id of the first primary weapon, in shop order, that meets every recommendation when
	/// fully upgraded; the last primary (the best) when none does.
	/// </summary>
	public static int idweapon_minimum_requeriments(float power, float stability, int capacity, float zoom) {
		int top = DeadHunter.num_max_status;
		int found = -1;
		int best = -1;
		for (int i = 0; i < numWeapons; i++) {
			if (is_primary[i] != 1) continue;
			if (best < 0 || orden_listado_arma[i] > orden_listado_arma[best]) best = i;
			if (found >= 0 && orden_listado_arma[i] > orden_listado_arma[found]) continue;
			if (power_ok(i, top, power) && stability_ok(i, top, stability) && capacity_ok(i, top, capacity) && zoom_ok(i, top, zoom)) {
				found = i;
			}
		}
		if (found >= 0) return id_arma[found];
		return best >= 0 ? id_arma[best] : 0;
	}

	/// <summary>
	/// Whether the weapon can be bought where the player is: it has no region, or region 1, or
	/// its region is unlocked ("region_unlocked_&lt;n&gt;").
	/// </summary>
	public static bool CheckRegionAvailability(int id) {
		int region;
		if (!int.TryParse(region_asociada[id], NumberStyles.Integer, CultureInfo.InvariantCulture, out region)) return true;
		if (region <= 1) return true;
		return SaveLoadData.loadInt("region_unlocked_" + region, 0) == 1;
	}

	/// <summary>Whether the id is a weapon of the catalogue that can be had in the player's region.</summary>
	public static bool IsWeaponAvailable(int id) {
		if (!weapons_loaded) Load_armas();
		return id >= 0 && id < numWeapons && CheckRegionAvailability(id);
	}

	/// <summary>A new copy of the weapon's mission model, "Prefabs/&lt;prefab&gt;_game".</summary>
	public static GameObject InstantiateWeapon(int id) {
		return GameObject.Instantiate(Resources.Load("Prefabs/" + arma_prefab_name[id] + "_game")) as GameObject;
	}
}
