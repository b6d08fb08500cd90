// Stand-in for 2D Toolkit's tk2dUIScrollableArea: keeps state, draws nothing.
using UnityEngine;

public class tk2dUIScrollableArea : MonoBehaviour
{
	[SerializeField] float contentLength = 1f;
	[SerializeField] float percent;

	/// <summary>The scroll position, clamped to 0..1.</summary>
	public float Value { get => percent; set => percent = Mathf.Clamp01(value); }
	public float ContentLength { get => contentLength; set => contentLength = value; }

	public void SetScrollPercentWithoutEvent(float newScrollPercent) => percent = Mathf.Clamp01(newScrollPercent);
}
