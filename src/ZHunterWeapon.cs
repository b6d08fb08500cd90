/*
 * Stores one weapon's data with no behaviour of its own. It covers identity and shop details,
 * firing, stability and zoom figures, infrared timing and four tracks of upgrade steps. Every data
 * member is an auto-property, and the constructor sets nothing. So numbers start at zero, bools at
 * false, and strings and upgrade lists at null until a caller assigns them.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZHunterWeapon
{
	public ZHunterWeapon()
	{
	}

	public int ID { get; set; }
	public int Order { get; set; }

	public bool IsPrimary { get; set; }
	public string WeaponName { get; set; }
	public string Description { get; set; }
	public int Price { get; set; }
	public string Region { get; set; }
	public int MoneyOrGold { get; set; }
	public string PrefabName { get; set; }

	public bool IsAutomatic { get; set; }
	public Vector3 StabilityAmplitude { get; set; }
	public Vector3 StabiltityAmplitudeMax { get; set; }
	public float Pulse { get; set; }
	public float ZoomMax { get; set; }
	public float ZoomMin { get; set; }
	public string ZoomText { get; set; }
	public int CurrentMaxBullets { get; set; }
	public int MaxBullets { get; set; }
	public float FireRateTime { get; set; }
	public float ReloadTime { get; set; }
	public int ReloadType { get; set; }
	public float CriticalHitRate { get; set; }
	public float ShootForce { get; set; }
	public float Damage { get; set; }
	public float MaxDamage { get; set; }
	
	public float InfraredTimeMin { get; set; }
	public float InfraredTimeMax { get; set; }
	public bool HasPeepHole { get; set; }

    public float MuzzleOffset { get; set; }

    /// <summary>
    /// Each list holds one upgrade track as a series of WeaponUpgrade entries. Each entry carries
    /// an int value, time and gold.
    /// </summary>
    public List<WeaponUpgrade> PowerUpgrades { get; set; }
	public List<WeaponUpgrade> StabilityUpgrades { get; set; }
	public List<WeaponUpgrade> ZoomUpgrades { get; set; }
	public List<WeaponUpgrade> CapacityUpgrades { get; set; }
}
