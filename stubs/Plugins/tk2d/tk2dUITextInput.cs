// Stand-in for 2D Toolkit's tk2dUITextInput: keeps state, draws nothing.
using UnityEngine;

public class tk2dUITextInput : MonoBehaviour
{
	public tk2dTextMesh inputLabel;
	public tk2dTextMesh emptyDisplayLabel;
	[SerializeField] string _emptyDisplayText = "";
	[SerializeField] string text = "";
	bool focused;
	public GameObject sendMessageTarget;
	public string SendMessageOnTextChangeMethodName = "";

	public string emptyDisplayText { get => _emptyDisplayText; set => _emptyDisplayText = value; }

	/// <summary>What the player typed; setting it also shows it on inputLabel, as typing does.</summary>
	public string Text
	{
		get => text;
		set
		{
			text = value ?? "";
			if (inputLabel != null) { inputLabel.text = text; inputLabel.Commit(); }
		}
	}

	public void SetFocus() => focused = true;

	/// <summary>The player types on the keyboard (`send OBJECT Type TEXT`): TEXT replaces the text,
	/// and the change is sent to sendMessageTarget by SendMessageOnTextChangeMethodName.</summary>
	void Type(string typed)
	{
		Text = typed;
		if (sendMessageTarget != null && SendMessageOnTextChangeMethodName.Length > 0) sendMessageTarget.SendMessage(SendMessageOnTextChangeMethodName);
	}
}
