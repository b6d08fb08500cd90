/*
 * When MainMenuLogic is set, moves its active weapon under arma_pos_ref, checking the primary
 * weapon before the secondary one.
 */
using UnityEngine;

public class SwitchWeaponHelper : MonoBehaviour
{
	
	public MenuControl MainMenuLogic;
	
	public void SwitchWeapon()
	{		
		if (MainMenuLogic)
		{
			if (MainMenuLogic.PrimaryWeapon.activeInHierarchy)
			{
				MainMenuLogic.PrimaryWeapon.transform.parent = MainMenuLogic.arma_pos_ref;
			}
			else if(MainMenuLogic.SecondaryWeapon.activeInHierarchy)
			{
				MainMenuLogic.SecondaryWeapon.transform.parent = MainMenuLogic.arma_pos_ref;
			}

		}
	}
	
}
