// Stand-in for 2D Toolkit's tk2dUIToggleButtonGroup: keeps state, draws nothing.
using UnityEngine;

public class tk2dUIToggleButtonGroup : MonoBehaviour
{
	[SerializeField] int selectedIndex;
	public GameObject sendMessageTarget;
	public string SendMessageOnChangeMethodName = "";

	public int SelectedIndex { get => selectedIndex; set => selectedIndex = value; }

	/// <summary>The player touches the group's button of that index (`send OBJECT Toggle INDEX`): it
	/// becomes the selected one, and the change is sent to sendMessageTarget by SendMessageOnChangeMethodName.</summary>
	void Toggle(int index)
	{
		selectedIndex = index;
		if (sendMessageTarget != null && SendMessageOnChangeMethodName.Length > 0) sendMessageTarget.SendMessage(SendMessageOnChangeMethodName);
	}
}
