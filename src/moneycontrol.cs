/// <summary>
/// The money counter: shows the saved "money"; sumacoins and restacoins save the new total at
/// once and count the shown number to it.
/// </summary>
public class moneycontrol : countercontrol {

	public float count_time = 1f;

	protected override string key { get { return "money"; } }

	public void sumacoins(int cantidad, bool savetofile = false) {
		add(cantidad, savetofile, count_time);
	}

	public void restacoins(int cantidad, bool savetofile = false) {
		add(-cantidad, savetofile, count_time);
	}
}
