/*
 * A SampleBase subclass whose only member supplies the sample's help text.
 */
using UnityEngine;

public class ToolboxOneFingerGestureSample : SampleBase {
	
	protected override string GetHelpText()
	{
		return "This sample demonstrates the use of various toolbox scripts to replicate the functionalities of the original sample, with almost no coding required this time around!";
	}
	
	
}
