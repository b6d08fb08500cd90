/*
 * Finds the required SampleUI on Awake, then hands it the text from GetHelpText on Start, which
 * subclasses override.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent (typeof(SampleUI))]
public class SampleBase : MonoBehaviour {

	public SampleUI UI { get { return ui; } }

	private SampleUI ui;

	protected virtual string GetHelpText() {
		return string.Empty;
	}

	protected virtual void Awake() {
		ui = GetComponent<SampleUI>();
	}

	protected virtual void Start() {
		ui.helpText = GetHelpText();
	}

	/// <summary>
	/// Projects a screen point onto the z = 0 plane; a ray from z = -10 with direction z = 1 gives
	/// distance 10.
	/// </summary>
	public static Vector3 GetWorldPos(Vector2 screenPos) {
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		float dist = -ray.origin.z / ray.direction.z;
		return ray.GetPoint(dist);
	}
}
