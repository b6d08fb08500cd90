/*
 * Holds an upgrade's value as type V1, and its time and gold as type V2.
 */
using UnityEngine;

public class Upgrade<V1,V2,V3>
{
	public Upgrade()
	{
	}

	public V1 UpgradeValue { get; set; }
	public V2 UpgradeTime { get; set; }
	public V2 UpgradeGold { get; set; }
}
