/*
 * Opens the in-app store on the pack chosen by packType, creating the store prefab if no object
 * named "uiIAPurchases" exists yet. It optionally logs the tap.
 */
using UnityEngine;

public class OpenPack : MonoBehaviour
{
	[SerializeField]
	private int packType = 3;
	#region Buttons events
	private void show_pack ()
	{
		GameObject go = GameObject.Find ("uiIAPurchases");
		if (!go) {
			go = Instantiate (Resources.Load ("Prefabs/uiIAPurchases")) as GameObject;
			// The rename lets later GameObject.Find calls reuse this instance instead of creating
			// another.
			go.name = "uiIAPurchases";
		}
		DHStorekit dh = go.GetComponent <DHStorekit> ();
		if (dh) {
			dh.pre_load_store (packType);
		}
		if (DeadHunter.ALLOW_LOGGER) {
            ScreenCapture.logger_add_line ("HAS PULSADO EL BANNER LATERAL DEL EXTREME PACK DEL MENU PRINCIPAL");
		}
	}
	
	/// <summary>
	/// Public copy of show_pack's steps, callable from UI button events.
	/// </summary>
	public void show_pack1 ()
	{
		GameObject go = GameObject.Find ("uiIAPurchases");
		if (!go) {
			go = Instantiate (Resources.Load ("Prefabs/uiIAPurchases")) as GameObject;
			go.name = "uiIAPurchases";
		}
		DHStorekit dh = go.GetComponent <DHStorekit> ();
		if (dh) {
			dh.pre_load_store (packType);
		}
		if (DeadHunter.ALLOW_LOGGER) {
            ScreenCapture.logger_add_line ("HAS PULSADO EL BANNER LATERAL DEL EXTREME PACK DEL MENU PRINCIPAL");
		}
	}
	#endregion
}
