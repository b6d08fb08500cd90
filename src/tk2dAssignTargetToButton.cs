/*
 * Points a tk2d UI item's release message at newtarget with MessageOnReleaseName when updatetarget
 * runs, leaving it unchanged if newtarget is null.
 */
using UnityEngine;

public class tk2dAssignTargetToButton : MonoBehaviour 
{

	public tk2dUIItem itembutton;
	public GameObject newtarget;
	public string MessageOnReleaseName = "hide_nivel";

	public void updatetarget()
	{
		if (newtarget != null)
		{
			itembutton.sendMessageTarget = newtarget;
			itembutton.SendMessageOnReleaseMethodName = MessageOnReleaseName;
		}
	}

}
