/*
 * Turns FingerGestures drags into avatar rotation. A drag counts only if it starts inside
 * DragArea. While it moves, the spin is stopped and pawn is turned directly. On release, a
 * horizontal move of at least MIN_DRAG_MOVE becomes an impulse.
 */
using UnityEngine;

public class MainMenuGirlController : MonoBehaviour {

	[SerializeField] private DragRecognizer recognizer;
	[SerializeField] private MainMenuAvatar pawn;
	public Collider DragArea;
	private bool valid;
	public float MAX_ROTATION_ANGLE = 100;
	public float MIN_DRAG_MOVE = 10;
	// Use this for initialization
	void Start() 
	{
		if (recognizer)
		{
			recognizer.OnGesture += OnDrag;
			FingerGestures.Register(recognizer);
		}
	}

	void OnDrag(DragGesture drag)
	{
		if (DeadHunter.is_ui_window_opened)
			return;

		if (drag.State == GestureRecognitionState.Ended)
		{
			if (valid && Mathf.Abs(drag.DeltaMove.x) >= MIN_DRAG_MOVE)
				pawn.AddAngularImpulse(-drag.DeltaMove.x / Time.fixedDeltaTime);
			valid = false;
		}
		else if (drag.State == GestureRecognitionState.Failed)
		{
			valid = false;
		}
		else
		{
			if (drag.State == GestureRecognitionState.Started)
			{
				Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(drag.StartPosition.x, drag.StartPosition.y, 0));
				// The point's z is replaced with DragArea's own z, so only the screen x and y
				// decide whether the drag started inside the area.
				if(DragArea != null &&
				   DragArea.bounds.Contains(new Vector3(pos.x, pos.y, DragArea.transform.position.z)))
				{
					valid = true;
				}
				else
					valid = false;
			}

			if (valid)
			{
				pawn.ClearVelocity();

				pawn.transform.Rotate(0, Mathf.Clamp(-drag.DeltaMove.x, -MAX_ROTATION_ANGLE, MAX_ROTATION_ANGLE), 0);
			}
		}
	}

	void OnDestroy()
	{
		if (recognizer)
		{
			recognizer.OnGesture -= OnDrag;
		}
	}
}
