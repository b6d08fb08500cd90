// Stand-in for the Ultimate Joystick plug-in: there is no touch screen here, so where the stick is
// held is set from outside (a typed command of the player, or a test) and stays until set again.
using UnityEngine;

public class UltimateJoystick : MonoBehaviour
{
	/// <summary>Where the stick is held, each axis from -1 to 1; zero when it is let go.</summary>
	public static Vector2 held;

	public Vector2 JoystickPosition => held;
}
