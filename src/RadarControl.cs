using UnityEngine;

/// <summary>
/// The radar device that AutoFireCS shows in place of the weapon while a radar cell runs (the
/// prefab radarcells_game): activarRadar sets the blips of its screen (tk2dRadar) blinking,
/// desactivarRadar stops them. The people themselves are marked by createmutantes' radar materials.
/// </summary>
public class RadarControl : MonoBehaviour {

	public void activarRadar() {
		foreach (tk2dRadar blip in GetComponentsInChildren<tk2dRadar>(true)) {
			blip.enabled = true;
			blip.startParpadeo();
		}
	}

	public void desactivarRadar() {
		foreach (tk2dRadar blip in GetComponentsInChildren<tk2dRadar>(true))
			blip.enabled = false;
	}
}
