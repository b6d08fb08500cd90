using UnityEngine;

/// <summary>
/// The notes panel (Prefabs/notes): shows the note that DeadHunter.show_note_unlocked names, from
/// the text asset notes/note&lt;N&gt;_&lt;language&gt; (English when the language has none). close
/// removes the panel.
/// </summary>
public class notes : MonoBehaviour {

	public tk2dTextMesh note_text;

	void Start() {
		DeadHunter.is_ui_window_opened = true;
		int note = DeadHunter.show_note_unlocked;
		TextAsset asset = Resources.Load("notes/note" + note + "_" + LoadLanguage.language, typeof(TextAsset)) as TextAsset;
		if (asset == null) asset = Resources.Load("notes/note" + note + "_en", typeof(TextAsset)) as TextAsset;
		note_text.text = asset != null ? asset.text.Trim() : string.Empty;
		note_text.Commit();
	}

	void close() {
		DeadHunter.is_ui_window_opened = false;
		DeadHunter.show_note_unlocked = 0;
		Destroy(gameObject);
	}
}
