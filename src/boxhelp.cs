using UnityEngine;

/// <summary>
/// The secret box of a mission (createmutantes drops one, or two, as boxhelp_prefab). The first
/// shot that hits it (AutoFireCS, layer 20) opens the popup Prefabs/boxhelp_ui with one prize drawn
/// from premios, by boxhelp_ui's kinds: 0 money, 1 gold, 2 spankys, 3 hollow bullets, 4 radar
/// cells, 5 dogs; the popup gets the game status to go back to (oldstatus, which AutoFireCS sets)
/// and whether that shot emptied the magazine. Then the box is gone.
/// </summary>
public class boxhelp : MonoBehaviour {

	public bool isActive = true;
	public int oldstatus;
	public int[] premios = { 500, 2, 1, 1, 1, 1 };

	public void desactivarCaja(Vector3 direction, Vector3 point, bool reload_after) {
		if (!isActive)
			return;
		isActive = false;

		GameObject popup = (GameObject)Instantiate(Resources.Load("Prefabs/boxhelp_ui"));
		boxhelp_ui ui = popup.GetComponent<boxhelp_ui>();
		ui.oldstatus = oldstatus;
		ui.reload_after = reload_after;
		ui.tipo_premio = Random.Range(0, premios.Length);
		ui.premio_valor = premios[ui.tipo_premio];
		gameObject.SetActive(false);
	}
}
