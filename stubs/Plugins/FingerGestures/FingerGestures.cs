// Stand-in for the FingerGestures plug-in: there is no touch screen, so the player's typed
// commands make the gestures (FingerGestures.Swipe and FingerGestures.Drag). A swipe reaches each
// active SwipeRecognizer of the scene, which sends OnSwipe(SwipeGesture) to its own object; a
// drag reaches each active DragRecognizer, which raises its OnGesture event as the finger goes
// down and moves (Started), moves (InProgress) and lifts (Ended).
using System;
using UnityEngine;

public static partial class FingerGestures
{
	public enum SwipeDirection { Right, Left, Up, Down }

	/// <summary>Turns the recognizer on; gestures reach every active, enabled recognizer of the scene.</summary>
	public static void Register(GestureRecognizer recognizer)
	{
		if (recognizer) recognizer.enabled = true;
	}

	/// <summary>A swipe that starts at the centre of the screen.</summary>
	public static void Swipe(SwipeDirection direction)
	{
		var gesture = new SwipeGesture { Direction = direction, StartPosition = new Vector2(Screen.width / 2f, Screen.height / 2f), State = GestureRecognitionState.Ended };
		foreach (SwipeRecognizer recognizer in UnityEngine.Object.FindObjectsOfType<SwipeRecognizer>())
			if (recognizer.enabled) recognizer.gameObject.SendMessage("OnSwipe", gesture, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>A finger that goes down at the screen point start, moves by move in one step and lifts.</summary>
	public static void Drag(Vector2 start, Vector2 move)
	{
		foreach (DragRecognizer recognizer in UnityEngine.Object.FindObjectsOfType<DragRecognizer>())
		{
			if (!recognizer.enabled) continue;
			recognizer.Raise(new DragGesture { StartPosition = start, DeltaMove = Vector2.zero, State = GestureRecognitionState.Started });
			recognizer.Raise(new DragGesture { StartPosition = start, DeltaMove = move, State = GestureRecognitionState.InProgress });
			recognizer.Raise(new DragGesture { StartPosition = start, DeltaMove = move, State = GestureRecognitionState.Ended });
		}
	}
}

public enum GestureRecognitionState { Ready, Started, InProgress, Failed, Ended }

public class SwipeGesture
{
	public FingerGestures.SwipeDirection Direction { get; internal set; }
	public Vector2 StartPosition { get; internal set; }
	public GestureRecognitionState State { get; internal set; }
}

public class DragGesture
{
	public Vector2 StartPosition { get; internal set; }
	public Vector2 DeltaMove { get; internal set; }
	public GestureRecognitionState State { get; internal set; }
}

public abstract class GestureRecognizer : MonoBehaviour { }

public class SwipeRecognizer : GestureRecognizer { }

public class DragRecognizer : GestureRecognizer
{
	public event Action<DragGesture> OnGesture;

	internal void Raise(DragGesture gesture) => OnGesture?.Invoke(gesture);
}
