using UnityEngine;

/// <summary>
/// The level editor's camera (ModeEditorLocal finds it): one finger drags the view over the level
/// (dragRecognizer) and two fingers pinch to zoom; FlyTo glides it to a point. Its height stays: a
/// drag or a flight moves it on x and z, kept over moveArea, and a pinch changes the field of view
/// between min_zoom and max_zoom. scaleAmount is the field of view over the one it started with, so
/// that boxeditorcollider sizes the spawn boxes to the view. isDragging and isPinching hold while a
/// drag or a pinch goes on, so that the finger that ends one selects nothing. While disabled (a
/// finger on the editor's UI) it neither pans, zooms nor flies.
/// </summary>
[RequireComponent(typeof(Camera))]
public class CameraTouchActions : MonoBehaviour {

	public BoxCollider moveArea;
	public DragRecognizer dragRecognizer;
	public float pan_speed = 0.05f;
	public float pinch_speed = 0.1f;
	public float fly_speed = 5;
	public float min_zoom = 20, max_zoom = 60;
	public bool isDragging = false;
	public bool isPinching = false;
	public float scaleAmount = 1;

	Camera cam;
	float initial_zoom;
	bool flying = false;
	Vector3 fly_target;

	void Start() {
		cam = GetComponent<Camera>();
		initial_zoom = cam.fieldOfView;
		if (dragRecognizer) {
			dragRecognizer.OnGesture += OnDrag;
			FingerGestures.Register(dragRecognizer);
		}
	}

	void OnDestroy() {
		if (dragRecognizer) {
			dragRecognizer.OnGesture -= OnDrag;
		}
	}

	/// <summary>
	/// The view follows the finger, so the camera moves against it, further when zoomed out.
	/// </summary>
	void OnDrag(DragGesture drag) {
		isDragging = drag.State == GestureRecognitionState.Started || drag.State == GestureRecognitionState.InProgress;
		if (!enabled || isPinching || drag.State != GestureRecognitionState.InProgress) return;
		flying = false;
		transform.position = limit(transform.position - new Vector3(drag.DeltaMove.x, 0, drag.DeltaMove.y) * pan_speed * scaleAmount);
	}

	public void FlyTo(Vector3 target) {
		fly_target = limit(new Vector3(target.x, transform.position.y, target.z));
		flying = true;
	}

	void Update() {
		isPinching = Input.touchCount == 2;
		if (isPinching) {
			pinch(Input.GetTouch(0), Input.GetTouch(1));
		}
		if (flying) {
			transform.position = Vector3.Lerp(transform.position, fly_target, fly_speed * Time.deltaTime);
			if ((transform.position - fly_target).sqrMagnitude < 0.0001f) {
				transform.position = fly_target;
				flying = false;
			}
		}
	}

	/// <summary>
	/// Fingers that spread apart zoom in (a narrower view); fingers that close zoom out.
	/// </summary>
	void pinch(Touch a, Touch b) {
		float before = Vector3.Distance(a.position - a.deltaPosition, b.position - b.deltaPosition);
		float now = Vector3.Distance(a.position, b.position);
		cam.fieldOfView = Mathf.Clamp(cam.fieldOfView - (now - before) * pinch_speed, min_zoom, max_zoom);
		scaleAmount = cam.fieldOfView / initial_zoom;
	}

	Vector3 limit(Vector3 p) {
		if (!moveArea) return p;
		Bounds b = moveArea.bounds;
		return new Vector3(Mathf.Clamp(p.x, b.min.x, b.max.x), p.y, Mathf.Clamp(p.z, b.min.z, b.max.z));
	}
}
