// Stand-in for 2D Toolkit's tk2dUIProgressBar: keeps state, draws nothing.
using UnityEngine;

public class tk2dUIProgressBar : MonoBehaviour
{
	[SerializeField] float percent;

	/// <summary>Progress, clamped to 0..1.</summary>
	public float Value { get => percent; set => percent = Mathf.Clamp01(value); }
}
