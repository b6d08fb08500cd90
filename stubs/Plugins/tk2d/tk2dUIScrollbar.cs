// Stand-in for 2D Toolkit's tk2dUIScrollbar: keeps state, draws nothing.
using UnityEngine;

public class tk2dUIScrollbar : MonoBehaviour
{
	[SerializeField] float percent;

	/// <summary>The handle's position, clamped to 0..1.</summary>
	public float Value { get => percent; set => percent = Mathf.Clamp01(value); }
}
