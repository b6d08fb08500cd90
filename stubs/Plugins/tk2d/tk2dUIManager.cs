// Stand-in for 2D Toolkit's tk2dUIManager: keeps state, draws nothing.
using UnityEngine;

public class tk2dUIManager : MonoBehaviour
{
	[SerializeField] bool useMultiTouch;

	public bool UseMultiTouch { get => useMultiTouch; set => useMultiTouch = value; }
}
