/*
 * Fixes the generic upgrade's type arguments to int, so the value, time and gold are whole
 * numbers.
 */
using UnityEngine;

public class WeaponUpgrade : Upgrade<int, int, int>
{
	public WeaponUpgrade()
	{
	}
}
