using UnityEngine;

/// <summary>
/// A button of the mission editor's file browser: ModeEditor clones btn_filename_template for each
/// mission file of the map and type, sets its filename (the bare file name) and calls updatetext,
/// which shows it in the button's text mesh and names the button after it. Touching it
/// (select_mission_file) selects its file in the editor.
/// </summary>
public class EditorFilename : MonoBehaviour {

	public string filename;

	public void updatetext() {
		tk2dTextMesh mytext = GetComponentInChildren<tk2dTextMesh>(true);
		mytext.text = filename;
		mytext.Commit();
		name = filename;
	}

	void select_mission_file() {
		FindObjectOfType<ModeEditor>().select_mission_file(filename, gameObject);
	}
}
