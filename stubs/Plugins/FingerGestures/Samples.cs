// Stand-in for the support classes of FingerGestures' samples: SampleUI, the samples' on-screen
// help and status texts, kept as plain state (nothing is drawn); PointCloudGestureTemplate, a
// recorded gesture's points, which PointCloudGestureRenderer draws as a line.
using System.Collections.Generic;
using UnityEngine;

public class SampleUI : MonoBehaviour
{
	public string helpText = string.Empty;
	public string StatusText { get; set; } = string.Empty;
}

public class PointCloudGestureTemplate : Object
{
	public List<Vector2> points = new List<Vector2>();

	public int PointCount => points.Count;
	public Vector2 GetPosition(int index) => points[index];
}
