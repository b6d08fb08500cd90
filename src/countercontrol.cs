using UnityEngine;

/// <summary>
/// A counter of the menus (money, gold, rank): the text mesh of its object shows the saved value.
/// A change is saved at once, and the shown number counts up or down to it over the given time.
/// </summary>
public abstract class countercontrol : MonoBehaviour {

	protected abstract string key { get; }
	protected float shown;
	float target;
	float speed;
	tk2dTextMesh mesh;

	protected virtual float load() {
		return SaveLoadData.loadInt(key, 0);
	}

	protected virtual void save(float value, bool savetofile) {
		SaveLoadData.saveInt(key, Mathf.RoundToInt(value), savetofile);
	}

	protected virtual string format(float value) {
		return Mathf.RoundToInt(value) + "";
	}

	void Start() {
		mesh = GetComponent<tk2dTextMesh>();
		shown = target = load();
		show();
	}

	/// <summary>Adds cantidad (less than zero takes it away) to the saved value and counts to it in seconds.</summary>
	protected void add(float cantidad, bool savetofile, float seconds) {
		target = load() + cantidad;
		save(target, savetofile);
		speed = Mathf.Abs(target - shown) / Mathf.Max(seconds, 0.0001f);
	}

	void Update() {
		if (shown == target) return;
		shown = Mathf.MoveTowards(shown, target, speed * Time.deltaTime);
		show();
	}

	void show() {
		if (!mesh) return;
		mesh.text = format(shown);
		mesh.Commit();
	}
}
