using UnityEngine;
using System;

/// <summary>
/// The gifts that the main menu hands out when it opens. GiftOpened is true once one of them has
/// been given in this visit (the daily reward then waits).
/// </summary>
public class Gifts
{
	private bool giftOpened = false;

	public bool GiftOpened {
		get {
			return giftOpened;
		}
	}

	/// <summary>
	/// Players from before the new weapons ("narmas" not saved) get the UPM5 for free, once, if
	/// the weapon list has it.
	/// </summary>
	public void UnlockUPM5ForFree()
	{
		if (PlayerPrefs.HasKey("narmas")) return;
		PlayerPrefs.SetInt("narmas", INITIAL_CONTENT.N_ARMAS);
		int id = WeaponsManager.arma_name.IndexOf("UPM5");
		if (id < 0) return;
		SaveLoadData.saveInt("weapon_" + id + "_unlocked", 1);
		giftOpened = true;
	}

	/// <summary>
	/// The M16 (weapon 2) for a new player, once ("gifm16"), with its popup, until 31/08/2017.
	/// </summary>
	public void UnlockM16WelcomeGift()
	{
		if (!DeadHunter.ALLOW_M16GIFT || DateTime.Now > new DateTime(2017, 8, 31) || PlayerPrefs.GetInt("gifm16", 0) == 1) return;
		PlayerPrefs.SetInt("gifm16", 1);
		SaveLoadData.saveInt("weapon_2_unlocked", 1);
		GameObject popup = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/welcomegift")) as GameObject;
		popup.name = "welcomegift";
		giftOpened = true;
	}

	/// <summary>
	/// Ends the Firestorm (weapon 24) lent for ten minutes by a push gift (AppoxeeRewardUI) once
	/// its time is over: the primary weapon and weapon 24's upgrades go back to what they were,
	/// unless the player has bought the Firestorm meanwhile.
	/// </summary>
	public void UnlockFireStorm()
	{
		if (!PlayerPrefs.HasKey("appoxeefirestorm_datefin")) return;
		if ((int)ConvertTime.convert_seconds(DateTime.Now) <= PlayerPrefs.GetInt("appoxeefirestorm_datefin")) return;
		PlayerPrefs.DeleteKey("appoxeefirestorm_datefin");
		if (SaveLoadData.loadInt("weapon_24_unlocked", 0) == 1) return;

		int lastweapon = SaveLoadData.loadInt("lastweaponprimaria", 0);
		SaveLoadData.saveInt("id_arma_primaria", lastweapon);
		WeaponsManager.id_arma_primaria = lastweapon;
		if (WeaponsManager.id_arma_selected == 24 || SaveLoadData.loadInt("id_arma_selected", 0) == 24) {
			SaveLoadData.saveInt("id_arma_selected", lastweapon);
			WeaponsManager.id_arma_selected = lastweapon;
		}
		foreach (string upgrade in new string[] { "power", "stability", "capacity", "zoom" }) {
			SaveLoadData.saveInt("status_weapon_24_" + upgrade, SaveLoadData.loadInt("pre_status_weapon_24_" + upgrade, 0));
		}
	}
}
