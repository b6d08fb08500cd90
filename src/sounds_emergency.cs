using UnityEngine;

/// <summary>
/// The room's emergency sounds (sirens, alarms): each AudioSource below it loops at the effects
/// volume from the start of the mission until muting(), which AutoFireCS calls at its end.
/// </summary>
public class sounds_emergency : MonoBehaviour {

	void Start() {
		if (DeadHunter.effects_volumen <= 0)
			return;
		foreach (AudioSource sound in GetComponentsInChildren<AudioSource>()) {
			sound.volume = DeadHunter.effects_volumen;
			sound.loop = true;
			sound.Play();
		}
	}

	public void muting() {
		foreach (AudioSource sound in GetComponentsInChildren<AudioSource>())
			sound.mute = true;
	}
}
