// Stand-in for FingerGestures' finger events: the player's `touch X Y` command is a finger that
// goes down and lifts at a screen point (FingerGestures.Touch). Each active FingerDownDetector
// sends OnFingerDown(FingerDownEvent) to its own object, then each active FingerUpDetector sends
// OnFingerUp(FingerUpEvent); the event's Selection is the object whose collider is nearest under
// the point, by Physics.Raycast along Camera.main's ray through it (null when nothing is hit).
using UnityEngine;

public static partial class FingerGestures
{
	/// <summary>A finger that goes down and lifts at the screen point.</summary>
	public static void Touch(Vector2 point)
	{
		GameObject selection = null;
		Camera cam = Camera.main;
		if (cam && Physics.Raycast(cam.ScreenPointToRay(point), out RaycastHit hit, float.PositiveInfinity, Physics.DefaultRaycastLayers))
			selection = hit.collider.gameObject;
		Send<FingerDownDetector>("OnFingerDown", new FingerDownEvent { Position = point, Selection = selection });
		Send<FingerUpDetector>("OnFingerUp", new FingerUpEvent { Position = point, Selection = selection });
	}

	static void Send<T>(string message, FingerEvent e) where T : FingerEventDetector
	{
		foreach (T detector in Object.FindObjectsOfType<T>())
			if (detector.enabled) detector.gameObject.SendMessage(message, e, SendMessageOptions.DontRequireReceiver);
	}
}

public abstract class FingerEvent
{
	public Vector2 Position { get; internal set; }
	public GameObject Selection { get; internal set; }
}

public class FingerDownEvent : FingerEvent { }

public class FingerUpEvent : FingerEvent { }

public abstract class FingerEventDetector : MonoBehaviour { }

public class FingerDownDetector : FingerEventDetector { }

public class FingerUpDetector : FingerEventDetector { }
