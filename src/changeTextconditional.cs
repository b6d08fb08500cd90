/*
 * Switches a label between the localized texto2 and texto1, depending on whether a weapon id
 * equals 5, then commits the change.
 */
using UnityEngine;

public class changeTextconditional : MonoBehaviour {

	public tk2dTextMesh texto_to_change;
	private string texto1 = "CAPACIDAD";
	private string texto2 = "RANGO";
	private int weapon_id = 5;

	void Start () {
		UpdateText();
	}

	void Update () {

	}

	/// <summary>
	/// Compares against WeaponsManager.id_arma_selected; the overload below compares against a
	/// value passed in.
	/// </summary>
	public void UpdateText() {
		if(weapon_id == WeaponsManager.id_arma_selected) {
			texto_to_change.text = LoadLanguage.gettext(texto2);
		}
		else {
			texto_to_change.text = LoadLanguage.gettext(texto1);
		}
		texto_to_change.Commit();
	}

	public void UpdateText(int valor) {
		if(weapon_id == valor) {
			texto_to_change.text = LoadLanguage.gettext(texto2);
		}
		else {
			texto_to_change.text = LoadLanguage.gettext(texto1);
		}
		texto_to_change.Commit();
	}
	
}
