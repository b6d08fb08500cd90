using UnityEngine;

/// <summary>
/// The rank counter: shows the saved "rank" (a float); suma saves the raised rank at once and
/// counts the shown number to it over the given seconds. A new whole rank opens the next-rank box
/// (Prefabs/ui_box_nextrankscript).
/// </summary>
public class rankcontrol : countercontrol {

	protected override string key { get { return "rank"; } }

	protected override float load() {
		return SaveLoadData.loadFloat(key, 0f);
	}

	protected override void save(float value, bool savetofile) {
		SaveLoadData.saveFloat(key, value, savetofile);
	}

	protected override string format(float value) {
		return value.ToString("0.##");
	}

	public void suma(float cantidad, float seconds) {
		int before = Mathf.FloorToInt(load());
		add(cantidad, false, seconds);
		if (Mathf.FloorToInt(load()) > before) Instantiate(Resources.Load("Prefabs/ui_box_nextrankscript"));
	}
}
