// Stand-in for 2D Toolkit's tk2dUIItem: keeps state, draws nothing.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnDownMethodName = "";
	public string SendMessageOnUpMethodName = "";
	public string SendMessageOnClickMethodName = "";
	public string SendMessageOnReleaseMethodName = "";

	public event Action OnDown;
	public event Action OnUp;
	public event Action OnClick;
	public event Action OnRelease;

	/// <summary>A player's touch on the button: down, up, click, release, each firing its event and
	/// sending its method name (if any) to sendMessageTarget.</summary>
	public void SimulateClick()
	{
		OnDown?.Invoke();
		Send(SendMessageOnDownMethodName);
		OnUp?.Invoke();
		Send(SendMessageOnUpMethodName);
		OnClick?.Invoke();
		Send(SendMessageOnClickMethodName);
		OnRelease?.Invoke();
		Send(SendMessageOnReleaseMethodName);
	}

	void Send(string methodName)
	{
		if (sendMessageTarget != null && !string.IsNullOrEmpty(methodName))
			sendMessageTarget.SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
	}
}
