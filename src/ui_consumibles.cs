using UnityEngine;

/// <summary>
/// The consumables of a menu: each text mesh shows how many of one the player has saved
/// (spankys, hollow bullets, radar cells, missiles). update_values shows them again after a change.
/// </summary>
public class ui_consumibles : MonoBehaviour {

	public tk2dTextMesh spankys_text;
	public tk2dTextMesh bullets_hollow_text;
	public tk2dTextMesh radarcells_text;
	public tk2dTextMesh missiles_text;

	void Start() {
		update_values();
	}

	public void update_values() {
		show(spankys_text, "spankys");
		show(bullets_hollow_text, "bullets_hollow");
		show(radarcells_text, "radarcells");
		show(missiles_text, "missiles");
	}

	void show(tk2dTextMesh mesh, string key) {
		if (!mesh) return;
		mesh.text = SaveLoadData.loadInt(key, 0) + "";
		mesh.Commit();
	}
}
