using System;
using UnityEngine;

/// <summary>
/// The level editor's instructions panel (ModeEditorLocal.mypanelinfo): each instruction is a
/// child named after the editor's status (nuevamision, nuevozombie, puntoinicial, ...), shown
/// alone; a status without one hides them all. When the editor says whether the character being
/// placed is a zombie, the instruction's own children named zombie and human show as it is one or
/// the other.
/// </summary>
public class EditorPanelInfo : MonoBehaviour {

	public void update_instructions(Enum status) {
		show(status.ToString());
	}

	public void update_instructions(Enum status, bool iszombie) {
		Transform shown = show(status.ToString());
		if (!shown) return;
		foreach (Transform child in shown) {
			child.gameObject.SetActive(child.name == (iszombie ? "zombie" : "human"));
		}
	}

	Transform show(string instruction) {
		Transform shown = null;
		foreach (Transform child in transform) {
			child.gameObject.SetActive(child.name == instruction);
			if (child.name == instruction) shown = child;
		}
		return shown;
	}
}
