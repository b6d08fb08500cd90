using UnityEngine;

/// <summary>
/// The tutorial prefab (Prefabs/MODE_TUTORIAL): each step is a child, shown alone, named after its
/// screen and number: menu1..menu4, missions1..missions2, improve, and game&lt;m&gt; for the tutorial
/// of a mission, whose own children (1, 2, ...) are the steps that DeadHunter.tutorial_status
/// names as the mission goes on. close hides the step, which ends the tutorial.
/// </summary>
public class ModeTutorial : MonoBehaviour {

	Transform game_step;

	public void ActivarTutorialMenu(int paso) {
		show("menu" + paso);
	}

	public void ActivarTutorialMissions(int paso) {
		show("missions" + paso);
	}

	public void ActivarTutorialImprove() {
		show("improve");
	}

	public void ActivarTutorialGame(int mision) {
		game_step = show("game" + mision);
	}

	Transform show(string step) {
		Transform shown = null;
		foreach (Transform child in transform) {
			child.gameObject.SetActive(child.name == step);
			if (child.name == step) shown = child;
		}
		if (!shown) Debug.Log("MODE_TUTORIAL has no step " + step);
		return shown;
	}

	void Update() {
		if (!game_step || !game_step.gameObject.activeSelf) return;
		string status = DeadHunter.tutorial_status + "";
		foreach (Transform child in game_step) {
			if (child.gameObject.activeSelf != (child.name == status)) child.gameObject.SetActive(child.name == status);
		}
	}

	void close() {
		foreach (Transform child in transform) child.gameObject.SetActive(false);
		game_step = null;
	}
}
