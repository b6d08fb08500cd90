using UnityEngine;

/// <summary>
/// What befalls an explorer on one step of his trip. random_action draws one action and keeps it
/// in myLastAction, which ExploradorScript applies: coins, gold, dogs, missil and damageMax are the
/// bounds of a random amount (Random.Range(1, value)), spankys, bullets and radar the amount, and
/// energy one heart. The further out he is (seconds since he set out), the more money and gold
/// he finds and the harder the zombies hit; what he already carries caps each kind of find.
/// </summary>
public static class ExplorerActions
{
	public class ExplorerAction
	{
		public string title = string.Empty;
		public int coins, gold, spankys, bullets, radar, dogs, missil, energy, damageMax;
	}

	public static ExplorerAction myLastAction = new ExplorerAction();

	const int MAX_COINS = 5000;
	const int MAX_GOLD = 50;
	const int MAX_CONSUMABLES = 10;	// spankys, hollow bullets and radar cells together
	const int MAX_DOGS = 5;
	const int MAX_MISSILES = 5;
	const int MAX_ENERGY = 3;

	/// <summary>
	/// Out of 100 steps, about 8 are a zombie's attack and 2 a horde's, 25 a house with money, 5 a
	/// car with gold, 5 a warehouse with a spanky bar, a hollow bullet or a radar cell, 2 a
	/// military post with dogs and missiles, 2 a shelter with energy; the rest are quiet.
	/// </summary>
	public static void random_action(int segundo_explorado, int coins, int gold, int energy, int consumables, int dogs, int missiles)
	{
		int minutes = Mathf.Max(0, segundo_explorado) / 60;
		ExplorerAction action = new ExplorerAction();
		int roll = Random.Range(0, 100);
		if (roll < 8) {
			action.title = "Un zombie me ataca";
			action.damageMax = 3 + minutes / 20;
		} else if (roll < 10) {
			action.title = "Una horda de zombies me persigue";
			action.damageMax = 8 + minutes / 10;
		} else if (roll < 35) {
			action.title = "Registro una casa abandonada";
			if (coins < MAX_COINS) action.coins = 10 + minutes / 2;
		} else if (roll < 40) {
			action.title = "Encuentro un coche destrozado";
			if (gold < MAX_GOLD) action.gold = 2 + minutes / 30;
		} else if (roll < 45) {
			action.title = "Registro un almacen";
			if (consumables < MAX_CONSUMABLES) {
				int kind = Random.Range(0, 3);
				action.spankys = kind == 0 ? 1 : 0;
				action.bullets = kind == 1 ? 1 : 0;
				action.radar = kind == 2 ? 1 : 0;
			}
		} else if (roll < 47) {
			action.title = "Encuentro un puesto militar";
			if (dogs < MAX_DOGS) action.dogs = 2;
			if (missiles < MAX_MISSILES) action.missil = 2;
		} else if (roll < 49) {
			action.title = "Encuentro un refugio";
			if (energy < MAX_ENERGY) action.energy = 1;
		} else {
			action.title = "Sigo avanzando";
		}
		action.title = LoadLanguage.gettext(action.title);
		myLastAction = action;
	}
}
