using UnityEngine;

/// <summary>
/// The values that a first run saves (IntroControl.Starting, when no money, gold, install date or
/// sessions are stored yet).
/// </summary>
public static class INITIAL_CONTENT
{
	// Dinero y oro con los que empieza el jugador
	public const int MONEY = 500;
	public const int GOLD = 10;
	public const float RANK = 0f;

	// Armas: 0 el rifle principal, 1 la secundaria; las dos desbloqueadas
	public const int SELECTED_WEAPON_ID = 0;
	public const int PRIMARY_WEAPON_ID = 0;
	public const int SECONDARY_WEAPON_ID = 1;
	public const int WEAPON_0_UNLOCKED = 1;
	public const int WEAPON_1_UNLOCKED = 1;
	public const int STATUS_WEAPON_0_ZOOM = 0;
	public const float LAST_SCROLL_ZOOM = 1f;

	// El tutorial empieza en el paso 1 (99 es tutorial terminado)
	public const int TUTORIAL_STATUS = 1;
	public const int IMPROVE_TUTORIAL = 1;

	public const int ACTUAL_HEARTS = 10;
	public const int LASTDAY_REWARD = 0;

	// Marcas de version de contenido que guarda la primera ejecucion
	public const bool EXPLORER_AVAILABLE = true;
	public const int N_ARM = 1;
	public const int N_REV = 1;
	public const int N_PACK = 1;
	public const int N_IAP = 1;
	public const int N_FLURRY = 1;
	public const int N_ARMAS = 1;
	public const int GIFT_M16 = 0;

	// Sistema de recompensa diaria: la clave de PlayerPrefs del sistema usado guarda REWARD_SYSTEM
	// (Rewards: racha de cinco dias, generador de monedas, racha del explorador)
	public static readonly string[] REWARD_SYSTEMS = { "nuevoRewards", "newnewRewards", "newRewardExplorer" };
	public const int REWARD_SYSTEM_USED = 2;
	public const int REWARD_SYSTEM = 1;
}
