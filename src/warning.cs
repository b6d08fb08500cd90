using UnityEngine;

/// <summary>
/// A warning sign of the mission screen: over a human that a zombie is near, or an arrow at the
/// edge of the screen that points at it (createmutantes places them). While active and visible it
/// blinks, the faster the nearer the zombie (distance is the squared distance, under 40).
/// </summary>
public class warning : MonoBehaviour {

	public bool isactive = false;
	public bool isvisible = false;
	public float distance = 40f;

	Renderer[] renderers;
	float blink;

	void Awake() {
		renderers = GetComponentsInChildren<Renderer>(true);
		show(false);
	}

	public void activate() {
		isactive = true;
		blink = 0f;
	}

	public void deactivate() {
		isactive = false;
		show(false);
	}

	void Update() {
		if (!isactive) return;
		blink += Time.deltaTime;
		float period = Mathf.Clamp(distance / 40f, 0.1f, 1f);
		show(isvisible && blink % period < period * 0.5f);
	}

	void show(bool visible) {
		foreach (Renderer r in renderers) {
			if (r) r.enabled = visible;
		}
	}
}
