// Stand-in for FingerGestures' toolbox TBPan: the camera that carries it pans as a drag moves (the
// DragRecognizer of its object, added if there is none), against the finger and kept over
// moveArea, and FlyTo glides it to a point over game time. Its height stays: a pan or a flight
// moves it on x and z only. A disabled TBPan neither pans nor flies.
using UnityEngine;

public class TBPan : MonoBehaviour
{
	public BoxCollider moveArea;
	public float sensitivity = 0.05f;   // world units per screen pixel
	public float flySpeed = 5f;
	Vector3? flyTarget;

	void Start()
	{
		DragRecognizer drag = GetComponent<DragRecognizer>();
		if (!drag) drag = gameObject.AddComponent<DragRecognizer>();
		drag.OnGesture += OnDrag;
	}

	void OnDrag(DragGesture gesture)
	{
		if (!enabled || gesture.State != GestureRecognitionState.InProgress) return;
		flyTarget = null;
		transform.position = Constrain(transform.position - new Vector3(gesture.DeltaMove.x, 0f, gesture.DeltaMove.y) * sensitivity);
	}

	public void FlyTo(Vector3 to)
	{
		flyTarget = Constrain(new Vector3(to.x, transform.position.y, to.z));
	}

	void Update()
	{
		if (flyTarget == null) return;
		transform.position = Vector3.Lerp(transform.position, flyTarget.Value, flySpeed * Time.deltaTime);
		if ((transform.position - flyTarget.Value).sqrMagnitude < 0.0001f)
		{
			transform.position = flyTarget.Value;
			flyTarget = null;
		}
	}

	Vector3 Constrain(Vector3 p)
	{
		if (!moveArea) return p;
		Bounds b = moveArea.bounds;
		return new Vector3(Mathf.Clamp(p.x, b.min.x, b.max.x), p.y, Mathf.Clamp(p.z, b.min.z, b.max.z));
	}
}
