// Stand-in for 2D Toolkit's tk2dUIToggleButtonGroup: keeps state, draws nothing.
using UnityEngine;

public class tk2dUIToggleButtonGroup : MonoBehaviour
{
	[SerializeField] int selectedIndex;

	public int SelectedIndex { get => selectedIndex; set => selectedIndex = value; }
}
