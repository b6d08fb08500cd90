/*
 * Supplies an inspector-set help text and pushes the status text to the UI after the base Start.
 */
using UnityEngine;

public class BasicSample : SampleBase {

	public string helpText = "Help text here";
	public string statusText = string.Empty;

	protected override string GetHelpText() {
		return helpText;
	}

	protected override void Start() {
		base.Start();

		UI.StatusText = statusText;
	}
}
