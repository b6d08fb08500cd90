using UnityEngine;

/// <summary>
/// A row of the editors' list of placed characters: ModeEditor and ModeEditorLocal clone it from
/// ui_character_created_template for each character and set its uniqueID (the number on its start
/// box), idfromlist (its place in the lists when it was made) and iszombie. update_text shows the
/// number in the row's text mesh, red for a zombie and green for a human, as the start box does.
/// The row's buttons (select_character, delete_character) hand its character to the editor.
/// </summary>
public class EditorCharacter : MonoBehaviour {

	public int uniqueID;
	public int idfromlist;
	public bool iszombie;

	public void update_text() {
		tk2dTextMesh mytext = GetComponentInChildren<tk2dTextMesh>(true);
		mytext.text = uniqueID + string.Empty;
		mytext.color = iszombie ? Color.red : Color.green;
		mytext.Commit();
	}

	void select_character() {
		ModeEditorLocal local = FindObjectOfType<ModeEditorLocal>();
		if (local) local.select_character(uniqueID, iszombie);
		else FindObjectOfType<ModeEditor>().select_character(uniqueID, iszombie);
	}

	void delete_character() {
		ModeEditorLocal local = FindObjectOfType<ModeEditorLocal>();
		if (local) local.delete_character(uniqueID);
		else FindObjectOfType<ModeEditor>().delete_character(uniqueID);
	}
}
