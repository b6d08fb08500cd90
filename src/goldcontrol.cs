/// <summary>
/// The gold counter: shows the saved "gold"; sumacoins and restacoins save the new total at once
/// and count the shown number to it (over seconds, when given).
/// </summary>
public class goldcontrol : countercontrol {

	public float count_time = 1f;

	protected override string key { get { return "gold"; } }

	public void sumacoins(int cantidad, bool savetofile = false) {
		add(cantidad, savetofile, count_time);
	}

	public void sumacoins(int cantidad, bool savetofile, float seconds) {
		add(cantidad, savetofile, seconds);
	}

	public void restacoins(int cantidad, bool savetofile = false) {
		add(-cantidad, savetofile, count_time);
	}
}
