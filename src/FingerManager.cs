using UnityEngine;

/// <summary>
/// The mission's finger input. Each drag (its recognizer, FingerGestures) adds its move to
/// AutoFireCS.posX/posY, which moveCam turns into yaw and pitch on the next frame and clears.
/// AutoFireCS hands itself in as myautofire at its Start and then polls no touches itself. As in
/// AutoFireCS's own polling, a finger on the zoom bar (is_scroll_zooming) doesn't turn the view,
/// and lifting a finger ends the scroll.
/// </summary>
public class FingerManager : MonoBehaviour {

	public AutoFireCS myautofire;
	[SerializeField] private DragRecognizer recognizer;

	void Start() {
		if (recognizer) {
			recognizer.OnGesture += OnDrag;
			FingerGestures.Register(recognizer);
		}
	}

	void OnDrag(DragGesture drag) {
		if (!myautofire)
			return;

		switch (drag.State) {
			case GestureRecognitionState.Started:
				if (!myautofire.is_scroll_zooming)
					myautofire.initialmouseposition = Vector3.zero;
				break;
			case GestureRecognitionState.InProgress:
				if (!myautofire.is_scroll_zooming) {
					myautofire.posX += drag.DeltaMove.x;
					myautofire.posY += drag.DeltaMove.y;
				} else {
					myautofire.posX = 0;
					myautofire.posY = 0;
				}
				break;
			default:
				myautofire.initialmouseposition = Vector3.zero;
				myautofire.is_scroll_zooming = false;
				break;
		}
	}

	void OnDestroy() {
		if (recognizer)
			recognizer.OnGesture -= OnDrag;
	}
}
