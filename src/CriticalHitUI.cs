using UnityEngine;

/// <summary>
/// The critical-hit sign of the mission screen: show() pops it up for showtime seconds
/// (AutoFireCS calls it when a critical shot lands).
/// </summary>
public class CriticalHitUI : MonoBehaviour {

	public GameObject sign;
	public float showtime = 1.5f;

	void Start() {
		sign.SetActive(false);
	}

	public void show() {
		sign.SetActive(true);
		iTween.ScaleFrom(sign, iTween.Hash("x", 2f, "y", 2f, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack));
		CancelInvoke("hide");
		Invoke("hide", showtime);
	}

	void hide() {
		sign.SetActive(false);
	}
}
