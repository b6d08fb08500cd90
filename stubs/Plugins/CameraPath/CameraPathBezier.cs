// Stand-in for the Camera Path plug-in (CameraPathBezier, CameraPathBezierAnimator,
// CameraPathBezierControlPoint): nothing is drawn. A path's points are its children that carry a
// CameraPathBezierControlPoint, in their order, and the path runs straight from one to the next.
// An animator on the path's object moves its animationObject along the path over pathTime seconds
// of game time, turned toward the path's target when it has one, and reports how far it has got
// in percentage (0 to 1).
using UnityEngine;

public class CameraPathBezierControlPoint : MonoBehaviour
{
}

public class CameraPathBezier : MonoBehaviour
{
	/// <summary>What an object moving along the path looks at; none when null.</summary>
	public Transform target { get; set; }

	CameraPathBezierControlPoint[] Points => GetComponentsInChildren<CameraPathBezierControlPoint>(true);

	public void ChangePosition(int index, Vector3 position) => Points[index].transform.position = position;

	public void ChangePositionAndRotation(int index, Vector3 position, Quaternion rotation)
	{
		ChangePosition(index, position);
		Points[index].transform.rotation = rotation;
	}

	public void DeletePoint(int index, bool refresh) => DestroyImmediate(Points[index].gameObject);

	/// <summary>The point at t along the path: 0 is its first point, 1 its last.</summary>
	public Vector3 GetPathPosition(float t) =>
		Between(t, out Transform a, out Transform b, out float f) ? Vector3.Lerp(a.position, b.position, f) : transform.position;

	internal Quaternion GetPathRotation(float t) =>
		Between(t, out Transform a, out Transform b, out float f) ? Quaternion.Lerp(a.rotation, b.rotation, f) : transform.rotation;

	// The two points around t, and how far t has gone from the first to the second.
	bool Between(float t, out Transform a, out Transform b, out float f)
	{
		CameraPathBezierControlPoint[] points = Points;
		a = b = null;
		f = 0f;
		if (points.Length == 0) return false;
		float at = Mathf.Clamp01(t) * (points.Length - 1);
		int i = Mathf.Min(Mathf.FloorToInt(at), Mathf.Max(points.Length - 2, 0));
		a = points[i].transform;
		b = points[Mathf.Min(i + 1, points.Length - 1)].transform;
		f = at - i;
		return true;
	}
}

public class CameraPathBezierAnimator : MonoBehaviour
{
	public float pathTime = 10f;
	public bool playOnStart;
	/// <summary>The object moved along the path (a camera); when null, only percentage runs.</summary>
	public Transform animationObject { get; set; }
	public float percentage { get; private set; }
	bool playing;

	void Start()
	{
		if (playOnStart) Play();
	}

	public void Play()
	{
		percentage = 0f;
		playing = true;
		Move();
	}

	void Update()
	{
		if (!playing) return;
		percentage = Mathf.Clamp01(percentage + Time.deltaTime / pathTime);
		playing = percentage < 1f;
		Move();
	}

	void Move()
	{
		CameraPathBezier path = GetComponent<CameraPathBezier>();
		if (animationObject == null || path == null) return;
		animationObject.position = path.GetPathPosition(percentage);
		if (path.target != null) animationObject.LookAt(path.target);
		else animationObject.rotation = path.GetPathRotation(percentage);
	}
}
